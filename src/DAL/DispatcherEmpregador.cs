/*
 * Reads and writes employer records and related data through stored procedures. Each call packs
 * positional values into an object array and hands it by ref to AcessoTabelasJD, which either
 * returns a DataSet or has output values read back from the array's last slot. Rows from every
 * employer query go through PreencherDataSetEmpregador, which also accepts result sets lacking
 * some optional columns. Saving an employer, new or changed, follows one order: write the main
 * record, delete every consignment-data row for that code, then insert the rows the object
 * carries, so the stored set is replaced rather than merged. Promotora–employer links have their
 * own insert, delete-by-side and query methods.
 */
using IXTEREN.Consig.DML;
using IXTEREN.Util;
using IXTEREN.Util.DAL;
using IXTEREN.Util.Tipos;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using static IXTEREN.Consig.DAL.DispatcherBaseJD;
using static IXTEREN.Consig.DML.TiposConsig;

namespace IXTEREN.Consig.DAL
{
    internal class DispatcherEmpregador : DispatcherBaseJD
    {
        /// <summary>
        /// Names of the stored procedures the methods call. The argument arrays below carry no
        /// parameter names, so adding, removing or reordering an element must match the procedure's
        /// parameter list exactly.
        /// </summary>
        private const string PROC_EMPREGADOR_INCLUIR = "IXTEREN_SP_EMPREGADOR_INCLUIR_V11";
        private const string PROC_EMPREGADOR_ALTERAR = "IXTEREN_SP_EMPREGADOR_ALTERAR_V12";
        private const string PROC_EMPREGADOR_CONSULTA_PAGINADA = "IXTEREN_SP_EMPREGADORCONSULTA_PAG_V4";
        private const string PROC_EMPREGADOR_CONSULTA = "IXTEREN_SP_EMPREGADOR_CONSULTA_V10";
        private const string PROC_EMPREGADOR_CONSULTA_DESCRICAO = "IXTEREN_SP_EMPREGADOR_CONSULTA_DESCRICAO";
        private const string PROC_EMPREGADOR_CONSULTA_CODEXT = "IXTEREN_SP_EMPREGADOR_CONSULTA_CODEXT_V4";
        private const string PROC_EMPREGADOR_CONSULTA_CODEXTRET = "IXTEREN_SP_EMPREGADOR_CONSULTA_CODEXT_RET_V4";
        private const string PROC_EMPREGADOR_ALTERARSTATUS = "IXTEREN_SP_EMPREGADOR_ALTERAR_STATUS_V2";
        private const string PROC_EMPREGADOR_LISTA = "IXTEREN_SP_EMPREGADOR_LISTA_V3";
        private const string PROC_PROMOTORAEMPREGADOR_INCLUIR = "IXTEREN_SP_PROMOTORAEMPREGADOR_INCLUIR";
        private const string PROC_PROMOTORAEMPREGADOR_EXCLUIR_PROMOTORA = "IXTEREN_SP_PROMOTORAEMPREGADOR_EXCLUIR_PROMOTORA";
        private const string PROC_PROMOTORAEMPREGADOR_EXCLUIR_EMPREGADOR = "IXTEREN_SP_PROMOTORAEMPREGADOR_EXCLUIR_EMPREGADOR";
        private const string PROC_PROMOTORAEMPREGADOR_CONSULTA_USUARIO = "IXTEREN_SP_PROMOTORAEMPREGADOR_CONSULTA_USUARIO_V1";
        private const string PROC_PROMOTORAEMPREGADOR_VALIDAR = "IXTEREN_SP_PROMOTORAEMPREGADOR_VALIDAR_V2";
        private const string PROC_PROMOTORAEMPREGADOR_LISTA = "IXTEREN_SP_PROMOTORAEMPREGADOR_LISTA_V2";

        private const string PROC_EMPREGADOR_DATASET_CSV = "IXTEREN_SP_EMPREGADOR_DATASET_CSV_V3";
        private const string PROC_EMPREGADOR_DADOS_CONSIGNACAO_INCLUIR = "IXTEREN_SP_EMPREGADOR_DADOS_CONSIGNACAO_INCLUIR_V1";
        private const string PROC_EMPREGADOR_DADOS_CONSIGNACAO_EXCLUIR = "IXTEREN_SP_EMPREGADOR_DADOS_CONSIGNACAO_EXCLUIR_V1";
        private const string PROC_EMPREGADOR_DADOS_CONSIGNACAO_CONSULTAR = "IXTEREN_SP_EMPREGADOR_DADOS_CONSIGNACAO_CONSULTAR_V1";

