/*
 * Exposes the consultation-plan stored procedures to the rest of the program. Each public method
 * packs its arguments into a positional object array and passes it by reference to
 * AcessoTabelasJD. It then either reads values back from that array or maps the rows of the first
 * returned table into DML collections. Writes go through ExecutarRequisicao and reads through
 * ObterRegistros. The class holds no state besides the procedure-name constants, so calls do not
 * depend on one another. Plan headers, plan detail lines and plan-to-promotora links are handled
 * by separate procedures, and ValidarPlano turns the procedure's return code into exceptions.
 */
using System;
using IXTEREN.Back.DML;
using System.Data;
using IXTEREN.Consig.DML;
using IXTEREN.Util;

namespace IXTEREN.Consig.DAL
{
    class DispatcherPlanoConsulta : DispatcherBaseJD
    {
        #region ## NOME DAS PROCEDURES ##
        /// <summary>
        /// Procedure names are passed as-is to AcessoTabelasJD. Each method's argument array is
        /// positional, so its element order and count must stay aligned with the procedure named
        /// here.
        /// </summary>
        private const string PROC_PLANOCONSULTA_LISTA = "IXTEREN_SP_PLANOCONSULTA_LISTA"; 
        private const string PROC_PLANOCONSULTA_DETALHES_CONSULTA = "IXTEREN_SP_PLANOCONSULTA_DETALHES_CONSULTA";
        private const string PROC_PLANOCONSULTA_INCLUIR = "IXTEREN_SP_PLANOCONSULTA_INCLUIR";
        private const string PROC_PLANOCONSULTA_ALTERAR = "IXTEREN_SP_PLANOCONSULTA_ALTERAR";

        private const string PROC_PLANOCONSULTA_DETALHE_INCLUIR = "IXTEREN_SP_PLANOCONSULTA_DETALHES_INCLUIR";
        private const string PROC_PLANOCONSULTA_DETALHE_EXCLUIR = "IXTEREN_SP_PLANOCONSULTA_DETALHES_EXCLUIR";

        private const string PROC_PLANOCONSULTA_PROMOTORA_ALTERAR = "IXTEREN_SP_PLANOCONSULTA_PROMOTORA_ALTERAR";
        private const string PROC_PLANOCONSULTA_PROMOTORA_EXCLUIR = "IXTEREN_SP_PLANOCONSULTA_PROMOTORA_EXCLUIR";
        private const string PROC_PLANOCONSULTA_PROMOTORA_LISTA = "IXTEREN_SP_PLANOCONSULTA_PROMOTORA_LISTA";
        
        private const string PROC_PLANOCONSULTA_VALIDAR = "IXTEREN_SP_PLANOCONSULTA_VALIDAR"; 

        private const string PROC_PLANOCONSULTA_SALDO = "IXTEREN_SP_PLANOCONSULTA_SALDO";
        #endregion

        /// <summary>
        /// Returns whatever the procedure leaves in the last array slot, and the trailing 0 only
        /// reserves that slot. For example, a plan named "A" of type "B" is sent as ["A", "B", 0],
        /// and the result is read from index 2 after the call.
        /// </summary>
        public int IncluirPlanoConsulta(string pNomePlano, string pTipoPlano)
        {
            Object[] vParametros = new Object[] {
                                        pNomePlano,
                                        pTipoPlano,
                                        0
                                   };

            AcessoTabelasJD.ExecutarRequisicao(PROC_PLANOCONSULTA_INCLUIR, ref vParametros);

            return Convert.ToInt32(vParametros[vParametros.Length - 1]);
        }

        /// <summary>
        /// Follows the same pattern as IncluirPlanoConsulta, with the plan code and pControleVersao
        /// ahead of the trailing output slot, which here is index 4 of the five-element array. The
        /// int that ExecutarRequisicao itself returns is ignored.
        /// </summary>
        public int AlterarPlanoConsulta(int pCodigoPlano, string pNomePlano, string pTipoPlano, int pControleVersao)
        {
            Object[] vParametros = new Object[] {
                                        pCodigoPlano,
                                        pNomePlano,
                                        pTipoPlano,
                                        pControleVersao,
                                        0
                                   };

            AcessoTabelasJD.ExecutarRequisicao(PROC_PLANOCONSULTA_ALTERAR, ref vParametros);

            return Convert.ToInt32(vParametros[vParametros.Length - 1]);

        }

