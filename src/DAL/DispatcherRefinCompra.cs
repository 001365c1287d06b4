/*
 * Stores and reads an empregador's refin-compra settings in four groups, each with its own
 * include, delete and consult procedures. The groups are the financed-value and troco limits, the
 * cession rules, the other empregadores it may consult, and the saldo-valor-parcela rules. Every
 * method builds a positional object array for AcessoTabelasJD. Reads map each row of the first
 * table into a DML object and return a list that is empty, not null, when no rows come back. Only
 * the saldo-valor-parcela methods pass their arrays through TratarValoresNulos before the call.
 */
using System;
using System.Data;
using IXTEREN.Util.DAL;
using IXTEREN.Util.Tipos;
using IXTEREN.Util.DML;
using IXTEREN.Modelos.QITech.Api;
using IXTEREN.Consig.DAL;
using IXTEREN.Acesso.DAL;
using IXTEREN.Consig.DML;
using IXTEREN.Padrao.Tipos;

namespace IXTEREN.Consig.DAL
{
    internal partial class DispatcherRefinCompra : DispatcherBaseJD
    {
        #region CONSTANTES

        private const string PROC_EMPR_REFIN_COMPRA_INCLUIR = "IXTEREN_SP_EMPREGADOR_REFINCOMPRA_INCLUIR";
        private const string PROC_EMPR_REFIN_COMPRA_EXCLUIR = "IXTEREN_SP_EMPREGADOR_REFINCOMPRA_EXCLUIR";
        private const string PROC_EMPR_REFIN_COMPRA_CONSULTAR = "IXTEREN_SP_EMPREGADOR_REFINCOMPRA_CONSULTAR";

        private const string PROC_EMPR_REFIN_CONSULTA_INCLUIR = "IXTEREN_SP_EMPREGADOR_REFIN_CONSULTA_INCLUIR";
        private const string PROC_EMPR_REFIN_CONSULTA_EXCLUIR = "IXTEREN_SP_EMPREGADOR_REFIN_CONSULTA_EXCLUIR";
        private const string PROC_EMPR_REFIN_CONSULTA_CONSULTAR = "IXTEREN_SP_EMPREGADOR_REFIN_CONSULTA_CONSULTAR";

        private const string PROC_REGRA_CESSAO_REFIN_COMPRA_INCLUIR = "IXTEREN_SP_REGRA_CESSAO_REFINCOMPRA_INCLUIR";
        private const string PROC_REGRA_CESSAO_REFIN_COMPRA_EXCLUIR = "IXTEREN_SP_REGRA_CESSAO_REFINCOMPRA_EXCLUIR";
        private const string PROC_REGRA_CESSAO_REFIN_COMPRA_CONSULTAR = "IXTEREN_SP_REGRA_CESSAO_REFINCOMPRA_CONSULTAR";

        /// <summary>
        /// The saldo-valor-parcela group uses the V1 procedures. Its methods are the only ones here
        /// that run their arrays through TratarValoresNulos.
        /// </summary>
        private const string PROC_REGRA_SALDOVLRPARC_REFIN_COMPRA_INCLUIR = "IXTEREN_SP_REGRA_SALDOVLRPARC_REFINCOMPRA_INCLUIR_V1";
        private const string PROC_REGRA_SALDOVLRPARC_REFIN_COMPRA_EXCLUIR = "IXTEREN_SP_REGRA_SALDOVLRPARC_REFINCOMPRA_EXCLUIR_V1";
        private const string PROC_REGRA_SALDOVLRPARC_REFIN_COMPRA_CONSULTAR = "IXTEREN_SP_REGRA_SALDOVLRPARC_REFINCOMPRA_CONSULTAR_V1";
        #endregion

        #region IncluirEmprRefinCompra
        /// <summary>
        /// Inclui a configuração de refinanciamento de compra para um empregador
        /// </summary>
        /// <param name="pEmpregadorRefinCompra"></param>
		public void IncluirEmprRefinCompra(EmpregadorRefinCompra pEmpregadorRefinCompra)
        {
            // The four amounts follow the empregador code in this order: financed range start and
            // end, then the minimum troco value and the minimum troco percentage. Nothing is read
            // back.
            object[] conteudo = 
            {

                       pEmpregadorRefinCompra.CodigoEmpregador,
                       pEmpregadorRefinCompra.ValorFinanciadoInicial,
                       pEmpregadorRefinCompra.ValorFinanciadoFinal,
                       pEmpregadorRefinCompra.ValorTrocoMinimo,
                       pEmpregadorRefinCompra.PercentualTrocoMinimo
			};

            AcessoTabelasJD.ExecutarRequisicao(PROC_EMPR_REFIN_COMPRA_INCLUIR, ref conteudo);
		}
        #endregion