        /// <summary>
        /// The description is taken from the array's last slot after the call, not from the
        /// returned DataSet. If the procedure leaves that slot untouched, the 80-space string
        /// placed there is what comes back.
        /// </summary>
        internal string ConsultarDescricaoEmpregador(int pCodigoEmpregador)
        {
            object[] vParms = { pCodigoEmpregador, string.Empty.PadLeft(80, ' ') };

            AcessoTabelasJD.ObterRegistros(PROC_EMPREGADOR_CONSULTA_DESCRICAO, ref vParms);
            return Convert.ToString(vParms[vParms.Length - 1]);
        }

        /// <summary>
        /// Inserts an employer and returns the new code written into the trailing 0 slot. Booleans
        /// travel as "S"/"N" and TipoConsignataria as its byte value. CNPJ is third here, while
        /// AlterarEmpregador sends it after QuantidadeDeContratos, so each array must be edited
        /// against its own procedure.
        /// </summary>
        internal int IncluirEmpregador(Empregador pEmpr)
        {
            object[] vParms = { pEmpr.LayoutConsignacao.ToDefaultValue(),
                     pEmpr.NomeEmpregador,
                     pEmpr.CNPJ,
                     pEmpr.PercentualMargem,
                     pEmpr.ValorMinimoParcela,
                     pEmpr.ValorMaximoParcela,
                     pEmpr.DiaCorte,
                     pEmpr.DiaVencimento,
                     pEmpr.FaixaDeCarencia,
                     pEmpr.PossuiConsultaMargem ? "S" : "N",
                     pEmpr.PossuiReservaMargem ? "S" : "N",
                     pEmpr.TamanhoMatricula,
                     pEmpr.CodigoExterno,
                     pEmpr.CodigoConvenioRefin,
                     pEmpr.CodigoBancoRetencao,
                     pEmpr.QuantidadeDeContratos,
                     pEmpr.QtdeParcPagasRefinCompra,
                     pEmpr.PercParcPagasRefin,
                     pEmpr.CompletarMatricula ? "S" : "N",
                     pEmpr.PrazoMaximo,
                     pEmpr.PermiteCalculoManual ? "S" : "N",
                     pEmpr.EmpregadorTemporario ? "S" : "N",
                     pEmpr.CodigoAutorizador,
                     (byte)pEmpr.TipoConsignataria,
                     0  };

            // The new employer code is read from the output slot and passed on; the method's own
            // result comes from the same slot.
            AcessoTabelasJD.ExecutarRequisicao(PROC_EMPREGADOR_INCLUIR, ref vParms);
            var vCodEmpregador = Convert.ToInt32(vParms[vParms.Length - 1]);

            // Clears any consignment rows already stored under the new code before inserting the
            // object's list, the same replace sequence AlterarEmpregador uses. If DadosConsignacao
            // is null or empty, the insert step does nothing.
            ExcluirDadosConsignacao(vCodEmpregador);
            IncluirEmpregadorDadosConsignacao(vCodEmpregador, pEmpr.DadosConsignacao);

            return Convert.ToInt32(vParms[vParms.Length - 1]);
        }

