/*
 * Looks up a stored CPF consultation record and saves new ones through two stored procedures. Both
 * public methods pass their parameter arrays through DispatcherBaseJD.TratarValoresNulos before
 * calling the database. The insert builds its array with PreencherParametros, and the lookup maps
 * the first returned row with the private row mapper. Flags travel as "S"/"N" strings and are
 * rebuilt as booleans on read.
 */
using System;
using System.Data;
using IXTEREN.Consig.DML;
using IXTEREN.Util.DAL;

namespace IXTEREN.Consig.DAL
{
    /// <summary>
    /// Classe de persistência com o banco de dados
    /// </summary>
    internal class DispatcherConsultaCredilink : DispatcherBaseJD
    {
        #region CONSTANTES

        //Procedures
        private const string PROC_CONSULTAR_CPF = "IXTEREN_CONSIG_CREDILINK_CONSULTAR_CPF_V2";
        private const string PROC_INCLUIR_CPF = "IXTEREN_CONSIG_CREDILINK_INSERIR_CPF_V2";

        #endregion

        /// <summary>
        /// Executar consulta de CPF
        /// </summary>
        /// <param name="pCPF">CPF</param>
        /// <returns>Resultado da consulta</returns>
        public ConsultaCredilink ConsultaCPF(string pCPF)
        {
            // Stays null when ValidaConteudoDataSet rejects the result, so a null return is how
            // callers learn there is no stored consultation for the CPF.
            ConsultaCredilink resultado = null;

            //Cria os parametros.
            object[] parametros = { pCPF };

            // The reassignment matters because the base-class helper hands back the array that
            // must then be passed to the procedure.
            parametros = DispatcherBaseJD.TratarValoresNulos(parametros);

            //Obtem a informação do banco.
            DataSet dsRetorno = AcessoTabelasJD.ObterRegistros(PROC_CONSULTAR_CPF, ref parametros);

            if (DispatcherBaseJD.ValidaConteudoDataSet(dsRetorno, 0))
            {
                // Only the first row of table 0 is mapped, and any further rows are ignored.
                resultado = PreencherConsultaCredilink(dsRetorno.Tables[0].Rows[0]);
            }

            return resultado;
        }

        /// <summary>
        /// Inserir consulta
        /// </summary>
        /// <param name="pConsulta">Informações da consulta</param>
        public void InserirConsulta(ConsultaCredilink pConsulta)
        {
            object[] parametros = PreencherParametros(pConsulta);
            parametros = DispatcherBaseJD.TratarValoresNulos(parametros);
            // The insert goes through ObterRegistros and its returned DataSet is discarded, so the
            // method signals nothing back to callers.
            AcessoTabelasJD.ObterRegistros(PROC_INCLUIR_CPF, ref parametros);
        }

        #region PRIVATE METHODS

        /// <summary>
        /// Preencher informações da consulta no formato de parametros
        /// da procedure
        /// </summary>
        /// <param name="pConsulta">Informações da consulta</param>
        /// <returns>Parametros da requisição</returns>
        private object[] PreencherParametros(ConsultaCredilink pConsulta)
        {
            // Twenty-four values whose order must match the insert procedure's parameters. The two
            // booleans become "S" or "N", the same codes the row mapper tests when reading back.
            return new object[] {
                                        pConsulta.CPF,
                                        pConsulta.DataConsulta,
                                        pConsulta.DataNascimento,
                                        pConsulta.CidadeNatal,
                                        pConsulta.Email,
                                        pConsulta.EnderecoBairro,
                                        pConsulta.EnderecoCEP,
                                        pConsulta.EnderecoCidade,
                                        pConsulta.EnderecoComplemento,
                                        pConsulta.EnderecoLogradouro,
                                        pConsulta.EnderecoNumero,
                                        pConsulta.EnderecoUF,
                                        pConsulta.EstadoCivil,
                                        pConsulta.IndicaObito ? "S" : "N",
                                        pConsulta.IndicaPEP ? "S" : "N",
                                        pConsulta.NomeCompleto,
                                        pConsulta.NomeMae,
                                        pConsulta.NomePai,
                                        pConsulta.RGNumero,
                                        pConsulta.StatusReceita,
                                        pConsulta.UFNatal,
                                        pConsulta.UsuarioConsulta,
                                        pConsulta.Sexo,
                                        pConsulta.Renda
                                   };
        }