        /// <summary>
        /// Adds one detail line to a plan. The two enums are turned into the procedure's codes by
        /// the TiposBack converters, which ConsultarDetalhesPlano and ConsultarSaldoPlano apply in
        /// reverse when reading PDCODFONTE and PDMETODO back. No output slot is read, so the method
        /// returns nothing from the procedure.
        /// </summary>
        public void IncluirDetalhePlanoConsulta(int pCodigoPlano, int pNrSeq, TiposBack.TipoConsultaFonte pTipoFonte, 
            TiposBack.MetodoConsultaFonte pMetodo, int pQtd, int pQtdAdic, double pValorUnitario)
        {
            Object[] vParametros = new Object[] {
                                                pCodigoPlano,
                                                pNrSeq,
                                                TiposBack.ConverterTipoConsultaFonte(pTipoFonte),
                                                TiposBack.ConverterMetodoConsultaFonte(pMetodo),
                                                pQtd,
                                                pQtdAdic,
                                                pValorUnitario
                                           };

            AcessoTabelasJD.ExecutarRequisicao(PROC_PLANOCONSULTA_DETALHE_INCLUIR, ref vParametros);
        }

        /// <summary>
        /// Removes the detail line identified by the pair of plan code and sequence number.
        /// </summary>
        public void ExcluirDetalhePlanoConsulta(int pCodigoPlano, int pNrSeq)
        {
            Object[] vParametros = new Object[] {
                                                       pCodigoPlano,
                                                       pNrSeq
                                                   };

            AcessoTabelasJD.ExecutarRequisicao(PROC_PLANOCONSULTA_DETALHE_EXCLUIR, ref vParametros);
        }

        /// <summary>
        /// Links a promotora to a plan. ExcluirPlanoNaPromotora below takes the same two-element
        /// array in the same order, with the promotora first and the plan second.
        /// </summary>
        public void AlterarPlanoNaPromotora(int pCodigoPromotora, int pCodigoPlano)
        {
            Object[] vParametros = new Object[] {
                                                        pCodigoPromotora,
                                                        pCodigoPlano
                                                   };

            AcessoTabelasJD.ExecutarRequisicao(PROC_PLANOCONSULTA_PROMOTORA_ALTERAR, ref vParametros);
        }

        public void ExcluirPlanoNaPromotora(int pCodigoPromotora, int pCodigoPlano)
        {
            Object[] vParametros = new Object[] {
                                                       pCodigoPromotora,
                                                       pCodigoPlano
                                                   };

            AcessoTabelasJD.ExecutarRequisicao(PROC_PLANOCONSULTA_PROMOTORA_EXCLUIR, ref vParametros);
        }

        /// <summary>
        /// Maps each row of the first result table into a PlanoConsulta, so an empty table yields
        /// an empty collection, not null. The DataSet must contain at least one table. A DBNull in
        /// any integer or date column makes Convert throw InvalidCastException.
        /// </summary>
        public PlanosConsulta ConsultarListaDePlanos(int pCodigoPlano, int pSequencial)
        {
            Object[] vParametros = new Object[] {
                                        pCodigoPlano,
                                        pSequencial
                                    };

            DataSet vRegistros = AcessoTabelasJD.ObterRegistros(PROC_PLANOCONSULTA_LISTA, ref vParametros);
            PlanosConsulta vPlanos = new PlanosConsulta();

            foreach (DataRow vRow in vRegistros.Tables[0].Rows)
            {
                vPlanos.Add(new PlanoConsulta()
                {
                    CodigoPlano = Convert.ToInt32(vRow["PCCODPLANO"]),
                    Sequencial = Convert.ToInt32(vRow["PCNRSEQ"]),
                    NomePlano = Convert.ToString(vRow["PCNOMEPLANO"]),
                    TipoPlano = Convert.ToString(vRow["PCTPPLANO"]),
                    DataCadastro = Convert.ToDateTime(vRow["PCDTCAD"])
                });
            }

            return vPlanos;
        }

        /// <summary>
        /// Reads the detail lines for the plan code and sequence pair. PDCODFONTE and PDMETODO
        /// arrive as integers and are turned back into enums by the TiposBack converters.
        /// </summary>
        public PlanosConsultaDetalhes ConsultarDetalhesPlano(int pCodigoPlano, int pSequencial)
        {
            Object[] vParametros = new Object[] {
                                        pCodigoPlano,
                                        pSequencial
                                    };

            DataSet vRegistros = AcessoTabelasJD.ObterRegistros(PROC_PLANOCONSULTA_DETALHES_CONSULTA, ref vParametros);
            PlanosConsultaDetalhes vPlanos = new PlanosConsultaDetalhes();

            foreach (DataRow vRow in vRegistros.Tables[0].Rows)
            {
                vPlanos.Add(new PlanoConsultaDetalhes()
                {
                    CodigoPlano = Convert.ToInt32(vRow["PDCODPLANO"]),
                    Sequencial = Convert.ToInt32(vRow["PDNRSEQ"]),
                    EmpresaConsulta = TiposBack.ConverterTipoConsultaFonte(Convert.ToInt32(vRow["PDCODFONTE"])),
                    Metodo = TiposBack.ConverterMetodoConsultaFonte(Convert.ToInt32(vRow["PDMETODO"])),
                    QuantidadeMes = Convert.ToInt32(vRow["PDQTD"]),
                    QuantidadeAdic = Convert.ToInt32(vRow["PDQTDADIC"]),
                    ValorUnitario = Convert.ToDouble(vRow["PDVLRUNIT"])
                });
            }

            return vPlanos;
        }