        /// <summary>
        /// Updates an existing employer identified by pEmpr.Codigo; nothing is read back from the
        /// call.
        /// </summary>
        internal void AlterarEmpregador(Empregador pEmpr)
        {
            object[] vParms = null;

            // Codigo leads the array and no output slot follows. PrazoMaximo is last here, whereas
            // IncluirEmpregador sends it before PermiteCalculoManual.
            vParms = new object[] {
                                                    pEmpr.Codigo,
                                                           pEmpr.LayoutConsignacao.ToDefaultValue(),
                                                           pEmpr.NomeEmpregador,
                                                           pEmpr.PercentualMargem,
                                                           pEmpr.ValorMinimoParcela,
                                                           pEmpr.ValorMaximoParcela,
                                                           pEmpr.DiaCorte,
                                                           pEmpr.DiaVencimento,
                                                           pEmpr.FaixaDeCarencia,
                                                           pEmpr.PossuiConsultaMargem ? "S" : "N",
                                                           pEmpr.PossuiReservaMargem ? "S" : "N",
                                                           pEmpr.TamanhoMatricula,
                                                           pEmpr.CodigoExterno,
                                                           pEmpr.CodigoConvenioRefin,
                                                           pEmpr.CodigoBancoRetencao,
                                                           pEmpr.QuantidadeDeContratos,
                                                           pEmpr.CNPJ,
                                                           pEmpr.QtdeParcPagasRefinCompra,
                                                           pEmpr.PercParcPagasRefin,
                                                           pEmpr.CompletarMatricula ? "S" : "N",
                                                           pEmpr.PermiteCalculoManual ? "S" : "N",
                                                           pEmpr.EmpregadorTemporario ? "S" : "N",
                                                           pEmpr.CodigoAutorizador,
                                                           (byte)pEmpr.TipoConsignataria,
                                                           pEmpr.PrazoMaximo
                      };

            _ = AcessoTabelasJD.ExecutarRequisicao(PROC_EMPREGADOR_ALTERAR, ref vParms);

            // Codigo is a string, so it is parsed back to int here; a non-numeric value makes
            // Convert.ToInt32 throw after the main update has already run. Because rows are
            // deleted and then inserted, a null or empty DadosConsignacao leaves the employer with
            // no consignment rows at all.
            ExcluirDadosConsignacao(Convert.ToInt32(pEmpr.Codigo));
            IncluirEmpregadorDadosConsignacao(Convert.ToInt32(pEmpr.Codigo), pEmpr.DadosConsignacao);
        }

        /// <summary>
        /// Returns null, not an empty collection, when the procedure yields no table or no rows, so
        /// callers must check for null. pStatus is translated by TiposConsig.ConverterTipoSituacao
        /// before it is sent.
        /// </summary>
        internal Empregadores ConsultarEmpregadorLista(TipoSituacao pStatus)
        {
            Empregadores vEmpregadores = null;

            object[] vParms = { TiposConsig.ConverterTipoSituacao(pStatus) };

            var ds = AcessoTabelasJD.ObterRegistros(PROC_EMPREGADOR_LISTA, ref vParms);

            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                vEmpregadores = new Empregadores();

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    vEmpregadores.Add(this.PreencherDataSetEmpregador(dr));
                }
            }