        /// <summary>
        /// Preencher informações da consulta Credilink no formato da entidade
        /// </summary>
        /// <param name="linha">Linha de retorno da requisição</param>
        /// <returns>Informações da consulta Credilink</returns>
        private ConsultaCredilink PreencherConsultaCredilink(DataRow linha)
        {
            ConsultaCredilink retorno = new ConsultaCredilink();

            // Every column is guarded by ExisteCampo, so a result set lacking a column leaves a
            // fallback instead of throwing. Text falls back to an empty string, dates to a fixed
            // fallback date, flags to false and Renda to 0.0.
            retorno.CidadeNatal = (linha.ExisteCampo("CKCIDNATAL") ? linha.FieldToString("CKCIDNATAL") : string.Empty);
            retorno.CPF = (linha.ExisteCampo("CKCPF") ? linha.FieldToString("CKCPF") : string.Empty);
            // Both date fallbacks use the same literal, so callers cannot tell a missing column
            // from a stored value equal to it.
            retorno.DataConsulta = (linha.ExisteCampo("CKDTCNS") ? linha.FieldToDateTime("CKDTCNS") : Convert.ToDateTime("2079-02-02"));
            retorno.DataNascimento = (linha.ExisteCampo("CKDTNASC") ? linha.FieldToDateTime("CKDTNASC") : Convert.ToDateTime("2079-02-02"));
            retorno.Email = (linha.ExisteCampo("CKEMAIL") ? linha.FieldToString("CKEMAIL") : string.Empty);
            retorno.EnderecoBairro = (linha.ExisteCampo("CKENDBAI") ? linha.FieldToString("CKENDBAI") : string.Empty);
            retorno.EnderecoCEP = (linha.ExisteCampo("CKENDCEP") ? linha.FieldToString("CKENDCEP") : string.Empty);
            retorno.EnderecoCidade = (linha.ExisteCampo("CKENDCID") ? linha.FieldToString("CKENDCID") : string.Empty);
            retorno.EnderecoComplemento = (linha.ExisteCampo("CKENDCMP") ? linha.FieldToString("CKENDCMP") : string.Empty);
            retorno.EnderecoLogradouro = (linha.ExisteCampo("CKENDLOG") ? linha.FieldToString("CKENDLOG") : string.Empty);
            retorno.EnderecoNumero = (linha.ExisteCampo("CKENDNUM") ? linha.FieldToString("CKENDNUM") : string.Empty);
            retorno.EnderecoUF = (linha.ExisteCampo("CKENDUF") ? linha.FieldToString("CKENDUF") : string.Empty);
            retorno.EstadoCivil = (linha.ExisteCampo("CKESTCIVIL") ? linha.FieldToString("CKESTCIVIL") : string.Empty);
            // A flag is true only when the column exists and holds exactly "S". "N", lowercase
            // "s", an empty value or a missing column all give false.
            retorno.IndicaObito = (linha.ExisteCampo("CKOBITO") && linha.FieldToString("CKOBITO") == "S" ? true : false);
            retorno.IndicaPEP = (linha.ExisteCampo("CKPEP") && linha.FieldToString("CKPEP") == "S" ? true : false);
            retorno.NomeCompleto = (linha.ExisteCampo("CKNOME") ? linha.FieldToString("CKNOME") : string.Empty);
            retorno.NomeMae = (linha.ExisteCampo("CKNOMEMAE") ? linha.FieldToString("CKNOMEMAE") : string.Empty);
            retorno.NomePai = (linha.ExisteCampo("CKNOMEPAI") ? linha.FieldToString("CKNOMEPAI") : string.Empty);
            retorno.RGNumero = (linha.ExisteCampo("CKRGNUM") ? linha.FieldToString("CKRGNUM") : string.Empty);
            retorno.StatusReceita = (linha.ExisteCampo("CKSTSRECEITA") ? linha.FieldToString("CKSTSRECEITA") : string.Empty);
            retorno.UFNatal = (linha.ExisteCampo("CKUFNASC") ? linha.FieldToString("CKUFNASC") : string.Empty);
            retorno.UsuarioConsulta = (linha.ExisteCampo("CKUSUCNS") ? linha.FieldToString("CKUSUCNS") : string.Empty);
            retorno.Sexo = (linha.ExisteCampo("CKSEXO") ? linha.FieldToString("CKSEXO") : string.Empty);
            // The 0.0 fallback cannot be told apart from a stored zero.
            retorno.Renda = (linha.ExisteCampo("CKRENDA") ? linha.FieldToDouble("CKRENDA") : 0.0);

            return retorno;
        }

        #endregion
    }
}
