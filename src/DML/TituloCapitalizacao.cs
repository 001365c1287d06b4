/*
 * Serializable TituloCapitalizacao record, tied to a proposal through NumeroProposta. Its
 * identifiers are strings, so leading zeros are kept as given.
 */
using System;
using System.Security.Permissions;

namespace IXTEREN.Consig.DML
{
    [Serializable]
    public class TituloCapitalizacao
    {
        public int ID { get; set; }

        public int NumeroProposta { get; set; }

        public DateTime DataEmissao { get; set; }

        public string NumeroTitulo { get; set; }

        public string NumeroSerie { get; set; }

        public string ChaveUnica { get; set; }

        public string NumeroSorte { get; set; }

        public string CodTipoNumero { get; set; }

        public string CodExterno { get; set; }

    }
}
