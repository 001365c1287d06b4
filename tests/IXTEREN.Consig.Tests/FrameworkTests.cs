/*
 * Exercises framework pieces against the live database and the process-wide client setting. It
 * reads DataRow values from an in-memory table, and runs local simulations on product rows
 * inserted through BoProduto. It writes a JSON parameter row with raw SQL and reads it back as a
 * typed object. It also flips the static Sigla.Cliente, restoring it afterwards because every
 * later test reads the same value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using IXTEREN.Acesso.BLL;
using IXTEREN.Acesso.DML;
using IXTEREN.Clientes;
using IXTEREN.Consig.BLL;
using IXTEREN.Consig.DML;
using IXTEREN.Dados;
using IXTEREN.Padrao.Interfaces;
using IXTEREN.Padrao.Modelos;
using IXTEREN.Padrao.Tipos;
using IXTEREN.Util.DAL;
using Xunit;
using static IXTEREN.Consig.DML.TiposConsig;
using Produto = IXTEREN.Consig.DML.Produto;

namespace IXTEREN.Consig.Tests
{
    /// <summary>
    /// Rules of the rewritten framework that the jobs rest on: the DAL's row readers, the loan engine's IOC and term
    /// checks as LanlaLorSimulacao reaches them, the JSON parameter rows, and the per-customer switches.
    /// </summary>
    public class FrameworkTests
    {
        [Fact]
        public void LeitoresDeLinha_CampoAusenteOuNuloDaOValorVazio()
        {
            // Only NOME and DATA are null in the single row, so the readers' null handling and
            // their missing-column handling are each checked once.
            var tabela = new DataTable();
            tabela.Columns.Add("NOME", typeof(string));
            tabela.Columns.Add("QTD", typeof(int));
            tabela.Columns.Add("DATA", typeof(DateTime));
            DataRow linha = tabela.Rows.Add(DBNull.Value, 7, DBNull.Value);

            Assert.True(linha.ExisteCampo("QTD"));
            Assert.False(linha.ExisteCampo("AUSENTE"));
            // Neither a null column nor an absent one throws. A null string reads as empty, and an
            // absent column reads as 0 for both int and double, so ExisteCampo is the only way to
            // tell absent from zero.
            Assert.Equal((string.Empty, 7, 0, 0.0), (linha.FieldToString("NOME"), linha.FieldToInt("QTD"), linha.FieldToInt("AUSENTE"), linha.FieldToDouble("AUSENTE")));
            // A null date gives DateTime.MinValue, so callers must compare against that value
            // rather than test for null.
            Assert.Equal(DateTime.MinValue, linha.FieldToDateTime("DATA"));
        }

        [Fact]
        public void SimulacaoLocal_IOCSoQuandoOProdutoCobraEPrazoZeroRecusado()
        {
            // IncluirEmpregador returns the new employer's code. The Guid suffix gives each run a
            // distinct employer name in the shared database.
            int empregador = new BoEmpregador().IncluirEmpregador(new Empregador
            {
                LayoutConsignacao = LayoutConsignacao.Nenhuma, NomeEmpregador = "EMPREGADOR IOC " + Guid.NewGuid().ToString("N").Substring(0, 8),
                CNPJ = string.Empty, PercentualMargem = 35, ValorMinimoParcela = 50, DiaCorte = 15, DiaVencimento = 10,
                QuantidadeDeContratos = 5, PrazoMaximo = 96, DadosConsignacao = new List<IDadosConsignacao>()
            });
            var tabela = new TabelaFinanciamento { CodigoTabela = "IOC", TipoDeCalculo = TipoCalculoOperacao.VlrSol_E_Taxa };
            // Each call inserts a fresh product row and simulates on it. The two comparisons below
            // therefore differ only in TipoIOC, with amount 5000, rate 1.8 and the same table.
            IXTEREN.Calculos.DML.Simulacao Simular(TipoIOC tipoIOC, int prazo)
            {
                var produto = new Produto
                {
                    NomeProduto = "PRODUTO IOC", TipoProduto = TipoProduto.EmprestimoConsignado, IdadeMinima = 18, IdadeMaxima = 80,
                    ValorMinimoOperacao = 100, ValorMaximoOperacao = 50000, TipoCalculoSimulacao = TipoCalculoSimulacao.LanlaLor,
                    TipoIOC = tipoIOC, FinanciaIOC = true, CodigoModalidade = 901, TipoValorTC = TipoValor.Fixo, TipoValorSeguro = TipoValor.Fixo,
                    PrefixoOperacao = string.Empty, MascaraOperacao = string.Empty, IDTemplateCCB = string.Empty
                };
                int codigo = new BoProduto().IncluirProduto(produto);
                return LanlaLorSimulacao.SimularPropostaBPO(TipoProposta.Nova, empregador, 0, 900001, codigo.ToString(),
                    tabela, "IOC", 5000, 0, prazo, 1.8, (LiberacaoCliente)null);
            }

            // Both simulations use a term of 24, so any difference in ValorIOC, ValorPrincipal or
            // ValorParcela comes from TipoIOC alone.
            var isento = Simular(TipoIOC.Isento, 24);
            var comIOC = Simular(TipoIOC.Decreto2219, 24);

            Assert.Equal(0, isento.ValorIOC);
            Assert.True(comIOC.ValorIOC > 0);
            // Financed IOC goes into the principal, so the instalment grows with it.
            Assert.Equal(5000 + comIOC.ValorIOC, comIOC.ValorPrincipal, 2);
            Assert.True(comIOC.ValorParcela > isento.ValorParcela);
            // A term of zero must make the simulation fail. ThrowsAny accepts any exception type,
            // and the product row is still inserted before the failure.
            Assert.ThrowsAny<Exception>(() => Simular(TipoIOC.Isento, 0));
        }

        [Fact]
        public void ParametrosJson_LeALinhaGravadaENuloSemLinha()
        {
            string nome = "PRCONSIGTESTE" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            // GetDataSet runs the INSERT directly. The doubled braces escape the JSON's braces in
            // the interpolated string, and the row is left in the table after the test.
            FactoryDados.CreateDALDados("BPOACECONSIG").GetDataSet("",
                $"INSERT INTO PARAMETROSJSON (PJNOME, PJVALOR) VALUES ('{nome}', '{{\"UrlApi\":\"http://127.0.0.1:5080/x\",\"ApiKey\":\"k1\"}}')");

            var bo = new BoParametrosJson(TiposAcesso.TipoProduto.Basico);
            // The type argument decides which class the stored JSON is turned into; here it is one
            // with UrlApi and ApiKey.
            var parametro = bo.ConsultarParametroJson<BaseParametrosApi>(nome);

            Assert.Equal(("http://127.0.0.1:5080/x", "k1"), (parametro.UrlApi, parametro.ApiKey));
            // The name plus "X" matches no row, and the lookup returns null instead of throwing.
            Assert.Null(bo.ConsultarParametroJson<BaseParametrosApi>(nome + "X"));
        }

        [Fact]
        public void Funcionalidades_SeguemOClienteAtual()
        {
            // Sigla.Cliente is static and shared by every test. The finally block puts the
            // previous value back even when an assertion fails.
            Sigla.Clientes anterior = Sigla.Cliente;
            try
            {
                Sigla.Cliente = Sigla.Clientes.QiTech;
                Assert.True(Funcionalidades.PossuiValidacaoTCQiTech());
                Assert.True(Funcionalidades.PossuiElegibilidadeConfiguravel());
                // The switches answer from the client set at the moment of the call, so the same
                // method returns a different value right after the reassignment.
                Sigla.Cliente = Sigla.Clientes.MiteTia;
                Assert.False(Funcionalidades.PossuiValidacaoTCQiTech());
                Assert.True(Funcionalidades.FormalizacaoWhatsAppQiSign());
            }
            finally
            {
                Sigla.Cliente = anterior;
            }
        }
    }
}
