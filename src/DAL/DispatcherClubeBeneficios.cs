/*
 * Reads and maintains benefit-club plans through versioned stored procedures and hands proposal
 * beneficiaries over to the back office. The single and list queries both pass result rows through
 * PreencherDataSetClubeBeneficios. The insert, update and status methods only push parameter
 * arrays and return nothing. Parameters are bound by position, so each array's order is tied to
 * the procedure version named in its constant, while enums are translated by TiposConsig
 * converters or ToDefaultValue on write and rebuilt from integer columns on read.
 */
using System;
using IXTEREN.Consig.DML;
using System.Data;
using IXTEREN.Util.DAL;
using IXTEREN.Util.Tipos;

namespace IXTEREN.Consig.DAL
{
    /// <summary>
    /// Classe de persistência com o banco de dados.
    /// </summary>
    /// <exception cref="ExcecaoGenerica" />
    /// <exception cref="ExcecaoPersistencia" />
    internal class DispatcherClubeBeneficios : DispatcherBaseJD
    {
        #region CONSTANTES

        /// <summary>
        /// The version suffix is part of each procedure name. Pointing a constant at another
        /// version means checking that its parameter list and result columns still match the arrays
        /// and column names used here.
        /// </summary>
        private const string PROC_CLUBE_BENEFICIOS_CONSULTAR = "IXTEREN_SP_CLUBE_BENEFICIOS_CONSULTAR_V13";
        private const string PROC_CLUBE_BENEFICIOS_CONSULTAR_LISTA = "IXTEREN_SP_CLUBE_BENEFICIOS_CONSULTAR_LISTA_V11";
        private const string PROC_CLUBE_BENEFICIOS_ALTERAR = "IXTEREN_SP_CLUBE_BENEFICIOS_ALTERAR_V12";
        private const string PROC_CLUBE_BENEFICIOS_INCLUIR = "IXTEREN_SP_CLUBE_BENEFICIOS_INCLUIR_V11";
        private const string PROC_CLUBE_BENEFICIOS_INTEGRACAO_BACKOFFICE = "IXTEREN_SP_CLUBE_BENEFICIOS_INTEGRACAO_BACKOFFICE_V3";
        private const string PROC_CLUBE_BENEFICIOS_ALTERAR_STATUS = "IXTEREN_SP_CLUBE_BENEFICIOS_ALTERAR_STATUS_V1";

        #endregion

        /// <summary>
        /// Método para consultar informações do Clube Beneficios
        /// </summary>
        /// <param name="pCodigo">Codigo do Beneficio</param>
        /// <returns>ClubeBeneficios</returns>
        public ClubeBeneficios ConsultarClubeBeneficios(int pCodigo)
        {
            // Stays null when the procedure returns no rows, so callers must test for null rather
            // than an empty object.
            ClubeBeneficios clubeBeneficios = null;

            object[] parametros = { pCodigo };

            DataSet dsRetorno = AcessoTabelasJD.ObterRegistros(PROC_CLUBE_BENEFICIOS_CONSULTAR, ref parametros);

            if (dsRetorno.Tables[0].Rows.Count > 0)
            {
                clubeBeneficios = new ClubeBeneficios();
                foreach (DataRow drClubeBeneficios in dsRetorno.Tables[0].Rows)
                {
                    // Each row replaces the previous object, so if several rows come back for one
                    // code the last row wins. The instance created just before the loop is always
                    // discarded.
                    clubeBeneficios = PreencherDataSetClubeBeneficios(drClubeBeneficios);
                }
            }

            return clubeBeneficios;
        }