        /// <summary>
        /// Lists the promotoras attached to a plan, one Promotora per row of the first table.
        /// </summary>
        public Promotoras ConsultarPromotorasPlano(int pCodigoPlano)
        {
            Object[] vParametros = new Object[] {
                                                       pCodigoPlano
                                                   };

            DataSet vRegistros = AcessoTabelasJD.ObterRegistros(PROC_PLANOCONSULTA_PROMOTORA_LISTA, ref vParametros);
            Promotoras vPromotoras = new Promotoras();

            foreach (DataRow vRow in vRegistros.Tables[0].Rows)
            {
                // The promotora code is read as text and passed through StrZ with 6 before being
                // stored, while the plan code stays an int.
                vPromotoras.Add(new Promotora() {
                                                Codigo = Convert.ToString(vRow["PRCODPROM"]).StrZ(6),
                                                NomePromotora = Convert.ToString(vRow["PRNOMEPROM"]),
                                                CodigoPlano = Convert.ToInt32(vRow["PRCODPLANO"])
                                            });
            }

            return vPromotoras;
        }

        /// <summary>
        /// The array carries four inputs followed by three trailing output slots, which are seeded
        /// with 0, 0 and an empty string.
        /// </summary>
        public PlanoConsulta ValidarPlano(int pCodigoPromotora,
            int pCodigoLoja, TiposBack.TipoConsultaFonte pTipoFonte, TiposBack.MetodoConsultaFonte pMetodo)
        {
            Object[] vParametros = new Object[] {
                                                        pCodigoPromotora,
                                                        pCodigoLoja,
                                                        TiposBack.ConverterTipoConsultaFonte(pTipoFonte),
                                                        TiposBack.ConverterMetodoConsultaFonte(pMetodo),
                                                        0,
                                                        0,
                                                        string.Empty
                                                   };

            int vResult = AcessoTabelasJD.ExecutarRequisicao(PROC_PLANOCONSULTA_VALIDAR, ref vParametros);

            // The procedure's return value picks the outcome. A value of 1 or 2 raises an
            // Exception with a user-facing message. Any other value, including 0, falls through,
            // and the plan is built from the output slots.
            if (vResult == 1)
                throw new Exception("Plano de Consulta não cadastrado. Favor contatar o administrador do sistema.");
            else if (vResult == 2)
                throw new Exception("O limite de consultas foi atingido. Favor contatar o administrador do sistema para liberação de novas consultas.");

            // Output slots are read from the end of the seven-element array: Length-3 is index 4
            // (plan code), Length-2 is index 5 (sequence) and Length-1 is index 6 (validity text).
            // These offsets therefore depend on the outputs staying last.
            return new PlanoConsulta() {
                                        CodigoPlano = Convert.ToInt32(vParametros[vParametros.Length - 3]),
                                        Sequencial = Convert.ToInt32(vParametros[vParametros.Length - 2]),
                                        ValidadePlano = Convert.ToString(vParametros[vParametros.Length - 1])
                                    };
        }
        
        /// <summary>
        /// Repeats the ConsultarDetalhesPlano mapping but keys on a promotora, and also reads
        /// QTDMES and QTDADIC into the consumed quantities. The saldo result set must therefore
        /// carry those two extra columns as well as all the detail columns.
        /// </summary>
        public PlanosConsultaDetalhes ConsultarSaldoPlano(int pCodigoPromotora)
        {
            Object[] vParametros = new Object[] {
                                        pCodigoPromotora
                                    };

            DataSet vRegistros = AcessoTabelasJD.ObterRegistros(PROC_PLANOCONSULTA_SALDO, ref vParametros);

            PlanosConsultaDetalhes vPlanosNovo = new PlanosConsultaDetalhes();

            foreach (DataRow vRow in vRegistros.Tables[0].Rows)
            {
                vPlanosNovo.Add(new PlanoConsultaDetalhes()
                {
                    CodigoPlano = Convert.ToInt32(vRow["PDCODPLANO"]),
                    Sequencial = Convert.ToInt32(vRow["PDNRSEQ"]),
                    EmpresaConsulta = TiposBack.ConverterTipoConsultaFonte(Convert.ToInt32(vRow["PDCODFONTE"])),
                    Metodo = TiposBack.ConverterMetodoConsultaFonte(Convert.ToInt32(vRow["PDMETODO"])),
                    QuantidadeMes = Convert.ToInt32(vRow["PDQTD"]),
                    QuantidadeAdic = Convert.ToInt32(vRow["PDQTDADIC"]),
                    ValorUnitario = Convert.ToDouble(vRow["PDVLRUNIT"]),
                    QuantidadeConsumidaMes = Convert.ToInt32(vRow["QTDMES"]),
                    QuantidadeConsumidaAdic = Convert.ToInt32(vRow["QTDADIC"])
                });
            }

            return vPlanosNovo;
        }
        
    }
}