        #region ExcluirEmprRefinCompra
        /// <summary>
        /// Exclui a configuração de refinanciamento de compra do empregador
        /// </summary>
        /// <param name="pCodigoEmpregador"></param>
		public void ExcluirEmprRefinCompra(int pCodigoEmpregador)
        {
            // Only the empregador code is sent, so the call cannot target one configuration among
            // several.
            object[] conteudo = 
            {
                 pCodigoEmpregador
			};


            AcessoTabelasJD.ExecutarRequisicao(PROC_EMPR_REFIN_COMPRA_EXCLUIR, ref conteudo);
		}
        #endregion

        #region ConsultarEmprRefinCompra
        /// <summary>
        /// Consulta a configuração de refinanciamento de compra do empregador
        /// </summary>
        /// <param name="pCodigoEmpregador"></param>
		public EmpregadorRefinCompraLista ConsultarEmprRefinCompra(int pCodigoEmpregador)
        {
            object[] conteudo = 
            {
                 pCodigoEmpregador
			};

            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_EMPR_REFIN_COMPRA_CONSULTAR, ref conteudo);
            
            // The list is created before the loop, so an empty first table gives an empty list,
            // never null.
            EmpregadorRefinCompraLista listaEmpregadorRefinCompra = new EmpregadorRefinCompraLista();

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                listaEmpregadorRefinCompra.Add(PreencherDataSetEmprRefinCompra(dr));
            }