        /// <summary>
        /// Método para consultar informações do Clube Beneficios
        /// </summary>
        /// <param name="pCodigo">Codigo do Beneficio</param>
        /// <returns>Lista de ClubeBeneficios</returns>
        public ClubesBeneficios ConsultarListaClubesBeneficios(int pCodigo, string pNome, int pCodigoProduto, TiposConsig.TipoSituacao pStatus, TiposConsig.TipoClubeBeneficios ptipoClubeBeneficios)
        {
            // As in ConsultarClubeBeneficios, no rows yields null rather than an empty
            // ClubesBeneficios, so callers iterating the result must check for null first.
            ClubesBeneficios clubeBeneficios = null;

            // All five filters go positionally: status through ConverterTipoSituacao and club type
            // through ToDefaultValue. This method applies no filtering of its own, so how a zero
            // code or empty name behaves rests on the procedure.
            object[] parametros = { pCodigo, pNome, pCodigoProduto, TiposConsig.ConverterTipoSituacao(pStatus), ptipoClubeBeneficios.ToDefaultValue() };

            DataSet dsRetorno = AcessoTabelasJD.ObterRegistros(PROC_CLUBE_BENEFICIOS_CONSULTAR_LISTA, ref parametros);

            if (dsRetorno.Tables[0].Rows.Count > 0)
            {
                clubeBeneficios = new ClubesBeneficios();
                foreach (DataRow drClubeBeneficios in dsRetorno.Tables[0].Rows)
                {
                    // Rows are appended in the order the procedure returns them.
                    clubeBeneficios.Add(PreencherDataSetClubeBeneficios(drClubeBeneficios));
                }
            }

            return clubeBeneficios;
        }

        /// <summary>
        /// Método para alterar Clube Beneficio
        /// </summary>
        /// <param name="pClubeBeneficios"></param>
        public void AlterarClubeBeneficio(ClubeBeneficios pClubeBeneficios)
        {
            // Sixteen values in procedure order, with Codigo first to identify the plan. Unlike
            // the insert, this array carries Ativo but not CodigoUsuario or DataCadastro, so
            // registration data is not sent through this path.
            object[] parametros = { 
                                        pClubeBeneficios.Codigo, 
                                        pClubeBeneficios.Nome, 
                                        pClubeBeneficios.CodigoProduto, 
                                        pClubeBeneficios.Vigencia, 
                                        pClubeBeneficios.Renovacao, 
                                        pClubeBeneficios.TempoCarenciaCancelamento, 
                                        pClubeBeneficios.Valor,
                                        pClubeBeneficios.TempoCarenciaAlteracao,
                                        pClubeBeneficios.CodigoHistoricoFinanceiro,
                                        pClubeBeneficios.CodigoTabelaFinanciamento,
                                        pClubeBeneficios.Apolice,
                                        pClubeBeneficios.TipoClubeBeneficios.ToDefaultValue(),
                                        pClubeBeneficios.TipoCalculo,
                                        pClubeBeneficios.Ativo,
                                        pClubeBeneficios.TipoBaseCalculo,
                                        pClubeBeneficios.ExibirParaUsuarioExterno
                                  };

            AcessoTabelasJD.ExecutarRequisicao(PROC_CLUBE_BENEFICIOS_ALTERAR, ref parametros);
        }

        /// <summary>
        /// Método para incluir Clube Beneficios
        /// </summary>
        /// <param name="pClubeBeneficios"></param>
        public void IncluirClubeBeneficios(ClubeBeneficios pClubeBeneficios)
        {
            // The insert sends no Codigo but adds CodigoUsuario and DataCadastro, both taken from
            // the object rather than the clock, and Ativo is not sent. TipoCalculo and
            // TipoBaseCalculo go as the properties stand, while the reader rebuilds them from
            // integer columns.
            object[] parametros = { 
                                        pClubeBeneficios.Nome, 
                                        pClubeBeneficios.CodigoProduto, 
                                        pClubeBeneficios.Vigencia, 
                                        pClubeBeneficios.Renovacao, 
                                        pClubeBeneficios.TempoCarenciaCancelamento,
                                        pClubeBeneficios.CodigoUsuario,
                                        pClubeBeneficios.DataCadastro,
                                        pClubeBeneficios.Valor,
                                        pClubeBeneficios.TempoCarenciaAlteracao,
                                        pClubeBeneficios.CodigoHistoricoFinanceiro,
                                        pClubeBeneficios.CodigoTabelaFinanciamento,
                                        pClubeBeneficios.Apolice,
                                        pClubeBeneficios.TipoClubeBeneficios.ToDefaultValue(),
                                        pClubeBeneficios.TipoCalculo,
                                        pClubeBeneficios.TipoBaseCalculo,
                                        pClubeBeneficios.ExibirParaUsuarioExterno
                                  };

            AcessoTabelasJD.ExecutarRequisicao(PROC_CLUBE_BENEFICIOS_INCLUIR, ref parametros);
        }

