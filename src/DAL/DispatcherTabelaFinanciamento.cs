/*
 * Data access for financing tables. Each public method packs its arguments into an object array
 * and passes it by ref to AcessoTabelasJD: ObterRegistros for queries, ExecutarRequisicao for
 * inserts, updates and deletes. Query methods turn the rows of the first result table into
 * TabelaFinanciamento objects, mostly through PreencherDataSetTabelaFinanciamento. The consignado
 * simulation query can also filter rows by eligibility rules and keep only the longest term per
 * table key. Flags are sent as "S"/"N" and enums go through the TiposConsig converters before
 * reaching a procedure.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IXTEREN.Consig.BLL;
using IXTEREN.Consig.DML;
using IXTEREN.Util;
using IXTEREN.Util.DAL;

namespace IXTEREN.Consig.DAL
{
    internal class DispatcherTabelaFinanciamento : DispatcherBaseJD
    {
        /// <summary>
        /// Stored procedure names used by the methods below. Arguments go to them as a plain object
        /// array, so they are matched by position, and each array's order must follow that
        /// procedure's parameters.
        /// </summary>
        private const string PROC_TABFIN_CONSULTA = "IXTEREN_SP_TABELAFINANC_CONSULTA_V8";
        private const string PROC_TABFIN_CONSULTA_LISTA = "IXTEREN_SP_TABELAFINANC_CONSULTA_LISTA";
        private const string PROC_TABFIN_ID_CONSULTA = "IXTEREN_SP_TABELAFINANC_ID_CONSULTA_V11";
        private const string PROC_TABFIN_CONSULTA_DESCRICAO = "IXTEREN_SP_TABELAFINANC_CONSULTA_DESCRICAO";
        private const string PROC_TABFIN_SIMULACAO_CONSULTA = "IXTEREN_SP_TABELAFINANC_SIMULACAO_CONSULTA_V9";
        private const string PROC_TABFIN_SIMULACAO_CONSIGNADO = "IXTEREN_SP_TABELAFINANC_SIMULACAO_CONSIGNADO_V31";
        private const string PROC_TABFIN_SIMULACAO_CONSIGNADO_CODTAB = "IXTEREN_SP_TABELAFINANC_SIMULACAO_CONSIGNADO_CODTAB_V11";
        private const string PROC_TABFIN_SIMULACAO_CONSIGNADO_PRAZO_CONSULTA = "IXTEREN_SP_TABELAFINANC_SIMULACAO_CONSIGNADO_PRAZO_CONSULTA_V11";
        private const string PROC_TABFIN_SIMULACAO_CONSIGNADO_PRAZO_TABELA = "IXTEREN_SP_TABELAFINANC_SIMULACAO_CONSIGNADO_PRAZO_TABELA_V3";
        private const string PROC_TABFIN_LISTA_TPPROP_PROMOTORA = "IXTEREN_SP_TABELAFINANC_LISTA_TPPROP_PROMOTORA_V1";
        private const string PROC_TABFIN_INCLUIR = "IXTEREN_SP_TABELAFINANC_INCLUIR_V6";
        private const string PROC_TABFIN_EXCLUIR = "IXTEREN_SP_TABELAFINANC_EXCLUIR";
        private const string PROC_TABFIN_ID_EXCLUIR = "IXTEREN_SP_TABELAFINANC_ID_EXCLUIR";
        private const string PROC_TABFIN_ALTERAR = "IXTEREN_SP_TABELAFINANC_ALTERAR_V6";

        public string ConsultarDescricaoTabela(int pIDTabela)
        {
            // The second slot is an 80-space string. After the call the method reads the last
            // array element, so the description comes back through this slot of the ref array.
            var proc = new object[] { pIDTabela, string.Empty.PadLeft(80, ' ') };
            AcessoTabelasJD.ObterRegistros(PROC_TABFIN_CONSULTA_DESCRICAO, ref proc);
            return Convert.ToString(proc[proc.Length - 1]);
        }

        /// <summary>
        /// Query by category, promotora and employer. Each row of the first result table becomes
        /// one fully mapped entry, and a result with no rows yields an empty collection.
        /// </summary>
        public TabelasFinanciamento ConsultarTabelasFinanciamento(int pCategoria, string pCodigoPromotora, int pCodigoEmpregador)
        {
            var proc = new object[] { pCategoria, pCodigoPromotora, pCodigoEmpregador };
            var dsTabelas = AcessoTabelasJD.ObterRegistros(PROC_TABFIN_CONSULTA, ref proc);
            var listaTabelas = new TabelasFinanciamento();

            foreach (DataRow dr in dsTabelas.Tables[0].Rows)
            {
                listaTabelas.Add(PreencherDataSetTabelaFinanciamento(dr));
            }

            return listaTabelas;
        }

        /// <summary>
        /// Simulation query filtered by promotora, employer, UF, year and term. Rows are mapped the
        /// same way as in the other overload.
        /// </summary>
        public TabelasFinanciamento ConsultarTabelasFinanciamento(string pCodigoPromotora, int pCodigoEmpregador, string pUF, int pAno, int pPrazo)
        {
            var proc = new object[] { pCodigoPromotora, pCodigoEmpregador, pUF, pAno, pPrazo };
            var dsTabelas = AcessoTabelasJD.ObterRegistros(PROC_TABFIN_SIMULACAO_CONSULTA, ref proc);
            var listaTabelas = new TabelasFinanciamento();

            foreach (DataRow dr in dsTabelas.Tables[0].Rows)
            {
                listaTabelas.Add(PreencherDataSetTabelaFinanciamento(dr));
            }

            return listaTabelas;
        }

        /// <summary>
        /// Lightweight listing: only CodigoTabela and NomeTabela are filled, so every other
        /// property of each entry keeps its default value.
        /// </summary>
        public TabelasFinanciamento ConsultarListaTabelasFinanciamento(int pTipoProposta, string pCodigoPromotora, int pCodigoEmpregador)
        {
            var proc = new object[] { pTipoProposta, pCodigoPromotora, pCodigoEmpregador };
            var dsTabelas = AcessoTabelasJD.ObterRegistros(PROC_TABFIN_CONSULTA_LISTA, ref proc);
            var listaTabelas = new TabelasFinanciamento();

            foreach (DataRow dr in dsTabelas.Tables[0].Rows)
            {
                listaTabelas.Add(new TabelaFinanciamento { CodigoTabela = Convert.ToString(dr["TFCODTAB"]), NomeTabela = Convert.ToString(dr["TFNOMETAB"]) });
            }

            return listaTabelas;
        }

        public TabelasFinanciamento ConsultarPrazoTabelasConsignado(int pCategoria, string pCodigoPromotora, int pCodigoEmpregador, string pLayoutsEmpregador, string pCpfVinculoEspecial, string pContratoVinculoEspecial, string pFundoVinculoEspecial)
        {
            var proc = new object[] { pCategoria, pCodigoPromotora, pCodigoEmpregador, pLayoutsEmpregador, pCpfVinculoEspecial, pContratoVinculoEspecial, pFundoVinculoEspecial };
            // This is the only method in the class that runs the array through the inherited
            // TratarValoresNulos before the call. The returned array replaces proc, so it is what
            // the procedure receives.
            proc = TratarValoresNulos(proc);

            var dsTabelas = AcessoTabelasJD.ObterRegistros(PROC_TABFIN_SIMULACAO_CONSIGNADO_PRAZO_CONSULTA, ref proc);
            var listaTabelas = new TabelasFinanciamento();

            foreach (DataRow dr in dsTabelas.Tables[0].Rows)
            {
                // One entry per returned row, with only Prazo set. Callers get the list of terms,
                // not full tables.
                listaTabelas.Add(new TabelaFinanciamento { Prazo = Convert.ToInt32(dr["TFPRAZO"]) });
            }

            return listaTabelas;
        }

        /// <summary>
        /// Same result shape as ConsultarPrazoTabelasConsignado, narrowed to one table code. Here
        /// the array is passed without the null treatment.
        /// </summary>
        public TabelasFinanciamento ConsultarPrazoTabelasConsignadoPorTabela(int pCategoria, string pCodigoPromotora, int pCodigoEmpregador, string pCodigoTabela)
        {
            var proc = new object[] { pCategoria, pCodigoPromotora, pCodigoEmpregador, pCodigoTabela };

            var dsTabelas = AcessoTabelasJD.ObterRegistros(PROC_TABFIN_SIMULACAO_CONSIGNADO_PRAZO_TABELA, ref proc);
            var listaTabelas = new TabelasFinanciamento();

            foreach (DataRow dr in dsTabelas.Tables[0].Rows)
            {
                listaTabelas.Add(new TabelaFinanciamento { Prazo = Convert.ToInt32(dr["TFPRAZO"]) });
            }

            return listaTabelas;
        }

        // Retorna, opcionalmente, apenas o maior prazo por tabela de financiamento
        public TabelasFinanciamento ConsultarTabelasFinanciamentoConsignado(string pCodigoPromotora, int pCodigoEmpregador, int pTipoDeProposta, int pPrazo, string pLayout, int pCodigoClubeBeneficios, bool pRetornarSomenteMaiorPrazo, IEnumerable<RegraElegibilidade> regrasElegibilidade)
        {
            // The array holds six values; pRetornarSomenteMaiorPrazo and the rules are never sent
            // to the procedure and act only on the mapped rows afterwards.
            var proc = new object[] { pCodigoPromotora, pCodigoEmpregador, pTipoDeProposta, pPrazo, pLayout, pCodigoClubeBeneficios };
            var dsTabelas = AcessoTabelasJD.ObterRegistros(PROC_TABFIN_SIMULACAO_CONSIGNADO, ref proc);
            var listaTabelas = new TabelasFinanciamento();

            foreach (DataRow dr in dsTabelas.Tables[0].Rows)
            {
                listaTabelas.Add(PreencherDataSetTabelaFinanciamento(dr));
            }

            // Without the flag, the full list is returned as read, and any rules passed are
            // ignored.
            if (!pRetornarSomenteMaiorPrazo)
                return listaTabelas;

            TabelasFinanciamento listaTabelasFiltradas;

            // With no rules passed, the eligibility step is skipped, but the rows still go through
            // the longest-term grouping below.
            if (regrasElegibilidade == null || regrasElegibilidade.Count() == 0)
            {
                listaTabelasFiltradas = listaTabelas;
            }
            else
            {
                listaTabelasFiltradas = new TabelasFinanciamento();

                // Maps each passed rule to its own maximum term; ToDictionary throws if two rules
                // share the same CodRegraElegibilidade.
                var regras = regrasElegibilidade.ToDictionary(r => r.CodRegraElegibilidade, r => r.PrazoMaximo);
                var _boRegraElegibilidade = new BoRegraElegibilidade();

                foreach (var tabela in listaTabelas)
                {
                    // The rules linked to a table are fetched once per row, so several rows of the
                    // same table repeat the same lookup by IdTabela. IdTabela is 0 when the result
                    // has no TFIDTAB column.
                    var regrasDaTabela = _boRegraElegibilidade.ConsultarRegras_IDTabela(tabela.IdTabela);
                    // A table with no linked rules is kept whatever its term.
                    if (regrasDaTabela.Count() == 0)
                    {
                        listaTabelasFiltradas.Add(tabela);
                    }
                    else
                    {
                        // Only the table's rules that were passed in count, each with the passed
                        // rule's PrazoMaximo, and the largest wins: with rules of 24 and 48, a
                        // 36-month row stays and a 60-month row is dropped. When none of them was
                        // passed, every row of the table is dropped.
                        var prazoMaximoDaTabela = regrasDaTabela
                            .Where(r => regras.ContainsKey(r.CodRegraElegibilidade))
                            .Select(r => regras[r.CodRegraElegibilidade])
                            .DefaultIfEmpty()
                            .Max();

                        // The comparison is inclusive: with a maximum of 48, a 48-month row is
                        // kept.
                        if (tabela.Prazo <= prazoMaximoDaTabela)
                        {
                            listaTabelasFiltradas.Add(tabela);
                        }
                    }
                }
            }

            // Rows are grouped by table code, promotora, employer and proposal type. Within each
            // group the strict ">" keeps the first row among equal terms: for rows of 24, 48 and
            // 48 months, the first 48-month row wins. Groups come out in the order their keys
            // first appear.
            var tabelasMaiorPrazo = listaTabelasFiltradas
                .GroupBy(t => new { t.CodigoTabela, t.CodigoPromotora, t.CodigoEmpregador, t.TipoProposta })
                .Select(g => g.Aggregate((maior, atual) => atual.Prazo > maior.Prazo ? atual : maior))
                .ToList();

            return new TabelasFinanciamento(tabelasMaiorPrazo);
        }

        /// <summary>
        /// Simulation query for one table code. Rows are mapped in full, with no filtering or
        /// grouping.
        /// </summary>
        public TabelasFinanciamento ConsultarCodigoTabelaFinanciamentoConsignado(string pCodigoTabela, string pCodigoPromotora, int pCodigoEmpregador, int pTipoDeProposta, int pPrazo)
        {
            var proc = new object[] { pCodigoTabela, pCodigoPromotora, pCodigoEmpregador, pTipoDeProposta, pPrazo };
            var dsTabelas = AcessoTabelasJD.ObterRegistros(PROC_TABFIN_SIMULACAO_CONSIGNADO_CODTAB, ref proc);
            var listaTabelas = new TabelasFinanciamento();

            foreach (DataRow dr in dsTabelas.Tables[0].Rows)
            {
                listaTabelas.Add(PreencherDataSetTabelaFinanciamento(dr));
            }

            return listaTabelas;
        }


        /// <summary>
        /// Consulta no banco os tipos de propostas associados a uma promotora
        /// </summary>
        /// <param name="pCodigoPromotora">Código da promotora que será pesquisado</param>
        /// <returns>Lista com os tipos de proposta existentes</returns>
        public List<TiposConsig.TipoProposta> ConsultarTabelaFinanciamentoTiposPropostaPorPromotora(int pCodigoPromotora)
        {
            // Each row yields the TipoProposta converted from its TFCODCAT value. Rows are added
            // as returned, so duplicate categories are kept.
            var proc = new object[] { pCodigoPromotora };
            var dsTabelas = AcessoTabelasJD.ObterRegistros(PROC_TABFIN_LISTA_TPPROP_PROMOTORA, ref proc);
            var listaTabelas = new List<TiposConsig.TipoProposta>();

            foreach (DataRow dr in dsTabelas.Tables[0].Rows)
            {
                listaTabelas.Add(TiposConsig.ConverterTipoProposta(Convert.ToInt32(dr["TFCODCAT"])));
            }

            return listaTabelas;
        }

        public TabelaFinanciamento ConsultarTabelaFinanciamento(int pID)
        {
            var proc = new object[] { pID };
            var dsTabela = AcessoTabelasJD.ObterRegistros(PROC_TABFIN_ID_CONSULTA, ref proc);
            var tabela = new TabelaFinanciamento();

            // Only the first row is used. When none comes back, the caller gets a new
            // TabelaFinanciamento with default values, not null.
            if (dsTabela.Tables[0].Rows.Count > 0)
            {
                tabela = PreencherDataSetTabelaFinanciamento(dsTabela.Tables[0].Rows[0]);
            }

            return tabela;
        }

        public void ExcluirTabelaFinanciamento(int pCategoria, int pCodigoPromotora, int pCodigoEmpregador, string pLoginUsuario)
        {
            // Deletion scoped by category, promotora and employer rather than by a single ID. The
            // user login goes last in the array.
            var proc = new object[] { pCategoria, pCodigoPromotora, pCodigoEmpregador, pLoginUsuario };
            AcessoTabelasJD.ExecutarRequisicao(PROC_TABFIN_EXCLUIR, ref proc);
        }

        public void ExcluirTabelaFinanciamentoPorID(int pID, string pLoginUsuario)
        {
            // Deletion of a single table by its ID, with the user login as the second value.
            var proc = new object[] { pID, pLoginUsuario };
            AcessoTabelasJD.ExecutarRequisicao(PROC_TABFIN_ID_EXCLUIR, ref proc);
        }

        public void IncluirTabelaFinanciamento(int pCodigoProduto, string pCodigoProdutoExterno, int pCategoria, int pCodigoPromotora, int pCodigoEmpregador, string pCodigoTabela, string pNomeTabela, int pPrazo, double pCoeficiente, double pTaxa, double pValorTC, double pValorDespesas, int pCarencia, double pPorcentagemComissao, bool pIntegracaoOnline, TiposConsig.TipoCalculoOperacao pTipoCalculoOperacao, TiposConsig.TipoFormalizacao pTipoFormalizacao, string pNumeroCessao, int pCodigoClubeBeneficios, bool pExibirTabelaSimulacao, string pLoginUsuario, double pValorMinOper, string pTipoVlrTc)
        {
            // The order differs from AlterarTabelaFinanciamento's array, which starts with the ID,
            // code and name. Each array has to keep its own procedure's order, and pValorMinOper
            // and pTipoVlrTc stay last in both.
            var proc = new object[] {
                pCodigoProduto,
                pCodigoProdutoExterno,
                pCategoria,
                pCodigoPromotora,
                pCodigoEmpregador,
                pCodigoTabela,
                pNomeTabela,
                pPrazo,
                pCoeficiente,
                pTaxa,
                pValorTC,
                pValorDespesas,
                pCarencia,
                pPorcentagemComissao,
                pIntegracaoOnline ? "S" : "N",
                TiposConsig.ConverterTipoCalculoOperacao(pTipoCalculoOperacao),
                TiposConsig.ConverterTipoFormalizacao(pTipoFormalizacao),
                pNumeroCessao,
                pCodigoClubeBeneficios,
                pExibirTabelaSimulacao ? "S" : "N",
                pLoginUsuario,
                pValorMinOper, pTipoVlrTc
            };

            AcessoTabelasJD.ExecutarRequisicao(PROC_TABFIN_INCLUIR, ref proc);
        }

        public void AlterarTabelaFinanciamento(int pIdTabela, string pCodigoTabela, string pNomeTabela, int pCodigoProduto, string pCodigoProdutoExterno, int pPrazo, double pCoeficiente, double pTaxa, double pValorTC, double pValorDespesas, int pCarencia, double pPorcentagemComissao, bool pIntegracaoOnline, TiposConsig.TipoCalculoOperacao pTipoCalculoOperacao, TiposConsig.TipoFormalizacao pTipoFormalizacao, string pNumeroCessao, int pCodClubeBeneficios, bool pExibirTabelaSimulacao, string pLoginUsuario, double pValorMinOper, string pTipoVlrTc)
        {
            // pIdTabela identifies the row to change. There is no category, promotora or employer
            // here, so those values are not changed through this call.
            var proc = new object[] {
                pIdTabela,
                pCodigoTabela,
                pNomeTabela,
                pCodigoProduto,
                pCodigoProdutoExterno,
                pPrazo,
                pCoeficiente,
                pTaxa,
                pValorTC,
                pValorDespesas,
                pCarencia,
                pPorcentagemComissao,
                pIntegracaoOnline ? "S" : "N",
                TiposConsig.ConverterTipoCalculoOperacao(pTipoCalculoOperacao),
                TiposConsig.ConverterTipoFormalizacao(pTipoFormalizacao),
                pNumeroCessao,
                pCodClubeBeneficios,
                pExibirTabelaSimulacao ? "S" : "N",
                pLoginUsuario,
                pValorMinOper,
                pTipoVlrTc
            };

            AcessoTabelasJD.ExecutarRequisicao(PROC_TABFIN_ALTERAR, ref proc);
        }

        private TabelaFinanciamento PreencherDataSetTabelaFinanciamento(DataRow dr)
        {
            var tabela = new TabelaFinanciamento
            {
                ID = Convert.ToInt32(dr["TFID"]),
                CodigoPromotora = Convert.ToString(dr["TFCODPROM"]),
                CodigoEmpregador = Convert.ToInt32(dr["TFCODEMPR"]),
                TipoProposta = TiposConsig.ConverterTipoProposta(Convert.ToInt32(dr["TFCODCAT"])),
                CodigoTabela = Convert.ToString(dr["TFCODTAB"]),
                NomeTabela = Convert.ToString(dr["TFNOMETAB"]),
                Prazo = Convert.ToInt32(dr["TFPRAZO"]),
                Coeficiente = Convert.ToDouble(dr["TFCOEFICIENTE"]),
                Taxa = Convert.ToDouble(dr["TFTAXA"]),
                TaxaCusto = Convert.ToDouble(dr["TFTXCUSTO"]),
                ValorDespesa = Convert.ToDouble(dr["TFVLRDESP"]),
                Carencia = Convert.ToInt32(dr["TFCARENCIA"]),
                PorcentagemComissao = Convert.ToDouble(dr["TFPERCCMSS"]),
                PorcentagemCessao = Convert.ToDouble(dr["TFPERCCESS"]),
                IntegracaoOnline = Convert.ToString(dr["TFONLINE"]) == Constantes.CondicaoSim,
                CodigoProduto = Convert.ToInt32(dr["TFCODPROD"]),
                CodigoProdutoExterno = Convert.ToString(dr["TFCODPRDEXT"]),
                Ativo = Convert.ToString(dr["TFATIVO"]) == Constantes.CondicaoSim,
                TipoDeCalculo = TiposConsig.ConverterTipoCalculoOperacao(Convert.ToInt32(dr["TFTPCALC"])),
                TipoFormalizacao = TiposConsig.ConverterTipoFormalizacao(Convert.ToString(dr["TFTPFORMALIZ"])),
                NumeroCessao = Convert.ToString(dr["TFNRCESS"]),
                NumeroCessao2 = dr.ExisteCampo("TFNRCESS2") ? Convert.ToString(dr["TFNRCESS2"]) : string.Empty,
                CodigoClubeBeneficios = Convert.ToInt32(dr["TFCODCLUBEBENEFICIOS"]),
                ExibirTabelaSimulacao = Convert.ToString(dr["TFEXIBIR"]) == "S",
                IDRebates = Convert.ToInt32(dr["TFIDREB"]),
                IDDistribuicaoCessao = Convert.ToInt32(dr["TFIDDISTRIBCESS"]),
                IdTabela = dr.ExisteCampo("TFIDTAB") ? Convert.ToInt32(dr["TFIDTAB"]) : 0,
                PercentualMinimoAgio = dr.ExisteCampo("TTAGIOMIN") ? Convert.ToDouble(dr["TTAGIOMIN"]) : 0
            };

            // When PRTPCALCSIMU or PRIDCCB is absent, TipoCalculoSimulacao and IDTemplateCCB are
            // left at whatever the TabelaFinanciamento constructor sets.
            if (dr.ExisteCampo("PRTPCALCSIMU"))
                tabela.TipoCalculoSimulacao = TiposConsig.ConverterTipoCalculoSimulacao(Convert.ToString(dr["PRTPCALCSIMU"]));

            if (dr.ExisteCampo("PRIDCCB"))
                tabela.IDTemplateCCB = Convert.ToString(dr["PRIDCCB"]);

            tabela.ValorMinimoOperacao = dr.ExisteCampo("TFVLROPERMIN") ? Convert.ToDouble(dr["TFVLROPERMIN"]) : 0;
            // A missing TFTPVLRTC column is treated as if it held "N", so TipoValorTC always
            // receives a converted value.
            tabela.TipoValorTC = dr.ExisteCampo("TFTPVLRTC") ? TiposConsig.ConverterTipoValor(Convert.ToString(dr["TFTPVLRTC"])) : TiposConsig.ConverterTipoValor("N");
            tabela.ValorTC = dr.ExisteCampo("TFVLRTC") ? Convert.ToDouble(dr["TFVLRTC"]) : 0;
            // The registration and change dates are required. Convert.ToDateTime throws on DBNull,
            // so a null date in any row fails the whole query.
            tabela.DataDeCadastro = Convert.ToDateTime(dr["TFDTCAD"]);
            tabela.DataDeAlteracao = Convert.ToDateTime(dr["TFDTALT"]);
            tabela.UsuarioCadastro = Convert.ToString(dr["TFUSUCAD"]);
            tabela.UsuarioAlteracao = Convert.ToString(dr["TFUSUALT"]);
            tabela.IdTabela = dr.ExisteCampo("TFIDTAB") ? dr.FieldToInt("TFIDTAB") : 0;
            tabela.ValorMaximoParcelaEmpregador = dr.ExisteCampo("EMVLRMAXPARC") ? Convert.ToDouble(dr["EMVLRMAXPARC"]) : 0;

            return tabela;
        }
    }
}