            return listaEmpregadorRefinCompra;
		}

        /// <summary>
        /// Preenche o retorno da consulta da procedure IXTEREN_SP_EMPREGADOR_REFINCOMPRA_CONSULTAR 
        /// </summary>
        /// <param name="dr">Retorno da query obtida em IXTEREN_SP_EMPREGADOR_REFINCOMPRA_CONSULTAR</param>
        /// <returns>Retorna a configuração de refinanciamento de compra do empregador</returns>
        public EmpregadorRefinCompra PreencherDataSetEmprRefinCompra(DataRow dr)
        {
             // Maps rows of the refin-compra consult procedure. All five columns are required, and
             // the amounts are converted to double, so a DBNull in any of them makes Convert
             // throw.
             var EmpregadorRefinCompra = new EmpregadorRefinCompra()
                {
                    CodigoEmpregador = Convert.ToInt32(dr["RCCODEMPR"]),
                    ValorFinanciadoInicial = Convert.ToDouble(dr["RCVLRFININI"]),
                    ValorFinanciadoFinal = Convert.ToDouble(dr["RCVLRFINFIM"]),
                    ValorTrocoMinimo = Convert.ToDouble(dr["RCVLRTROCOMIN"]),
                    PercentualTrocoMinimo = Convert.ToDouble(dr["RCPERCTROCOMIN"]),
                };
                
            return EmpregadorRefinCompra;
        }
        #endregion
      
        #region IncluirRegraCessaoRefinCompra

        /// <summary>
        /// Inclui as regras de cessão de refinanciamento de compra
        /// </summary>
        /// <param name="pRegraCessaoRefinCompra"></param>
        public void IncluirRegraCessaoRefinCompra(RegraCessaoRefinCompra pRegraCessaoRefinCompra)
        {
            // The paid-installment range (from, to) comes first, then the percentage increase,
            // then the Fidc code and the empregador code. Nothing is read back.
            object[] conteudo = 
            {
                        pRegraCessaoRefinCompra.QtdParcelasPagasDe,
                        pRegraCessaoRefinCompra.QtdParcelasPagasAte,
                        pRegraCessaoRefinCompra.PercentualAumentoParcela,
                        pRegraCessaoRefinCompra.CodigoFidc,
                        pRegraCessaoRefinCompra.CodigoEmpregador
			};

            AcessoTabelasJD.ExecutarRequisicao(PROC_REGRA_CESSAO_REFIN_COMPRA_INCLUIR, ref conteudo);
        }
        #endregion

        #region ExcluirRegraCessaoRefinCompra
        /// <summary>
        /// Excluir as regras de cessão de refinanciamento de compra
        /// </summary>
        /// <param name="pCodigo"></param>
        public void ExcluirRegraCessaoRefinCompra(int pCodigo)
        {
            // Deletes a single rule by pCodigo, unlike the other deletes here, which take an
            // empregador code.
            object[] conteudo = 
            {
                 pCodigo
			};

            AcessoTabelasJD.ExecutarRequisicao(PROC_REGRA_CESSAO_REFIN_COMPRA_EXCLUIR, ref conteudo);
        }
        #endregion

        #region ConsultarRegraCessaoRefinCompra
        /// <summary>
        /// Consultas as regras de cessão do refinanciamento de compra
        /// </summary>
        /// <param name="pCodigoEmpregador">Código do empregador</param>
        /// <returns></returns>
        public RegraCessaoRefinCompraLista ConsultarRegraCessaoRefinCompra(int pCodigoEmpregador)
        {
            object[] conteudo = 
            {
                 pCodigoEmpregador
			};

            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_REGRA_CESSAO_REFIN_COMPRA_CONSULTAR, ref conteudo);

            // Empty result gives an empty list, not null. Each row is mapped by
            // PreencherDataSetRegraCessaoRefinCompra.
            RegraCessaoRefinCompraLista listaRegrasCessaoRefinCompra = new RegraCessaoRefinCompraLista();

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                listaRegrasCessaoRefinCompra.Add(PreencherDataSetRegraCessaoRefinCompra(dr));
            }

            return listaRegrasCessaoRefinCompra;
        }
        #endregion


        #region IncluirEmpregadoresRefinConsulta
        /// <summary>
        /// Incluir um empregador para fazer parte da consulta do refinanciamento de compra
        /// </summary>
        /// <param name="pCodigoEmpregador">Código do Empregador</param>
        /// <param name="pCodigoEmpregadorRefinConsulta">Código do Empregador consultado</param>
		public void IncluirEmpregadoresRefinConsulta(int pCodigoEmpregador, int pCodigoEmpregadorRefinConsulta)
        {
            // Two codes are sent: first the empregador being configured, then the empregador it
            // may consult.
            object[] conteudo = 
            {
                        pCodigoEmpregador,
                        pCodigoEmpregadorRefinConsulta
			};


            AcessoTabelasJD.ExecutarRequisicao(PROC_EMPR_REFIN_CONSULTA_INCLUIR, ref conteudo);
		}
        #endregion

        #region ExcluirEmpregadoresRefinConsulta
        /// <summary>
        /// Exclui os empregadores da consulta do refinanciamento de compra
        /// </summary>
        /// <param name="pCodigoEmpregador"></param>
		public void ExcluirEmpregadoresRefinConsulta(int pCodigoEmpregador)
        {
            // No consulted code is sent, so the call cannot remove a single link; it is keyed on
            // the configured empregador alone.
            object[] conteudo = 
            {
                 pCodigoEmpregador
			};


            AcessoTabelasJD.ExecutarRequisicao(PROC_EMPR_REFIN_CONSULTA_EXCLUIR, ref conteudo);
		}
        #endregion

        #region ConsultarEmpregadoresRefinConsulta
        /// <summary>
        /// Consultar os empregadores que podem ser consultados por um empregador em refinanciamento de compra
        /// </summary>
        /// <param name="pCodigoEmpregador"></param>
        public Empregadores ConsultarEmpregadoresRefinConsulta(int pCodigoEmpregador)
        {
            object[] conteudo = 
            {
                 pCodigoEmpregador
			};


            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_EMPR_REFIN_CONSULTA_CONSULTAR, ref conteudo);


            Empregadores listaEmpregadores = new Empregadores();

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // Only three properties are filled. Codigo is the RRCODEMPRCONSULTA value as a
                // string, not pCodigoEmpregador. EMLAYOUT is mapped by EnumUtil, and the cast
                // relies on the result being a LayoutConsignacao.
                listaEmpregadores.Add(new Empregador
                {
                    Codigo = Convert.ToString(dr["RRCODEMPRCONSULTA"]),
                    NomeEmpregador =  Convert.ToString(dr["EMNOMEEMP"]),
                    LayoutConsignacao = (IXTEREN.Padrao.Tipos.LayoutConsignacao)IXTEREN.Util.DML.EnumUtil.GetEnumByDefaultValue(Convert.ToString(dr["EMLAYOUT"]), typeof(IXTEREN.Padrao.Tipos.LayoutConsignacao))
                });
            }

            return listaEmpregadores;
        }
        #endregion

        #region (RefinCompra) ConsultarRegraSaldoValorParcelaRefinCompra
        /// <summary>
        /// Consulta as regras calculo valor parcela
        /// </summary>
        /// <param name="pCodigoEmpregador"></param>
        /// <returns></returns>
        public RegrasSaldoValorParcelaRefinCompra ConsultarRegraSaldoValorParcelaRefinCompra(int pCodigoEmpregador)
        {
            object[] conteudo =
            {
                 pCodigoEmpregador
            };

            // The array returned by TratarValoresNulos replaces the built one, so that array is
            // what reaches the procedure.
            conteudo = TratarValoresNulos(conteudo);

            // The list is created before the query, so the method returns an empty list when
            // TemRegistros reports no rows.
            RegrasSaldoValorParcelaRefinCompra regrasSaldoValorParcelaRefinCompra = new RegrasSaldoValorParcelaRefinCompra();

            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_REGRA_SALDOVLRPARC_REFIN_COMPRA_CONSULTAR, ref conteudo);

            if (ds.TemRegistros())
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    regrasSaldoValorParcelaRefinCompra.Add(PreencherRegrasSaldoValorParcelaRefinCompra(dr));
                }
            }

            return regrasSaldoValorParcelaRefinCompra;
        }
        #endregion

        #region (RefinCompra) IncluirRegraSaldoValorParcelaRefinCompra
        /// <summary>
        /// Inclui a regra de saldo valor parcela
        /// </summary>
        /// <param name="pRegra"></param>
        public void IncluirRegraSaldoValorParcelaRefinCompra(Consig.DML.RegraSaldoValorParcelaRefinCompra pRegra)
        {
            // TipoCalculoRegrasSaldoValorParcela is sent through ToDefaultValue, while the reverse
            // mapper reads RSVTPCALC as an integer and converts it through TiposConsig. Both sides
            // must agree on that encoding.
            object[] conteudo = 
            {
                pRegra.CodigoEmpregador,
                pRegra.TipoCalculoRegrasSaldoValorParcela.ToDefaultValue(),
                pRegra.ValorInicial,
                pRegra.ValorFinal,
                pRegra.PercentualAumentoParcela,
			};

            // The returned array replaces the built one before it is passed by ref.
            conteudo = TratarValoresNulos(conteudo);

            AcessoTabelasJD.ExecutarRequisicao(PROC_REGRA_SALDOVLRPARC_REFIN_COMPRA_INCLUIR, ref conteudo);
        }
        #endregion

        #region (RefinCompra) ExcluirRegraSaldoValorParcelaRefinCompra

        /// <summary>
        /// Excluir o saldo valor parcela
        /// </summary>
        /// <param name="pCodigoEmpregador">Código do empregador</param>
        public void ExcluirRegraSaldoValorParcelaRefinCompra(int pCodigoEmpregador)
        {
            // Deletes by empregador code only, so no single rule of that empregador can be
            // targeted.
            object[] conteudo = 
            {
                 pCodigoEmpregador
			};

            conteudo = TratarValoresNulos(conteudo);

            AcessoTabelasJD.ExecutarRequisicao(PROC_REGRA_SALDOVLRPARC_REFIN_COMPRA_EXCLUIR, ref conteudo);
        }
        #endregion

        #region (RefinCompra) PreencherRegrasSaldoValorParcelaRefinCompra
        /// <summary>
        /// Preenche o retorno da consulta da procedure IXTEREN_SP_REGRA_SALDOVLRPARC_REFINCOMPRA_CONSULTAR_V1
        /// </summary>
        /// <param name="linha">Retorno da query obtida em IXTEREN_SP_REGRA_SALDOVLRPARC_REFINCOMPRA_CONSULTAR_V1</param>
        private static RegraSaldoValorParcelaRefinCompra PreencherRegrasSaldoValorParcelaRefinCompra(DataRow linha)
        {
            // Every column is optional: ExisteCampo decides, and an absent column gives 0, so a
            // row without RSVVALORFIM maps ValorFinal to 0. RSVTPCALC is read as an int and
            // formatted back to a string before ConverterTipoCalculoRegrasSaldoValorParcela maps
            // it, so a stored 2 becomes "2". Present DBNull values are left to FieldToInt and
            // FieldToDouble.
            return new RegraSaldoValorParcelaRefinCompra
            {
                CodigoEmpregador = linha.ExisteCampo("RSVCODEMPR") ? linha.FieldToInt("RSVCODEMPR") : 0,
                TipoCalculoRegrasSaldoValorParcela = linha.ExisteCampo("RSVTPCALC") ? TiposConsig.ConverterTipoCalculoRegrasSaldoValorParcela(linha.FieldToInt("RSVTPCALC").ToString()) : 0,
                ValorInicial = linha.ExisteCampo("RSVVALORINI") ? linha.FieldToDouble("RSVVALORINI") : 0,
                ValorFinal = linha.ExisteCampo("RSVVALORFIM") ? linha.FieldToDouble("RSVVALORFIM") : 0,
                PercentualAumentoParcela = linha.ExisteCampo("RSVPERCAUMENTO") ? linha.FieldToDouble("RSVPERCAUMENTO") : 0
            };
        }
        #endregion

    }
}
