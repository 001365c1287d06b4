/*
 * Serializable saved filter with a code, type, title, the whole filter content as one string, the
 * owning user code and the registration date.
 */
using System;

namespace IXTEREN.Consig.DML
{
    [Serializable]
    public class Filtro
    {
        public int Codigo { get; set; }
        public TiposConsig.TipoFiltro Tipo { get; set; }
        public string Titulo { get; set; }
        public string Filtros { get; set; }
        public int CodigoUsuario { get; set; }
        public DateTime DataCadastro { get; set; }
    }
}