            return vEmpregadores;
        }

        /// <summary>
        /// One page of employers filtered by name. The "N" flag is what separates this call from
        /// ConsultarEmpregador_QtdListaPaginada, which calls the same procedure with "S". pStartRow
        /// and pMaxRows are passed unchanged, so their meaning is whatever the procedure gives
        /// them.
        /// </summary>
        internal Empregadores ConsultarEmpregador_ListaPaginada(string pFiltroNome, int pStartRow, int pMaxRows)
        {
            Empregadores vEmpregadores = null;

            object[] vParms = { pFiltroNome, "N", pStartRow, pMaxRows, 0 };

            var ds = AcessoTabelasJD.ObterRegistros(PROC_EMPREGADOR_CONSULTA_PAGINADA, ref vParms);

            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                vEmpregadores = new Empregadores();

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    vEmpregadores.Add(PreencherDataSetEmpregador(dr));
                }
            }

            return vEmpregadores;
        }

        /// <summary>
        /// The "S" flag is sent with zeroed paging values, and the total is read from the array's
        /// last slot after ExecutarRequisicao rather than from a DataSet. Use the same filter as
        /// ConsultarEmpregador_ListaPaginada so the count and the pages agree.
        /// </summary>
        internal int ConsultarEmpregador_QtdListaPaginada(string pFiltroNome)
        {
            object[] vParms = { pFiltroNome, "S", 0, 0, 0 };

            AcessoTabelasJD.ExecutarRequisicao(PROC_EMPREGADOR_CONSULTA_PAGINADA, ref vParms);

            return Convert.ToInt32(vParms[vParms.Length - 1]);
        }

        /// <summary>
        /// Only the first row is mapped, and this lookup alone also fills DadosConsignacao through
        /// a second procedure call; the list and external-code queries return employers without it.
        /// Returns null when no row matches.
        /// </summary>
        internal Empregador ConsultarEmpregador(int pCodigoEmpregador)
        {
            object[] vParms = { pCodigoEmpregador };
            var vDS = AcessoTabelasJD.ObterRegistros(PROC_EMPREGADOR_CONSULTA, ref vParms);

            Empregador vEmpregador = null;

            if (vDS.Tables[0].Rows.Count > 0)
            {
                vEmpregador = PreencherDataSetEmpregador(vDS.Tables[0].Rows[0]);
                vEmpregador.DadosConsignacao = ConsultarDadosConsignacao(pCodigoEmpregador);
            }

            return vEmpregador;
        }

        /// <summary>
        /// May return several employers for one external code, or null when none match. This
        /// differs from the retention-code lookup below, which maps only the first row.
        /// </summary>
        internal Empregadores ConsultarEmpregador_CodigoExterno(string pCodigoExterno)
        {
            object[] vParms = { pCodigoExterno };

            var vDS = AcessoTabelasJD.ObterRegistros(PROC_EMPREGADOR_CONSULTA_CODEXT, ref vParms);

            Empregadores vEmpregadores = null;

            if (vDS.Tables.Count > 0 && vDS.Tables[0].Rows.Count > 0)
            {
                vEmpregadores = new Empregadores();

                foreach (DataRow dr in vDS.Tables[0].Rows)
                {
                    vEmpregadores.Add(PreencherDataSetEmpregador(dr));
                }
            }

            return vEmpregadores;
        }

        /// <summary>
        /// Maps only the first row even if the procedure returns more, and returns null when there
        /// is none.
        /// </summary>
        internal Empregador ConsultarEmpregador_CodigoExternoRetencao(string pCodigoExternoRetencao)
        {
            object[] vParms = { pCodigoExternoRetencao };

            var vDS = AcessoTabelasJD.ObterRegistros(PROC_EMPREGADOR_CONSULTA_CODEXTRET, ref vParms);

            Empregador vEmpregador = null;

            if (vDS.Tables[0].Rows.Count > 0)
            {
                vEmpregador = PreencherDataSetEmpregador(vDS.Tables[0].Rows[0]);
            }

            return vEmpregador;
        }

        /// <summary>
        /// pStatus is converted the same way as in ConsultarEmpregadorLista before being sent.
        /// </summary>
        internal void AlterarStatus(int pCodigoEmpregador, TipoSituacao pStatus)
        {
            object[] vParms = { pCodigoEmpregador, TiposConsig.ConverterTipoSituacao(pStatus) };

            AcessoTabelasJD.ExecutarRequisicao(PROC_EMPREGADOR_ALTERARSTATUS, ref vParms);
        }

        /// <summary>
        /// The link carries its own consultation and reservation flags as "S"/"N". They are read
        /// back from the EP columns, separate from the employer's EM flags of the same names.
        /// </summary>
        internal void IncluirPromotoraEmpregador(int pCodigoPromotora, int pCodigoEmpregador, bool pConsultaMargem, bool pReservaMargem)
        {
            object[] vParms = { pCodigoPromotora, pCodigoEmpregador, pConsultaMargem ? "S" : "N", pReservaMargem ? "S" : "N" };

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROMOTORAEMPREGADOR_INCLUIR, ref vParms);
        }

        /// <summary>
        /// Deletes every link for one employer; ExcluirEmpregadoresDaPromotora below deletes by the
        /// promotora side instead.
        /// </summary>
        internal void ExcluirPromotorasDoEmpregador(int pCodigoEmpregador)
        {
            object[] vParms = { pCodigoEmpregador };

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROMOTORAEMPREGADOR_EXCLUIR_EMPREGADOR, ref vParms);
        }

        internal void ExcluirEmpregadoresDaPromotora(int pCodigoPromotora)
        {
            object[] vParms = { pCodigoPromotora };

            AcessoTabelasJD.ExecutarRequisicao(PROC_PROMOTORAEMPREGADOR_EXCLUIR_PROMOTORA, ref vParms);
        }

        /// <summary>
        /// Looks up links for an employer and promotora pair through the validation procedure, and
        /// returns null when no rows come back.
        /// </summary>
        internal EmpregadorPromotoras ConsultarPromotoraEmpregador(int pCodigoEmpregador, int pCodigoPromotora)
        {
            object[] vParms = { pCodigoEmpregador, pCodigoPromotora };

            var ds = AcessoTabelasJD.ObterRegistros(PROC_PROMOTORAEMPREGADOR_VALIDAR, ref vParms);

            EmpregadorPromotoras vEmpregadorPromotoras = null;

            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                vEmpregadorPromotoras = new EmpregadorPromotoras();
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // The link flags are compared with the literal "S", as
                    // IncluirPromotoraEmpregador writes them, whereas the employer mapper compares
                    // against Constantes.CondicaoSim.
                    vEmpregadorPromotoras.Add(new EmpregadorPromotora()
                    {
                        CodigoEmpregador = Convert.ToInt32(dr["EPCODEMPR"]),
                        NomeEmpregador = Convert.ToString(dr["EMNOMEEMP"]),
                        CodigoPromotora = Convert.ToInt32(dr["EPCODPROM"]),
                        NomePromotora = Convert.ToString(dr["PRNOMEPROM"]),
                        PossuiConsultaMargem = Convert.ToString(dr["EPCNSMARG"]) == "S",
                        PossuiReservaMargem = Convert.ToString(dr["EPRSVMARG"]) == "S"
                    });
                }
            }

            return vEmpregadorPromotoras;
        }

        /// <summary>
        /// Returns the links visible to a login, queried from either side. CodigoGrid and
        /// DescricaoGrid hold the side opposite the query: with
        /// TipoConsultaEmpregadorPromotora.Empregador and a row of EPCODEMPR 10, EPCODPROM 7,
        /// CodigoGrid is "7" and DescricaoGrid is the promotora's name. Any other type gives "10"
        /// and the employer's name.
        /// </summary>
        internal EmpregadorPromotoras ConsultarPromotoraEmpregador(string pLoginUsuario, TipoConsultaEmpregadorPromotora pTipoConsulta, int pCodigo)
        {
            object[] vParms = { pLoginUsuario, TiposConsig.ConverterTipoConsultaEmpregadorPromotora(pTipoConsulta), pCodigo };

            var ds = AcessoTabelasJD.ObterRegistros(PROC_PROMOTORAEMPREGADOR_CONSULTA_USUARIO, ref vParms);

            EmpregadorPromotoras vEmpregadorPromotoras = null;

            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                vEmpregadorPromotoras = new EmpregadorPromotoras();

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    vEmpregadorPromotoras.Add(new EmpregadorPromotora()
                    {
                        CodigoEmpregador = Convert.ToInt32(dr["EPCODEMPR"]),
                        NomeEmpregador = Convert.ToString(dr["EMNOMEEMP"]),
                        CodigoPromotora = Convert.ToInt32(dr["EPCODPROM"]),
                        NomePromotora = Convert.ToString(dr["PRNOMEPROM"]),
                        PossuiConsultaMargem = Convert.ToString(dr["EPCNSMARG"]) == "S",
                        PossuiReservaMargem = Convert.ToString(dr["EPRSVMARG"]) == "S",
                        CodigoGrid = (pTipoConsulta == TipoConsultaEmpregadorPromotora.Empregador ? Convert.ToInt32(dr["EPCODPROM"]) : Convert.ToInt32(dr["EPCODEMPR"])).ToString(),
                        DescricaoGrid = pTipoConsulta == TipoConsultaEmpregadorPromotora.Empregador ? Convert.ToString(dr["PRNOMEPROM"]) : Convert.ToString(dr["EMNOMEEMP"])
                    });
                }
            }
            return vEmpregadorPromotoras;
        }

        /// <summary>
        /// Uses the same grid convention as the overload above, but this procedure returns
        /// CODIGOEMPREGADOR/CODIGOPROMOTORA instead of the EP code columns. It also returns a
        /// numeric ATIVO, where any value above zero means active, and EMLAYOUT, which is parsed
        /// back to LayoutConsignacao by default value just as PreencherDataSetEmpregador does.
        /// </summary>
        internal EmpregadorPromotoras ConsultarPromotoraEmpregador_Lista(TipoConsultaEmpregadorPromotora pTipoConsulta, int pCodigo, TipoSituacao pStatus)
        {
            object[] vParms = { TiposConsig.ConverterTipoConsultaEmpregadorPromotora(pTipoConsulta), pCodigo, TiposConsig.ConverterTipoSituacao(pStatus) };

            var ds = AcessoTabelasJD.ObterRegistros(PROC_PROMOTORAEMPREGADOR_LISTA, ref vParms);

            EmpregadorPromotoras vEmpregadorPromotoras = null;

            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                vEmpregadorPromotoras = new EmpregadorPromotoras();

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    vEmpregadorPromotoras.Add(new EmpregadorPromotora()
                    {
                        Ativo = Convert.ToInt32(dr["ATIVO"]) > 0,
                        CodigoEmpregador = Convert.ToInt32(dr["CODIGOEMPREGADOR"]),
                        NomeEmpregador = Convert.ToString(dr["EMNOMEEMP"]),
                        CodigoPromotora = Convert.ToInt32(dr["CODIGOPROMOTORA"]),
                        NomePromotora = Convert.ToString(dr["PRNOMEPROM"]),
                        PossuiConsultaMargem = Convert.ToString(dr["EPCNSMARG"]) == "S",
                        PossuiReservaMargem = Convert.ToString(dr["EPRSVMARG"]) == "S",
                        CodigoGrid = (pTipoConsulta == TipoConsultaEmpregadorPromotora.Empregador ? Convert.ToInt32(dr["CODIGOPROMOTORA"]) : Convert.ToInt32(dr["CODIGOEMPREGADOR"])).ToString(),
                        DescricaoGrid = pTipoConsulta == TipoConsultaEmpregadorPromotora.Empregador ? Convert.ToString(dr["PRNOMEPROM"]) : Convert.ToString(dr["EMNOMEEMP"]),
                        LayoutConsignacao = (Padrao.Tipos.LayoutConsignacao)IXTEREN.Util.DML.EnumUtil.GetEnumByDefaultValue(Convert.ToString(dr["EMLAYOUT"]), typeof(Padrao.Tipos.LayoutConsignacao))
                    });
                }
            }

            return vEmpregadorPromotoras;
        }

        private Empregador PreencherDataSetEmpregador(DataRow dr)
        {
            Empregador vEmpr = new Empregador();

            // AlterarEmpregador turns Codigo back into an int with Convert.ToInt32, so whatever
            // StrZ(6) yields must stay numeric.
            vEmpr.Codigo = Convert.ToString(dr["EMCODEMPR"]).StrZ(6);
            // Descricao and NomeEmpregador both come from EMNOMEEMP.
            vEmpr.Descricao = Convert.ToString(dr["EMNOMEEMP"]);
            vEmpr.NomeEmpregador = Convert.ToString(dr["EMNOMEEMP"]);
            vEmpr.CNPJ = Convert.ToString(dr["EMCNPJ"]);
            vEmpr.PercentualMargem = Convert.ToDouble(dr["EMPRCMARG"]);
            vEmpr.ValorMinimoParcela = Convert.ToDouble(dr["EMVLRMINPARC"]);
            vEmpr.ValorMaximoParcela = Convert.ToDouble(dr["EMVLRMAXPARC"]);
            vEmpr.Ativo = Convert.ToString(dr["EMATIVO"]) == Constantes.CondicaoSim;
            vEmpr.PossuiConsultaMargem = Convert.ToString(dr["EMCNSMARG"]) == Constantes.CondicaoSim;
            vEmpr.PossuiReservaMargem = Convert.ToString(dr["EMRSVMARG"]) == Constantes.CondicaoSim;
            vEmpr.DataCadastro = Convert.ToDateTime(dr["EMDTCAD"]);
            // EMLAYOUT is matched by default value, the counterpart of the
            // LayoutConsignacao.ToDefaultValue() sent on insert and update.
            vEmpr.LayoutConsignacao = (Padrao.Tipos.LayoutConsignacao)IXTEREN.Util.DML.EnumUtil.GetEnumByDefaultValue(Convert.ToString(dr["EMLAYOUT"]), typeof(Padrao.Tipos.LayoutConsignacao));
            vEmpr.DiaCorte = Convert.ToInt32(dr["EMDIACORTE"]);
            vEmpr.DiaVencimento = Convert.ToInt32(dr["EMDIAVCTO"]);
            vEmpr.FaixaDeCarencia = Convert.ToInt32(dr["EMFXCAR"]);
            vEmpr.TamanhoMatricula = Convert.ToInt32(dr["EMTAMMATR"]);
            vEmpr.CodigoExterno = Convert.ToString(dr["EMCODEXT"]);
            vEmpr.CodigoConvenioRefin = Convert.ToString(dr["EMCODCONVEXT"]);
            vEmpr.CodigoBancoRetencao = Convert.ToString(dr["EMCODEXTRET"]);
            vEmpr.QuantidadeDeContratos = Convert.ToInt32(dr["EMQTDOPER"]);
            vEmpr.CompletarMatricula = Convert.ToString(dr["EMCOMPLETARMATR"]) == Constantes.CondicaoSim;

            // Each column from here on is read only if the row's table has it, so the mapper also
            // accepts result sets without them. These three are reset first so a row lacking them
            // still yields 0 or false. PercParcPagasRefin, PrazoMaximo, CodigoAutorizador and
            // TipoConsignataria keep whatever a new Empregador starts with.
            var vDados = dr.Table.Columns;
            vEmpr.QtdeParcPagasRefinCompra = 0;
            vEmpr.PermiteCalculoManual = false;
            vEmpr.EmpregadorTemporario = false;

            // Only this column, EMPERCPARCPAGASREF and EMTPCONSIGNATARIA are also skipped when
            // null; the others are read whenever the column exists.
            if (vDados.Contains("EMQTDPARCPAGREFCOMP") && dr["EMQTDPARCPAGREFCOMP"] != DBNull.Value)
            {
                vEmpr.QtdeParcPagasRefinCompra = Convert.ToInt32(dr["EMQTDPARCPAGREFCOMP"]);
            }

            if (vDados.Contains("EMPERCPARCPAGASREF") && dr["EMPERCPARCPAGASREF"] != DBNull.Value)
            {
                vEmpr.PercParcPagasRefin = Convert.ToDouble(dr["EMPERCPARCPAGASREF"]);
            }

            if (vDados.Contains("EMPRAZOMAXIMO"))
            {
                vEmpr.PrazoMaximo = Convert.ToInt32(dr["EMPRAZOMAXIMO"]);
            }

            if (vDados.Contains("EMPERMITECALCMANUAL"))
            {
                vEmpr.PermiteCalculoManual = Convert.ToString(dr["EMPERMITECALCMANUAL"]).Equals(Constantes.CondicaoSim);
            }

            if (vDados.Contains("EMEMPREGADORTEMP"))
            {
                vEmpr.EmpregadorTemporario = Convert.ToString(dr["EMEMPREGADORTEMP"]).Equals(Constantes.CondicaoSim);
            }

            if (dr.ExisteCampo("EMCODCONV"))
            {
                vEmpr.CodigoAutorizador = Convert.ToString(dr["EMCODCONV"]);
            }

            if (dr.ExisteCampo("EMTPCONSIGNATARIA") && dr["EMTPCONSIGNATARIA"] != DBNull.Value)
            {
                // The stored byte is cast straight to the enum, mirroring the (byte) cast on
                // write; a byte with no matching member still casts without error.
                vEmpr.TipoConsignataria = (Padrao.Tipos.TipoConsignataria)Convert.ToByte(dr["EMTPCONSIGNATARIA"]);
            }

            return vEmpr;
        }

        /// <summary>
        /// Returns the procedure's DataSet as it comes, for the caller to export; no rows are
        /// mapped here.
        /// </summary>
        internal DataSet GetDataSetToCSV(string pLoginUsuario)
        {
            object[] vParms = { pLoginUsuario };

            return AcessoTabelasJD.ObterRegistros(PROC_EMPREGADOR_DATASET_CSV, ref vParms);
        }

        #region Dados de Consignação
        /// <summary>
        /// Inserts one row per item, each with its own procedure call; null or empty input returns
        /// before any call. It only adds rows, so both save methods call ExcluirDadosConsignacao
        /// first to replace the set.
        /// </summary>
        internal void IncluirEmpregadorDadosConsignacao(int pCodigoEmpregador, IEnumerable<Padrao.Interfaces.IDadosConsignacao> dadosConsignacoes)
        {
            if (dadosConsignacoes == null || !dadosConsignacoes.Any()) return;

            foreach (var dadosConsignacao in dadosConsignacoes)
            {
                object[] vParms = { pCodigoEmpregador, dadosConsignacao.IDTipoProduto, dadosConsignacao.CodMargem, dadosConsignacao.CodVerba, dadosConsignacao.CodServico,
                                dadosConsignacao.CodConvenio, dadosConsignacao.CodCliente, dadosConsignacao.UsuarioConvenio, dadosConsignacao.SenhaConvenio,
                                dadosConsignacao.CodExtra, dadosConsignacao.ParamExtra, dadosConsignacao.ValorExtra
                            };

                AcessoTabelasJD.ExecutarRequisicao(PROC_EMPREGADOR_DADOS_CONSIGNACAO_INCLUIR, ref vParms);
            }
        }

        /// <summary>
        /// Unlike the employer queries, this returns an empty list rather than null when no table
        /// comes back. ECCODEMPR, ECTPROP and ECCODMARGEM are read unconditionally, and ECTPROP is
        /// converted through TiposConsig.ConverterTipoProduto, while the insert writes
        /// IDTipoProduto.
        /// </summary>
        private List<DadosConsignacao> ConsultarDadosConsignacao(int pCodigoEmpregador)
        {
            object[] vParms = { pCodigoEmpregador };
            var vDados = AcessoTabelasJD.ObterRegistros(PROC_EMPREGADOR_DADOS_CONSIGNACAO_CONSULTAR, ref vParms);

            if (vDados == null || vDados.Tables == null || vDados.Tables.Count == 0)
                return new List<DadosConsignacao>();

            var retorno = new List<DadosConsignacao>();

            foreach (DataRow dr in vDados.Tables[0].Rows)
            {
                var listItem = new DadosConsignacao()
                {
                    CodEmpregador = dr.FieldToInt("ECCODEMPR"),
                    TipoProduto = TiposConsig.ConverterTipoProduto(dr.FieldToInt("ECTPROP")),
                    CodMargem = dr.FieldToInt("ECCODMARGEM")
                };

                // Every remaining column is optional and is left at the object's default when the
                // result set lacks it.
                if (dr.ExisteCampo("ECCODVERBA")) listItem.CodVerba = dr.FieldToString("ECCODVERBA");
                if (dr.ExisteCampo("ECCODSERVICO")) listItem.CodServico = dr.FieldToString("ECCODSERVICO");
                if (dr.ExisteCampo("ECCODCONVENIO")) listItem.CodConvenio = dr.FieldToString("ECCODCONVENIO");
                if (dr.ExisteCampo("ECCODCLIENTE")) listItem.CodCliente = dr.FieldToString("ECCODCLIENTE");
                if (dr.ExisteCampo("ECUSUCONVENIO")) listItem.UsuarioConvenio = dr.FieldToString("ECUSUCONVENIO");
                if (dr.ExisteCampo("ECSENCONVENIO")) listItem.SenhaConvenio = dr.FieldToString("ECSENCONVENIO");
                if (dr.ExisteCampo("ECCODEXTRA")) listItem.CodExtra = dr.FieldToString("ECCODEXTRA");
                if (dr.ExisteCampo("ECPARAMEXTRA")) listItem.ParamExtra = dr.FieldToString("ECPARAMEXTRA");
                if (dr.ExisteCampo("ECVALOREXTRA")) listItem.ValorExtra = dr.FieldToString("ECVALOREXTRA");
                retorno.Add(listItem);
            }

            return retorno;
        }

        /// <summary>
        /// Removes all consignment-data rows of one employer; both save paths call it right before
        /// reinserting. It is public, though the internal class keeps it within this assembly.
        /// </summary>
        public void ExcluirDadosConsignacao(int empregador)
        {
            object[] vParms = { empregador };

            AcessoTabelasJD.ExecutarRequisicao(PROC_EMPREGADOR_DADOS_CONSIGNACAO_EXCLUIR, ref vParms);
        }
        #endregion
    }
}