        /// <summary>
        /// Integra os dados dos beneficiários do plano de clube de benefícios no Backoffice na finalização da proposta no consignado.
        /// </summary>
        /// <param name="pNumeroProposta">Número da proposta do plano.</param>
        /// <param name="pCodigoUsuario">Código do usuário que esta integrado o beneficiario no backoffice.</param>
        /// <returns>valor dos planos</returns>
        public DataSet IntegrarBeneficiariosClubeNoBackOffice(int pNumeroProposta, int pCodigoUsuario)
        {
            //Beneficiario para integração
            object[] parametros = { 
                                    pNumeroProposta,
                                    pCodigoUsuario,
                                    DateTime.Now
                                  };

            // The timestamp comes from the application server clock at call time. The resulting
            // DataSet is returned as is for the caller to interpret, and no rows are mapped here.
            return AcessoTabelasJD.ObterRegistros(PROC_CLUBE_BENEFICIOS_INTEGRACAO_BACKOFFICE, ref parametros);
        }

        /// <summary>
        /// Método para alterar o Status do Clube Beneficio
        /// </summary>
        /// <param name="pCodigoClubeBeneficios"></param>
        public void AlterarStatus(int pCodigoClubeBeneficios, TiposConsig.TipoSituacao pStatus)
        {
            // Uses the same ConverterTipoSituacao mapping as the list filter, so a status written
            // here can be searched for with the same enum value.
            object[] parametros = { pCodigoClubeBeneficios, TiposConsig.ConverterTipoSituacao(pStatus) };

            AcessoTabelasJD.ExecutarRequisicao(PROC_CLUBE_BENEFICIOS_ALTERAR_STATUS, ref parametros);
        }

        /// <summary>
        /// Preenche a entidade Clube Benedficio
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        private ClubeBeneficios PreencherDataSetClubeBeneficios(DataRow dr)
        {
            // Builds a fresh object per row. Both public queries depend on this mapper, so a new
            // column must be added here to appear in either result.
            ClubeBeneficios clubeBeneficios = new ClubeBeneficios();

            // The FieldTo helpers come from IXTEREN.Util.DAL and read columns by name, so column
            // order in the result set does not matter.
            clubeBeneficios.Codigo = dr.FieldToInt("CBCOD");
            clubeBeneficios.Nome = dr.FieldToString("CBNOME");
            clubeBeneficios.CodigoProduto = dr.FieldToInt("CBCODPRODUTO");
            clubeBeneficios.Vigencia = dr.FieldToInt("CBVIGENCIA");
            clubeBeneficios.Renovacao = dr.FieldToString("CBRENOVACAO");
            clubeBeneficios.TempoCarenciaCancelamento = dr.FieldToInt("CBTEMPOCARENCIACANCELAMENTO");
            clubeBeneficios.CodigoUsuario = dr.FieldToInt("CBUSUCAD");
            clubeBeneficios.DataCadastro = dr.FieldToDateTime("CBDTCAD");
            clubeBeneficios.Valor = dr.FieldToDouble("CBVALOR");
            clubeBeneficios.TempoCarenciaAlteracao = dr.FieldToInt("CBTEMPOCARENCIAALTERACAO");
            clubeBeneficios.CodigoHistoricoFinanceiro = dr.FieldToInt("CBCODHISTORICOFINANCEIRO");
            clubeBeneficios.CodigoTabelaFinanciamento = dr.FieldToString("CBCODTABELAFINANCIAMENTO");
            clubeBeneficios.Apolice = dr.FieldToString("CBAPOLICE");
            // The three type columns are stored as integers and turned back into domain values
            // through TiposConsig. CBATIVO and CBEXIBIRUSUARIOEXTERNO stay strings.
            clubeBeneficios.TipoClubeBeneficios = TiposConsig.ConverterTipoClubeBeneficios(dr.FieldToInt("CBTPCLUBE"));
            clubeBeneficios.Ativo = dr.FieldToString("CBATIVO");
            clubeBeneficios.TipoCalculo = TiposConsig.ConverterTipoCalculoClubeBeneficios(dr.FieldToInt("CBTPCALCULO"));
            clubeBeneficios.TipoBaseCalculo = TiposConsig.ConverterTipoBaseCalculoClubeBeneficios(dr.FieldToInt("CBTPBASECALCULO"));
            clubeBeneficios.ExibirParaUsuarioExterno = dr.FieldToString("CBEXIBIRUSUARIOEXTERNO");

            return clubeBeneficios;
        }
    }
}
