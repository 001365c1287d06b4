/*
 * Data types for back-office access. An origin carries a code, a name and its type. A user carries
 * a login, a numeric code, a user type, an approval scope and an access kind. TiposAcesso holds
 * the enums these use, and ConverterTipoOrigem maps an origin type to the one-letter code passed
 * on.
 */
using System;
using IXTEREN.Padrao.Interfaces;

namespace IXTEREN.Acesso.DML
{
    /// <summary>An origin a user works for (promoter, employer, ...): its code and name.</summary>
    [Serializable]
    public class Origem
    {
        public Origem()
        {
        }

        /// <summary>
        /// Copies the three arguments as given, with no checks, so a null code or name stays null.
        /// </summary>
        public Origem(string pCodigo, string pDescricao, TiposAcesso.TipoOrigem pTipo)
        {
            Codigo = pCodigo;
            Descricao = pDescricao;
            TipoOrigem = pTipo;
        }

        public string Codigo { get; set; }

        public string Descricao { get; set; }

        public TiposAcesso.TipoOrigem TipoOrigem { get; set; }
    }

    /// <summary>A logged-in user of the back office.</summary>
    [Serializable]
    public class Usuario
    {
        public string Login { get; set; }

        public int CodigoUsuario { get; set; }

        public TiposAcesso.TipoUsuario TipoUsuario { get; set; }

        public AlcadaUsuario AlcadaUsuario { get; set; }

        public TiposAcesso.TipoAcessoUsuario TipoAcessoUsuario { get; set; }
    }

    /// <summary>What a user may approve: the pipeline phases ("01", "02", ...) it acts on.</summary>
    [Serializable]
    public class AlcadaUsuario
    {
        /// <summary>
        /// Only declares the array. Nothing here checks the phase format or fills it in, so a new
        /// AlcadaUsuario has Fases null.
        /// </summary>
        public string[] Fases { get; set; }
    }

    public static class TiposAcesso
    {
        public enum TipoOrigem
        {
            NaoDefinido = 0,
            Promotora = 1,
            empregador = 2,
            Loja = 3,
            Matriz = 4
        }

        /// <summary>
        /// NaoDefinido is 0, so a new Usuario's TipoUsuario reads NaoDefinido until it is set.
        /// </summary>
        public enum TipoUsuario
        {
            NaoDefinido = 0,
            PromotoraFilial = 1,
            Operador = 2,
            LojaFilial = 3,
            Teste = 4
        }

        public enum TipoAcessoUsuario
        {
            /// <summary>
            /// Interno is 0, so a Usuario whose TipoAcessoUsuario was never set counts as internal.
            /// </summary>
            Interno = 0,
            Externo = 1
        }

        public enum TipoSituacao
        {
            Todos = 0,
            Ativo = 1,
            Inativo = 2,
            Pendente = 3
        }

        public enum TipoProduto
        {
            Basico = 0,
            Consignado = 1,
            Desktop = 2,
            BACKOFFICECONSIG = 3,
            /// <summary>Private-payroll product (DispatcherUtil reads its JSON parameters with it).</summary>
            Consignado_Privado = 4
        }

        /// <summary>The origin type as the one-letter code the procedures take.</summary>
        public static string ConverterTipoOrigem(TipoOrigem pTipo)
        {
            // Only the four named origin types map to a letter. NaoDefinido, and any cast value
            // with no member such as (TipoOrigem)7, fall to default and give an empty string.
            switch (pTipo)
            {
                case TipoOrigem.Promotora: return "P";
                case TipoOrigem.empregador: return "E";
                case TipoOrigem.Loja: return "L";
                case TipoOrigem.Matriz: return "M";
                default: return string.Empty;
            }
        }
    }
}
