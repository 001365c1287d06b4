using System;

namespace IXTEREN.Consig.DML
{
    /// <summary>Who registered and last changed a record, and when.</summary>
    [Serializable]
    public class BaseCadastro
    {
        public string UsuarioInclusao { get; set; }

        public string UsuarioAlteracao { get; set; }

        public DateTime DataDeCadastro { get; set; }

        public DateTime DataDeAlteracao { get; set; }
    }
}
