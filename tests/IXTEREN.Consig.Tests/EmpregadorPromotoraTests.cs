/*
 * Integration tests that drive the employer, agency, promoter, employee and private-payroll
 * eligibility business objects against their database and check what each query reads back. Each
 * test builds its own rows through the helpers below. Names and external codes get a GUID fragment
 * and CNPJs get random digits, so repeated runs do not match each other's data. Queries filtered
 * by login only see a promoter after VincularOrigem writes an origin row straight to the database.
 * Rules that depend on the configured client are run inside ComCliente, which swaps the global
 * Sigla.Cliente and restores it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXTEREN.Clientes;
using IXTEREN.Consig.BLL;
using IXTEREN.Consig.DML;
using IXTEREN.Consig.Interfaces.Services;
using IXTEREN.Padrao.DML.Tipos;
using IXTEREN.Padrao.Exceptions;
using IXTEREN.Padrao.Tipos;
using Xunit;
using static IXTEREN.Consig.DML.TiposConsig;

namespace IXTEREN.Consig.Tests
{
    /// <summary>Employers, their agencies and employees, promoters and the employer-promoter links; disbursement
    /// deadline and the private-payroll eligibility rules.</summary>
    public class EmpregadorPromotoraTests
    {
        /// <summary>
        /// Shared source of random digits for Digitos and for the nine-digit matrix codes; it is
        /// separate from the generator in Comum.
        /// </summary>
        private static readonly Random Aleatorio = new Random();

        /// <summary>
        /// Prefix, a space and the first 8 upper-case hex characters of a new GUID, e.g. "EXT
        /// 1A2B3C4D"; callers that build logins strip the space with Replace.
        /// </summary>
        private static string Unico(string prefixo) => prefixo + " " + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();

        /// <summary>
        /// Concatenates the given number of random digits, e.g. 14 for a CNPJ; unlike Comum.NovoCpf
        /// it computes no check digits.
        /// </summary>
        private static string Digitos(int quantidade) => string.Concat(Enumerable.Range(0, quantidade).Select(_ => Aleatorio.Next(10)));

        /// <summary>
        /// Inserts an employer with layout _38, 35% margin, instalments between 50 and 5000, due
        /// day 10 and a 96-month maximum term, and returns the new code; the layout assertion in
        /// the link-list test depends on the _38 default.
        /// </summary>
        private static int NovoEmpregador(string nome = null, int diaCorte = 15)
        {
            return new BoEmpregador().IncluirEmpregador(new Empregador
            {
                LayoutConsignacao = LayoutConsignacao._38,
                NomeEmpregador = nome ?? Unico("EMPREGADOR"),
                CNPJ = Digitos(14),
                PercentualMargem = 35,
                ValorMinimoParcela = 50,
                ValorMaximoParcela = 5000,
                DiaCorte = diaCorte,
                DiaVencimento = 10,
                PrazoMaximo = 96
            });
        }

        /// <summary>
        /// Inserts a promoter under matrix "0" unless told otherwise and returns its code;
        /// copiaVinculos carries the code of a base promoter whose links are to be copied.
        /// </summary>
        private static int NovaPromotora(string nome = null, string cnpj = null, string codigoExterno = null, string codigoMatriz = "0", string copiaVinculos = null)
        {
            // Positional call: the e-mail list holds an empty entry between two addresses, the two
            // flags after the external and retention codes are retention true and substitution
            // false, and "cadastro" is the inclusion user; the read-back assertions rely on all of
            // these.
            return new BoPromotora().IncluirPromotora(codigoMatriz, nome ?? Unico("Promotora"), cnpj ?? Digitos(14), "01001000", "Rua A", "10", "sala 1",
                "Centro", "Sao Paulo", "SP", "11", "33334444", "11", "999998888", new List<string> { "a@x.com", "", "b@x.com" }, 1500.5,
                codigoExterno ?? Unico("EXT"), Unico("RET"), true, false, "341", "1234", "56789", "0", "cadastro", "Gerente G",
                "http://hook/1", "key1", "http://hook/2", "key2", copiaVinculos);
        }

        /// <summary>Gives the login the promoter as an origin in product Consignado (no Bo method writes origins).</summary>
        private static void VincularOrigem(string login, int promotora)
        {
            // Product 1, origin type 'P' and the promoter code make the login an operator of that
            // promoter, which the login-filtered queries and CSV exports need; the values are
            // interpolated into the SQL text as given.
            IXTEREN.Dados.FactoryDados.CreateDALDados("BPOACECONSIG").GetDataSet("",
                $"INSERT INTO ORIGEM_USUARIO (OUPRODUTO, OULOGIN, OUTPORIG, OUCODORIG) VALUES (1, '{login}', 'P', '{promotora}')");
        }

        /// <summary>
        /// Runs the action with the global client set to the given one and restores the previous
        /// client in finally, so a failed assertion cannot leave a later test running under another
        /// client.
        /// </summary>
        private static T ComCliente<T>(Sigla.Clientes cliente, Func<T> acao)
        {
            Sigla.Clientes anterior = Sigla.Cliente;
            Sigla.Cliente = cliente;
            try { return acao(); }
            finally { Sigla.Cliente = anterior; }
        }

        /// <summary>
        /// Round trip of one employer through insert, every lookup, both update overloads, status
        /// change and the CSV export.
        /// </summary>
        [Fact]
        public void Empregador_IncluiConsultaAlteraEInativa()
        {
            var bo = new BoEmpregador();
            string nome = Unico("EMPREGADOR E1"), externo = Unico("EXT"), retencao = Unico("RET");
            // PrazoMaximo is sent as null here; the read at the assertion below expects it back as
            // 0.
            int codigo = bo.IncluirEmpregador(new Empregador
            {
                LayoutConsignacao = LayoutConsignacao.CSV, NomeEmpregador = nome, CNPJ = "44555666000102", PercentualMargem = 30,
                ValorMinimoParcela = 20, ValorMaximoParcela = 900, DiaCorte = 20, DiaVencimento = 5, FaixaDeCarencia = 1,
                PossuiConsultaMargem = true, TamanhoMatricula = 8, CodigoExterno = externo, CodigoBancoRetencao = retencao,
                QuantidadeDeContratos = 3, PermiteCalculoManual = true, CodigoAutorizador = "AUT1",
                TipoConsignataria = TipoConsignataria.Privada, PrazoMaximo = null,
                DadosConsignacao = new[] { new DadosConsignacao { TipoProduto = TipoProduto.EmprestimoConsignado, CodMargem = 7, CodVerba = "V1" } }
            });

            Empregador lido = bo.ConsultarEmpregador(codigo);
            // The code is read back as a six-digit zero-padded string, e.g. 42 becomes "000042".
            Assert.Equal(codigo.ToString().PadLeft(6, '0'), lido.Codigo);
            Assert.Equal(nome, lido.NomeEmpregador);
            Assert.Equal(LayoutConsignacao.CSV, lido.LayoutConsignacao);
            Assert.Equal(30, lido.PercentualMargem);
            Assert.Equal(900, lido.ValorMaximoParcela);
            // PossuiReservaMargem was never set, so it must come back false while the other flags
            // and Ativo come back true.
            Assert.True(lido.Ativo && lido.PossuiConsultaMargem && lido.PermiteCalculoManual && !lido.PossuiReservaMargem);
            Assert.Equal(TipoConsignataria.Privada, lido.TipoConsignataria);
            Assert.Equal(0, lido.PrazoMaximo.Value);
            var dados = Assert.Single(lido.DadosConsignacao.Cast<DadosConsignacao>());
            Assert.Equal((TipoProduto.EmprestimoConsignado, 7, "V1"), (dados.TipoProduto, dados.CodMargem, dados.CodVerba));

            Assert.Equal(nome, bo.ConsultarDescricaoEmpregador(codigo));
            Assert.Equal(lido.Codigo, Assert.Single(bo.ConsultarEmpregador_CodigoExterno(externo)).Codigo);
            Assert.Equal(lido.Codigo, bo.ConsultarEmpregador_CodigoExternoRetencao(retencao).Codigo);
            // The unique name matches exactly one employer, so the count is 1 and page 0 of size
            // 10 holds it.
            Assert.Equal(1, bo.ConsultarEmpregador_QtdListaPaginada(nome));
            Assert.Equal(lido.Codigo, Assert.Single(bo.ConsultarEmpregador_ListaPaginada(nome, 0, 10)).Codigo);
            // An empty page comes back as null, not as an empty list.
            Assert.Null(bo.ConsultarEmpregador_ListaPaginada(nome, 1, 10));

            // The field overload sends no consignment data, so the employer is left with none.
            bo.AlterarEmpregador(lido.Codigo, LayoutConsignacao._68, nome + " ALT", "11222333000181", 25, 30, 800, 12, 6, 0, false, true,
                8, externo, "CONV", retencao, 4, 2, 10.5, true, 84);
            // Reads again so the assertions see stored values rather than the object that was
            // sent.
            lido = bo.ConsultarEmpregador(codigo);
            Assert.Equal((nome + " ALT", LayoutConsignacao._68, "11222333000181", 84, "CONV"),
                (lido.NomeEmpregador, lido.LayoutConsignacao, lido.CNPJ, lido.PrazoMaximo.Value, lido.CodigoConvenioRefin));
            // The flags are the reverse of the insert: reservation and matricula completion on,
            // margin lookup off.
            Assert.True(lido.PossuiReservaMargem && lido.CompletarMatricula && !lido.PossuiConsultaMargem);
            Assert.Empty(lido.DadosConsignacao);

            // Replaces the consignment data with two products; the next read expects the margin
            // codes 1 and 2 in that order.
            bo.AlterarDadosConsignacao(codigo, new[]
            {
                new DadosConsignacao { TipoProduto = TipoProduto.EmprestimoConsignado, CodMargem = 1, UsuarioConvenio = "u" },
                new DadosConsignacao { TipoProduto = TipoProduto.CartaoConsignado, CodMargem = 2, SenhaConvenio = "s" }
            });
            Assert.Equal(new[] { 1, 2 }, bo.ConsultarEmpregador(codigo).DadosConsignacao.Select(d => d.CodMargem));

            // Inactivation must move the employer from the active list to the inactive one.
            bo.AlterarStatus(codigo, TipoSituacao.Inativo);
            Assert.False(bo.ConsultarEmpregador(codigo).Ativo);
            Assert.Contains(bo.ConsultarEmpregadorLista(TipoSituacao.Inativo), e => e.Codigo == lido.Codigo);
            Assert.DoesNotContain(bo.ConsultarEmpregadorLista(TipoSituacao.Ativo), e => e.Codigo == lido.Codigo);

            // The CSV lists the employers of the login's promoters.
            int promotora = NovaPromotora();
            // The link has consultation and reservation both off; only its existence matters to
            // the CSV.
            bo.IncluirPromotoraEmpregador(promotora, codigo, false, false);
            // A login is the GUID-tagged word with its space removed, so no existing origin row
            // can match it.
            string login = Unico("login").Replace(" ", "");
            VincularOrigem(login, promotora);
            var csv = bo.GetDataSetToCSV(login).Tables[0];
            // The export has one row per employer of the login's promoters, and EMCODEMPR holds
            // the code as a number.
            Assert.Equal(codigo, Convert.ToInt32(Assert.Single(csv.Rows.Cast<System.Data.DataRow>())["EMCODEMPR"]));
        }

        /// <summary>
        /// int.MaxValue and fresh GUID-tagged codes are taken to match nothing; object lookups then
        /// give null, the description gives an empty string and the CSV gives a table with no rows.
        /// </summary>
        [Fact]
        public void Empregador_Inexistente_DaNuloEDescricaoVazia()
        {
            var bo = new BoEmpregador();
            Assert.Null(bo.ConsultarEmpregador(int.MaxValue));
            Assert.Null(bo.ConsultarEmpregador_CodigoExterno(Unico("NADA")));
            Assert.Null(bo.ConsultarEmpregador_CodigoExternoRetencao(Unico("NADA")));
            Assert.Equal(string.Empty, bo.ConsultarDescricaoEmpregador(int.MaxValue));
            Assert.Equal(0, bo.GetDataSetToCSV(Unico("ninguem")).Tables[0].Rows.Count);
        }

        /// <summary>
        /// Three links over two employers and two promoters check lookups from each side, list
        /// filtering, login filtering and both bulk deletes.
        /// </summary>
        [Fact]
        public void EmpregadorPromotora_VinculaConsultaEExclui()
        {
            var bo = new BoEmpregador();
            int e1 = NovoEmpregador(), e2 = NovoEmpregador(), p1 = NovaPromotora(), p2 = NovaPromotora();
            // Argument order is promoter, employer, margin consultation, margin reservation; the
            // lookup below expects true and false for this pair.
            bo.IncluirPromotoraEmpregador(p1, e1, true, false);
            bo.IncluirPromotoraEmpregador(p2, e1, false, true);
            bo.IncluirPromotoraEmpregador(p1, e2, false, false);

            var par = Assert.Single(bo.ConsultarPromotoraEmpregador(e1, p1));
            Assert.True(par.PossuiConsultaMargem && !par.PossuiReservaMargem);
            // Zero on one side lists every link of the other side; both assertions compare ordered
            // sequences in the order the links were created.
            Assert.Equal(new[] { p1, p2 }, bo.ConsultarPromotoraEmpregador(e1, 0).Select(l => l.CodigoPromotora));
            Assert.Equal(new[] { e1, e2 }, bo.ConsultarPromotoraEmpregador(0, p1).Select(l => l.CodigoEmpregador));

            // The list shows the other side in the grid and filters it by status.
            new BoPromotora().AlterarStatus(p2, TipoSituacao.Inativo);
            // Queried by employer, CodigoGrid holds the promoter code and Ativo is the promoter's
            // status, so p2, inactivated just above, shows as false; sorting makes the comparison
            // independent of the list order.
            var todos = bo.ConsultarPromotoraEmpregador_Lista(TipoConsultaEmpregadorPromotora.Empregador, e1, TipoSituacao.Todos);
            Assert.Equal(new[] { (p1, true), (p2, false) }, todos.Select(l => (int.Parse(l.CodigoGrid), l.Ativo)).OrderBy(x => x.Item1));
            // The active filter drops p2 and leaves only p1.
            Assert.Equal(p1.ToString(), Assert.Single(bo.ConsultarPromotoraEmpregador_Lista(TipoConsultaEmpregadorPromotora.Empregador, e1, TipoSituacao.Ativo)).CodigoGrid);
            // Queried by promoter the grid flips to employer codes, and each row carries the
            // employer's layout, which NovoEmpregador fixed at _38.
            var porPromotora = bo.ConsultarPromotoraEmpregador_Lista(TipoConsultaEmpregadorPromotora.Promotora, p1, TipoSituacao.Ativo);
            Assert.Equal(new[] { e1, e2 }, porPromotora.Select(l => int.Parse(l.CodigoGrid)).OrderBy(c => c));
            Assert.All(porPromotora, l => Assert.Equal(LayoutConsignacao._38, l.LayoutConsignacao));

            // By login: only the links of the login's promoters.
            string login = Unico("login").Replace(" ", "");
            VincularOrigem(login, p1);
            // Only p1 is an origin of this login, so the p2 link of e1 is filtered out.
            var doUsuario = bo.ConsultarPromotoraEmpregador(login, TipoConsultaEmpregadorPromotora.Empregador, e1);
            Assert.Equal(p1.ToString(), Assert.Single(doUsuario).CodigoGrid);
            // A login with no origins gets null, not an empty list.
            Assert.Null(bo.ConsultarPromotoraEmpregador(Unico("outro"), TipoConsultaEmpregadorPromotora.Empregador, e1));

            // Deleting by employer removes only e1's links; the p1 link to e2 must survive.
            bo.ExcluirPromotorasDoEmpregador(e1);
            Assert.Null(bo.ConsultarPromotoraEmpregador(e1, 0));
            Assert.NotNull(bo.ConsultarPromotoraEmpregador(e2, p1));
            // Deleting by promoter then removes what is left for p1.
            bo.ExcluirEmpregadoresDaPromotora(p1);
            Assert.Null(bo.ConsultarPromotoraEmpregador(0, p1));
        }

        /// <summary>
        /// Bulk replacement of one side's links, including a failing call that must leave the
        /// earlier state untouched.
        /// </summary>
        [Fact]
        public void AtualizarListaEmpregadorPromotora_SubstituiTudo_EUmaFalhaDesfazAExclusao()
        {
            var bo = new BoEmpregador();
            int e = NovoEmpregador(), p1 = NovaPromotora(), p2 = NovaPromotora(), p3 = NovaPromotora();
            bo.IncluirPromotoraEmpregador(p1, e, false, false);

            // Replacing by employer deletes the existing p1 link before inserting p2 and p3.
            bo.AtualizarListaEmpregadorPromotora(TipoConsultaEmpregadorPromotora.Empregador, e, new EmpregadorPromotoras
            {
                new EmpregadorPromotora { CodigoEmpregador = e, CodigoPromotora = p2, PossuiConsultaMargem = true },
                new EmpregadorPromotora { CodigoEmpregador = e, CodigoPromotora = p3, PossuiReservaMargem = true }
            });
            Assert.Equal(new[] { p2, p3 }, bo.ConsultarPromotoraEmpregador(e, 0).Select(l => l.CodigoPromotora));

            // The same pair twice breaks the second insert: the deletion and the first insert are rolled back.
            var duplicada = new EmpregadorPromotora { CodigoEmpregador = e, CodigoPromotora = p1 };
            // The error is a plain Exception whose message starts with a fixed prefix; the list
            // read afterwards still holds p2 and p3, so the delete and the first insert did not
            // persist.
            var erro = Assert.Throws<Exception>(() => bo.AtualizarListaEmpregadorPromotora(TipoConsultaEmpregadorPromotora.Empregador, e,
                new EmpregadorPromotoras { duplicada, duplicada }));
            Assert.StartsWith("Erro na atualização da lista: ", erro.Message);
            Assert.Equal(new[] { p2, p3 }, bo.ConsultarPromotoraEmpregador(e, 0).Select(l => l.CodigoPromotora));

            // By promoter, a null list only clears the promoter's links.
            bo.AtualizarListaEmpregadorPromotora(TipoConsultaEmpregadorPromotora.Promotora, p2, null);
            // Only p2's links were removed, so e keeps its link to p3.
            Assert.Equal(new[] { p3 }, bo.ConsultarPromotoraEmpregador(e, 0).Select(l => l.CodigoPromotora));
        }

        /// <summary>
        /// Disbursement deadline in days and as a date, with and without the cut-off-date behaviour
        /// selected by the client.
        /// </summary>
        [Fact]
        public void LimiteDesembolso_DataDeCorteSoNosClientesDaFuncionalidade()
        {
            var bo = new BoEmpregador();
            // Date only, so it compares equal to the dates the business object returns.
            DateTime hoje = DateTime.Now.Date;
            // Builds an unsaved employer whose cut-off day is the day of month reached after the
            // given number of days, e.g. on the 10th Corte(3) gives day 13; near a month end the
            // day wraps, e.g. on the 30th Corte(3) gives day 2 or 3, depending on the month's
            // length.
            Empregador Corte(int diasAteCorte) => new Empregador { Codigo = "1", LayoutConsignacao = LayoutConsignacao._38, DiaCorte = hoje.AddDays(diasAteCorte).Day };

            // Switch off: the full allowance (4 for LorriNex, 7 otherwise) and today's date, whatever the cut-off.
            Assert.Equal((7, hoje), ComCliente(Sigla.Clientes.Default, () => (bo.CalcularDiasLimiteDesembolso(Corte(3)), bo.CalcularDataLimiteDesembolso(Corte(3)))));
            // LorriNex has a smaller fixed allowance of 4 days.
            Assert.Equal(4, ComCliente(Sigla.Clientes.LorriNex, () => bo.CalcularDiasLimiteDesembolso(Corte(3))));

            // Switch on: the allowance ends the day before the next cut-off, at least 1 day unless the cut-off is today.
            ComCliente(Sigla.Clientes.MiteTia, () =>
            {
                // A cut-off 20 days away is beyond the 7-day allowance, which stays at 7.
                Assert.Equal(7, bo.CalcularDiasLimiteDesembolso(Corte(20)));
                // The allowance ends the day before the cut-off: a cut-off in 3 days leaves 3 − 1
                // = 2 days.
                Assert.Equal(2, bo.CalcularDiasLimiteDesembolso(Corte(3)));
                // The date form of the same case is today plus those 2 days.
                Assert.Equal(hoje.AddDays(2), bo.CalcularDataLimiteDesembolso(Corte(3)));
                // A cut-off tomorrow gives 1 − 1 = 0, which is raised to the 1-day minimum.
                Assert.Equal(1, bo.CalcularDiasLimiteDesembolso(Corte(1)));
                // A cut-off today is the one case that yields 0 days.
                Assert.Equal(0, bo.CalcularDiasLimiteDesembolso(Corte(0)));
                // Without an employer there is no cut-off, so the full 7 days apply.
                Assert.Equal(7, bo.CalcularDiasLimiteDesembolso(null));
                // ComCliente takes a Func, so the block returns a dummy value.
                return 0;
            });
        }

        /// <summary>
        /// Agencies of one employer: insert through both overloads, lookups, updates, CNPJ
        /// formatting and status filtering.
        /// </summary>
        [Fact]
        public void Orgao_IncluiConsultaAlteraEInativa()
        {
            var bo = new BoOrgao();
            int empregador = NovoEmpregador();
            string nome = Unico("ORGAO"), externo = Unico("EXT"), averbacao = Unico("AVB"), retencao = Unico("RET");
            int codigo = bo.IncluirOrgao(empregador, nome, externo, averbacao, retencao, "11222333000181");
            // Second agency with the same external code, so the external-code lookup below must
            // return both.
            int outro = bo.IncluirOrgao(new EmpregadorOrgao { CodigoEmpregador = empregador, NomeOrgao = Unico("ORGAO"), CodigoExterno = externo });

            EmpregadorOrgao lido = bo.ConsultarOrgao(codigo);
            // As with employers, the code comes back zero-padded to six digits; the CNPJ given at
            // insert is read back as given.
            Assert.Equal((codigo.ToString().PadLeft(6, '0'), empregador, nome, true, averbacao, retencao, "11222333000181"),
                (lido.Codigo, lido.CodigoEmpregador, lido.NomeOrgao, lido.Ativo, lido.CodigoAverbacao, lido.CodigoExternoRetencao, lido.CNPJ));
            Assert.Equal(nome, bo.ConsultarDescricaoOrgao(codigo));
            Assert.Equal(2, bo.ConsultarOrgao_CodigoExterno(empregador, externo).Count);
            // The external-code lookup is scoped by employer: another employer finds nothing and
            // gets null.
            Assert.Null(bo.ConsultarOrgao_CodigoExterno(NovoEmpregador(), externo));
            Assert.Equal(lido.Codigo, Assert.Single(bo.ConsultarOrgaoCodAverb(empregador, averbacao)).Codigo);
            Assert.Equal(lido.Codigo, bo.ConsultarOrgao_CodigoExternoRetencao(retencao).Codigo);

            bo.AlterarOrgao(codigo, nome + " ALT", externo, "AVB2", retencao, "1");
            lido = bo.ConsultarOrgao(codigo);
            // AlterarOrgao stores the CNPJ text as given, "1" included, and leaves the employer
            // unchanged.
            Assert.Equal((nome + " ALT", "AVB2", "1", empregador), (lido.NomeOrgao, lido.CodigoAverbacao, lido.CNPJ, lido.CodigoEmpregador));
            bo.AlterarCNPJ(codigo, "11222333000181");
            // AlterarCNPJ, unlike the insert and AlterarOrgao, stores the CNPJ in punctuated form.
            Assert.Equal("11.222.333/0001-81", bo.ConsultarOrgao(codigo).CNPJ);

            bo.AlterarStatus(outro, TipoSituacao.Inativo);
            Assert.Equal(lido.Codigo, Assert.Single(bo.ConsultarOrgao_ListaEmpregador(empregador, TipoSituacao.Ativo)).Codigo);
            Assert.Equal(2, bo.ConsultarOrgao_ListaEmpregador(empregador, TipoSituacao.Todos).Count);
            Assert.Null(bo.ConsultarOrgao(int.MaxValue));
        }

        /// <summary>
        /// One promoter read through every lookup: code, external codes, CNPJ, matrix, login,
        /// paginated list, CSV and store.
        /// </summary>
        [Fact]
        public void Promotora_ConsultasPorCodigoCnpjUsuarioEListas()
        {
            var bo = new BoPromotora();
            string nome = Unico("Promotora J14"), cnpj = Digitos(14), externo = Unico("EXT");
            // A random nine-digit matrix code makes the matrix combo-box lookup match only this
            // promoter.
            string matriz = Aleatorio.Next(100000000, 999999999).ToString();
            int codigo = NovaPromotora(nome, cnpj, externo, matriz);

            Promotora lida = bo.ConsultarPromotora_Codigo(codigo);
            // Name, street and city come back upper-cased, e.g. "Rua A" as "RUA A", while the CNPJ
            // is read back as given.
            Assert.Equal((codigo.ToString().PadLeft(6, '0'), matriz, nome.ToUpper(), cnpj, "RUA A", "SAO PAULO", true),
                (lida.Codigo, lida.MatrizPromotora.Codigo, lida.NomePromotora, lida.CNPJ, lida.EnderecoComercial.Logradouro, lida.EnderecoComercial.Cidade, lida.Ativo));
            // The empty e-mail entry sent between the two addresses is read back last.
            Assert.Equal(new[] { "a@x.com", "b@x.com", "" }, lida.Email);
            Assert.True(lida.PromotoraRetencao && !lida.PromotoraSubstabelecido);
            // On insert the alteration user is the inclusion user, "cadastro".
            Assert.Equal(("341", "http://hook/2", "cadastro", "cadastro"), (lida.NumeroBanco, lida.UrlWebHook2, lida.DadosCadastro.UsuarioInclusao, lida.DadosCadastro.UsuarioAlteracao));

            Assert.Equal(nome.ToUpper(), bo.ConsultarDescricaoPromotora(codigo));
            Assert.Equal(lida.Codigo, bo.ConsultarPromotora_CodigoExterno(externo).Codigo);
            Assert.Equal(lida.Codigo, bo.ConsultarPromotora_CodigoExternoRetencao(lida.CodigoBancoRetencao).Codigo);
            Assert.Equal(lida.Codigo, Assert.Single(bo.ConsultarPromotora_CNPJ(cnpj)).Codigo);
            Assert.Equal(lida.Codigo, Assert.Single(bo.ConsultarPromotora_ComboBox(int.Parse(matriz), TipoSituacao.Ativo)).Codigo);
            Assert.Contains(bo.ConsultarListaPromotoras(), p => p.CodigoPromotora == codigo);

            // By login: only the promoters the login works for.
            string login = Unico("login").Replace(" ", "");
            VincularOrigem(login, codigo);
            Assert.Equal(lida.Codigo, Assert.Single(bo.ConsultarPromotora_Usuario(0, login, TipoSituacao.Todos)).Codigo);
            Assert.Null(bo.ConsultarPromotora_Usuario(0, Unico("outro"), TipoSituacao.Todos));
            // The count uses a fragment of the name ("J14") together with the matrix code and
            // finds this promoter alone.
            Assert.Equal(1, bo.ConsultarPromotora_QtdListaPaginada(login, 0, "J14", matriz, "S"));
            Assert.Equal(lida.Codigo, Assert.Single(bo.ConsultarPromotora_ListaPaginada(login, codigo, "", "", "", 0, 10)).Codigo);
            // A name filter that matches nothing makes the page null.
            Assert.Null(bo.ConsultarPromotora_ListaPaginada(login, 0, "outro nome", "", "", 0, 10));
            Assert.Single(bo.GetDataSetToCSV(login).Tables[0].Rows);

            // A store belongs to the promoter of its operator's manager.
            int gerente = new BoGerente().IncluirGerente(codigo.ToString(), "Gerente", Comum.NovoCpf(), false, "", "01001000", "Rua", "1", "", "B",
                "C", "SP", "11", "1", "11", "1", "g@x.com", "teste");
            int operador = new BoOperador().IncluirOperador(gerente.ToString(), "Operador", Comum.NovoCpf(), "", DateTime.Today.AddYears(1), "01001000",
                "Rua", "1", "", "B", "C", "SP", "11", "1", "11", "1", new List<string>(), false, "", "teste");
            int loja = new BoLoja().IncluirLoja(operador.ToString(), "Loja", IXTEREN.Padrao.DML.Tipos.TipoPessoa.Juridica, Digitos(14), "", "", "",
                "01001000", "Rua", "1", "", "B", "C", "SP", "11", "1", "11", "1", "l@x.com", "Benef", "", "", "", "", "", "", false, false,
                TipoRetencaoLoja.NaoDefinido, 0, 0, "teste");
            // Looking up by store walks that chain back to the promoter.
            Assert.Equal(lida.Codigo, bo.ConsultarPromotora_Loja(loja).Codigo);

            Assert.Null(bo.ConsultarPromotora_Codigo(int.MaxValue));
            Assert.Null(bo.ConsultarPromotora_CNPJ(Digitos(14)));
        }

        [Fact]
        public void Promotora_AlteraEInativa()
        {
            var bo = new BoPromotora();
            int codigo = NovaPromotora();
            // New random matrix, so the combo-box lookups below see only this promoter under it.
            int matriz = Aleatorio.Next(100000000, 999999999);

            // Positional update: retention off, code 99 for retention PV, substitution on,
            // alteration user "alteracao" and no base for link copying.
            bo.AlterarPromotora(codigo.ToString(), matriz.ToString(), "nova razao", "02002000", "av b", "20", "", "bairro", "rio", "RJ", "21",
                "22223333", "21", "988887777", new List<string> { "c@x.com" }, 10, "EXT2", "RET2", false, 99, true, "001", "1", "2", "3",
                "alteracao", "G2", "", "", "", "", null);
            // The inclusion user stays "cadastro" while the alteration user becomes "alteracao".
            Promotora lida = bo.ConsultarPromotora_Codigo(codigo);
            Assert.Equal((matriz.ToString(), "NOVA RAZAO", "AV B", "RJ", "EXT2", 99, "alteracao", "cadastro"),
                (lida.MatrizPromotora.Codigo, lida.NomePromotora, lida.EnderecoComercial.Logradouro, lida.EnderecoComercial.UF,
                 lida.CodigoExterno, lida.CodigoPVRetencao, lida.DadosCadastro.UsuarioAlteracao, lida.DadosCadastro.UsuarioInclusao));
            Assert.True(!lida.PromotoraRetencao && lida.PromotoraSubstabelecido);

            bo.AlterarStatus(codigo, TipoSituacao.Inativo);
            Assert.False(bo.ConsultarPromotora_Codigo(codigo).Ativo);
            // Once inactive, the active combo box for the matrix is null and the inactive one
            // holds the promoter.
            Assert.Null(bo.ConsultarPromotora_ComboBox(matriz, TipoSituacao.Ativo));
            Assert.Equal(lida.Codigo, Assert.Single(bo.ConsultarPromotora_ComboBox(matriz, TipoSituacao.Inativo)).Codigo);
        }

        /// <summary>
        /// Creating a promoter with a base promoter copies the base's employer links and table
        /// links only for a client that has the feature.
        /// </summary>
        [Fact]
        public void Promotora_CopiaVinculosDaBase_SoComAFuncionalidade()
        {
            var boEmpregador = new BoEmpregador();
            var boTabFin = new BoTabFin();
            int empregador = NovoEmpregador(), basePromotora = NovaPromotora();
            // Base link with margin consultation on and reservation off, so the copy's flags can
            // be checked.
            boEmpregador.IncluirPromotoraEmpregador(basePromotora, empregador, true, false);
            // Creates a financing table for the employer with no rates, products or other lists,
            // under user "teste".
            int NovaTabela() => boTabFin.IncluirTabelaFinanciamento(0, Unico("TAB"), "Tabela", "", empregador, TipoCalculoOperacao.NaoDefinido, "", true,
                0, 0, new List<TabFinTaxas>(), new List<TabFinProduto>(), "teste", 0, "F", 0, "", new List<int>());
            int pendente = NovaTabela(), inativa = NovaTabela();
            // One table stays in its initial state and the other is inactivated; both are then
            // linked to the base.
            boTabFin.AlterarStatusTabelaFinanciamento(inativa, TipoSituacao.Inativo, "teste", null);
            boTabFin.IncluirTabelaFinanciamentoPromotora(pendente, basePromotora);
            boTabFin.IncluirTabelaFinanciamentoPromotora(inativa, basePromotora);

            // Default has PossuiCopiaVinculoPromotor: the employer links and the pending/active table links are copied.
            int copia = ComCliente(Sigla.Clientes.Default, () => NovaPromotora(copiaVinculos: basePromotora.ToString()));
            // The copy gets exactly the base's single employer link.
            var vinculo = Assert.Single(boEmpregador.ConsultarPromotoraEmpregador(0, copia));
            // Both flags are copied with the link.
            Assert.Equal((empregador, true, false), (vinculo.CodigoEmpregador, vinculo.PossuiConsultaMargem, vinculo.PossuiReservaMargem));
            // Only the table not inactivated is copied; the inactive one is left out.
            Assert.Equal(new[] { pendente }, boTabFin.ConsultarTabelaFinanciamentoPromotoras("P", copia).Select(t => t.IDTabela));
            // The copy records which promoter its links came from.
            Assert.Equal(basePromotora, new BoPromotora().ConsultarPromotora_Codigo(copia).CodigoPromotoraBaseVinculos.Value);

            // Updating the copy with itself as the base keeps its links.
            ComCliente(Sigla.Clientes.Default, () =>
            {
                // The update names the copy itself as its base.
                new BoPromotora().AlterarPromotora(copia.ToString(), "0", "copia", "01001000", "Rua A", "10", "", "Centro", "Sao Paulo", "SP", "11", "33334444",
                    "11", "999998888", new List<string>(), 0, Unico("EXT"), Unico("RET"), true, 0, false, "341", "1234", "56789", "0", "alteracao", "Gerente G",
                    "", "", "", "", copia.ToString());
                // Dummy value for ComCliente's Func.
                return 0;
            });
            // The copy still has exactly one employer link and one table link, so naming itself as
            // the base neither empties nor duplicates them.
            Assert.Single(boEmpregador.ConsultarPromotoraEmpregador(0, copia));
            Assert.Equal(new[] { pendente }, boTabFin.ConsultarTabelaFinanciamentoPromotoras("P", copia).Select(t => t.IDTabela));

            // MiteTia has no copy: nothing is linked and no base is recorded.
            int semCopia = ComCliente(Sigla.Clientes.MiteTia, () => NovaPromotora(copiaVinculos: basePromotora.ToString()));
            // Under MiteTia nothing is copied: the employer lookup gives null, the table list is
            // empty, and the recorded base is 0.
            Assert.Null(boEmpregador.ConsultarPromotoraEmpregador(0, semCopia));
            Assert.Empty(boTabFin.ConsultarTabelaFinanciamentoPromotoras("P", semCopia));
            Assert.Equal(0, new BoPromotora().ConsultarPromotora_Codigo(semCopia).CodigoPromotoraBaseVinculos.Value);
        }

        /// <summary>
        /// Loading employee files for an employer, checking that a complementary file adds
        /// employees and any other file replaces them.
        /// </summary>
        [Fact]
        public void Funcionarios_CarregaArquivoComplementaSubstituiEConsulta()
        {
            var bo = new BoEmpregadorFuncionario();
            int empregador = NovoEmpregador();
            // Each call makes a fresh valid CPF, so the two employees never share one; all are in
            // agency 3.
            EmpregadorFuncionario Funcionario(string matricula) => new EmpregadorFuncionario
            {
                CodigoOrgao = 3, CPF = Comum.NovoCpf(), Matricula = matricula, Nome = "FUNCIONARIO " + matricula, DataNascimento = new DateTime(1985, 4, 2),
                CEP = "01001000", Logradouro = "RUA X", LogradouroNR = "1", UF = "SP", Banco = "341", Conta = "123", ContaDV = "4",
                Renda = 4500.75, MargemDisponivel = 1350.2
            };
            var f1 = Funcionario("M1");
            var f2 = Funcionario("M2");

            // The first argument differs on each load (1, 2, 3), and the third is the
            // complementary flag.
            bo.IncluirFuncionarios(1, empregador, false, new EmpregadorFuncionarios { f1 });
            // The lookup needs employer, agency, CPF and matricula; renda and available margin
            // must keep their decimals.
            var lido = bo.ConsultarFuncionario(empregador, 3, f1.CPF, "M1");
            Assert.Equal((empregador, 3, f1.CPF, "FUNCIONARIO M1", new DateTime(1985, 4, 2), "RUA X", "341", 4500.75, 1350.2),
                (lido.CodigoEmpregador, lido.CodigoOrgao, lido.CPF, lido.Nome, lido.DataNascimento, lido.Logradouro, lido.Banco, lido.Renda, lido.MargemDisponivel));
            // The same CPF and matricula under agency 4 is not found.
            Assert.Null(bo.ConsultarFuncionario(empregador, 4, f1.CPF, "M1"));

            // A complementary file adds; any other file replaces the employer's employees.
            bo.IncluirFuncionarios(2, empregador, true, new EmpregadorFuncionarios { f2 });
            Assert.NotNull(bo.ConsultarFuncionario(empregador, 3, f1.CPF, "M1"));
            Assert.NotNull(bo.ConsultarFuncionario(empregador, 3, f2.CPF, "M2"));
            // A non-complementary load removes f1 and leaves only f2.
            bo.IncluirFuncionarios(3, empregador, false, new EmpregadorFuncionarios { f2 });
            Assert.Null(bo.ConsultarFuncionario(empregador, 3, f1.CPF, "M1"));
            Assert.NotNull(bo.ConsultarFuncionario(empregador, 3, f2.CPF, "M2"));
        }

        /// <summary>
        /// Private-payroll rules that limit terms and margin by time since admission.
        /// </summary>
        [Fact]
        public void ElegibilidadePrivado_PrazosELimitesPorTempoDeCasa()
        {
            var bo = new BoElegibilidadePrivado();
            DateTime hoje = DateTime.Now.Date;
            // Builds a fresh list with terms of 12, 24, 36 and 48 months for each call.
            TabelasFinanciamento Tabelas() => new TabelasFinanciamento
            {
                new TabelaFinanciamento { Prazo = 12 }, new TabelaFinanciamento { Prazo = 24 },
                new TabelaFinanciamento { Prazo = 36 }, new TabelaFinanciamento { Prazo = 48 }
            };

            // Fourteen months since admission allows terms up to 24.
            Assert.Equal(new[] { 12, 24 }, bo.FiltrarPrazosPorAdmissao(Tabelas(), hoje.AddMonths(-14)).Select(t => t.Prazo));
            // Five months allows no term at all.
            Assert.Empty(bo.FiltrarPrazosPorAdmissao(Tabelas(), hoje.AddMonths(-5)));
            // An unknown admission date filters nothing, so all 4 terms stay.
            Assert.Equal(4, bo.FiltrarPrazosPorAdmissao(Tabelas(), null).Count);
            // A null list gives an empty result, not null.
            Assert.Empty(bo.FiltrarPrazosPorAdmissao(null, hoje.AddMonths(-14)));

            // The keys are the terms allowed: 6 months allows 12 only, and 18 months allows 12, 24
            // and 36.
            Assert.Equal(new[] { 12 }, bo.ObterLimitesMargemPorPrazo(hoje.AddMonths(-6)).Keys);
            Assert.Equal(new[] { 12, 24, 36 }, bo.ObterLimitesMargemPorPrazo(hoje.AddMonths(-18)).Keys);
            Assert.True(bo.PrazoElegivelPorAdmissao(hoje.AddMonths(-14), 24));
            Assert.False(bo.PrazoElegivelPorAdmissao(hoje.AddMonths(-14), 36));

            // The margin is kept for an allowed term and drops to 0 for one that is not allowed.
            Assert.Equal(500, bo.AplicarLimiteMargemPorAdmissao(500, hoje.AddMonths(-14), 12));
            Assert.Equal(0, bo.AplicarLimiteMargemPorAdmissao(500, hoje.AddMonths(-14), 36));
            // An unknown admission gives 0 for a non-negative margin, but -1 is returned
            // unchanged.
            Assert.Equal(0, bo.AplicarLimiteMargemPorAdmissao(500, null, 12));
            Assert.Equal(-1, bo.AplicarLimiteMargemPorAdmissao(-1, null, 12));

            // 30% of 1234.56 is 370.368, rounded to two places as 370.37.
            Assert.Equal(370.37, bo.CalcularValorMargemDisponivel(1234.56, 30));
            // A negative base is returned as is.
            Assert.Equal(-5, bo.CalcularValorMargemDisponivel(-5, 30));
        }

        /// <summary>
        /// Checks on the data returned for a worker: age range, company economic activity, minimum
        /// company activity time and eligible term.
        /// </summary>
        [Fact]
        public void ElegibilidadePrivado_CriticaRetornoDataprev()
        {
            var bo = new BoElegibilidadePrivado();
            DateTime hoje = DateTime.Now.Date;

            // Age 17, an unregistered CNAE and two dates 5 months back fail all four checks, in
            // this order.
            Assert.Equal(new[]
            {
                BoElegibilidadePrivado.MensagemCriticaRangeIdade,
                BoElegibilidadePrivado.MensagemCriticaAtividadeEconomicaEmpresa,
                BoElegibilidadePrivado.MensagemCriticaTempoMinimoAtividadeEmpresa,
                BoElegibilidadePrivado.MensagemSemPrazoElegivel
            }, bo.CriticarRetornoDataprev(hoje.AddYears(-17), 1234, hoje.AddMonths(-5), hoje.AddMonths(-5)));
            // Age 66 is outside the range; the null arguments raise no message.
            Assert.Equal(new[] { BoElegibilidadePrivado.MensagemCriticaRangeIdade },
                bo.CriticarRetornoDataprev(hoje.AddYears(-66), null, null, null));
            // A CNAE passes once the professions base holds it as an external id.
            ((IProfissaoService)new BoProfissao()).IncluirProfissao(NaturezaOcupacao.Assalariado, "CNAE 4711", "", "4711");
            // Age 65 is inside the range, CNAE 4711 is now registered and 6 months is enough, so
            // there is no message.
            Assert.Empty(bo.CriticarRetornoDataprev(hoje.AddYears(-65), 4711, hoje.AddMonths(-6), hoje.AddMonths(-6)));
            // With every argument null, no check produces a message.
            Assert.Empty(bo.CriticarRetornoDataprev(null, null, null, null));
        }
    }
}
