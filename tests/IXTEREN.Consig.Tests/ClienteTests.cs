/*
 * Integration tests for the consignment business layer. They cover customers, consents, retention
 * customers, applicants, credit look-ups and benefit clubs. Each test builds its own data through
 * the BLL classes, or with raw SQL where no BLL method writes the row, and then reads it back
 * through the same classes. Unique names and random CPFs, benefits and proposal numbers keep runs
 * from seeing each other's rows, so the tests need no cleanup. The helpers at the top create
 * customers, proposals, clubes and back-office rows.
 */
using System;
using System.Data;
using System.Linq;
using IXTEREN.Consig.BLL;
using IXTEREN.Consig.DML;
using IXTEREN.Padrao.DML.Tipos;
using IXTEREN.Padrao.Tipos;
using Xunit;
using static IXTEREN.Consig.DML.TiposConsig;

namespace IXTEREN.Consig.Tests
{
    /// <summary>Customers (look-up, full record, single fields, contact data from a proposal), consents,
    /// retention customers, applicants, Credilink look-ups and benefit clubs.</summary>
    public class ClienteTests
    {
        /// <summary>
        /// One shared generator feeds the random digit strings and the random proposal numbers used
        /// below.
        /// </summary>
        private static readonly Random Aleatorio = new Random();

        /// <summary>
        /// Appends the first 8 hex characters of a fresh GUID in upper case. For example, "CLUBE "
        /// becomes something like "CLUBE 3F2A9B1C". This is enough to make a name, login or key
        /// unique for a single test run.
        /// </summary>
        private static string Unico(string prefixo) => prefixo + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();

        /// <summary>
        /// Builds a string of the given length from random decimal digits. A leading zero is kept,
        /// so Digitos(10) always yields exactly ten characters.
        /// </summary>
        private static string Digitos(int quantidade) => string.Concat(Enumerable.Range(0, quantidade).Select(_ => Aleatorio.Next(10)));

        /// <summary>
        /// Runs any statement, including INSERT and UPDATE, on the "BPOCONSIG" connection and
        /// returns the first table of the result. It returns null when the statement yields no
        /// table; callers that only write ignore the result.
        /// </summary>
        private static DataTable Sql(string sql) =>
            IXTEREN.Dados.FactoryDados.CreateDALDados("BPOCONSIG").GetDataSet("", sql).Tables.Cast<DataTable>().FirstOrDefault();

        /// <summary>
        /// Every phone built here carries the same fixed operator, which J16 later expects to read
        /// back unchanged.
        /// </summary>
        private static Telefone Fone(TipoTelefone tipo, string ddd, string numero) =>
            new Telefone { TipoTelefone = tipo, DDD = ddd, NumeroTelefone = numero, Operadora = TipoOperadora.Vivo };

        /// <summary>
        /// Neighbourhood, city and state are fixed. Only type, postal code, street and number vary
        /// between the addresses the tests compare.
        /// </summary>
        private static Endereco Endereco(TipoEndereco tipo, string cep, string logradouro, string numero) =>
            new Endereco { TipoEndereco = tipo, CEP = cep, Logradouro = logradouro, Numero = numero, Bairro = "Centro", Cidade = "Sao Paulo", UF = "SP" };

        /// <summary>A customer through the full IncluirCliente overload.</summary>
        private static int NovoCliente(string cpf, string nome = "Maria da Silva", string beneficio = null, string login = "teste",
            int codigoProfissao = 5, string descricaoProfissao = null, Enderecos enderecos = null, Telefones telefones = null)
        {
            // Arguments are positional. Among them, "5" (time at residence) is read back by C2 as
            // "05", "x" (account check digit) as "X", and the last argument 1000 as the company's
            // CapitalSocial. When left out, the benefit is ten random digits, the address is a
            // single residential one and the phone is a single mobile with nine random digits. The
            // return value is the new customer code that the other BoCliente calls take.
            return new BoCliente().IncluirCliente(nome, TipoPessoa.Fisica, cpf, new DateTime(1980, 3, 7), "123456", new DateTime(2000, 1, 2),
                "SSP", "SP", "São Paulo", "SP", Sexo.Feminino, EstadoCivil.Divorciado, TipoResidencia.Alugada, "5", true,
                "José da Silva", "Ana da Silva", NaturezaOcupacao.Aposentado, "Empresa X", new DateTime(2005, 1, 1), codigoProfissao,
                descricaoProfissao, "Analista", "11222333000181", 3500.5, 200, beneficio ?? Digitos(10), EspecieBeneficio.Especie041,
                "MI1", "IDM1", "IDM2", "IDM3", "IDM4", "AVB1", "032024", "Ref Um", "11", "33334444", "Ref Dois", "21", "22223333",
                TipoConta.CCIndividual, "341", "1234", "56789", "x", TipoConta.CPIndividual, "077", "0001", "998877", "1",
                "João da Silva", Comum.NovoCpf(), "654321", new DateTime(1978, 5, 6), 2500, "maria@x.com", "Servicos", TipoInstalacao.Comercial,
                enderecos ?? new Enderecos(Endereco(TipoEndereco.Residencial, "01001000", "Rua das Flores", "10")),
                telefones ?? new Telefones(Fone(TipoTelefone.Celular, "11", Digitos(9))), login, 1000);
        }

        /// <summary>A proposal of the customer through BoProposta, then its pipeline steps.</summary>
        private static int NovaProposta(int codigoCliente, string promotora = "900001", params TipoSituacaoProposta[] situacoes)
        {
            // The same BoProposta instance inserts the proposal and then records each pipeline
            // step on it.
            var bo = new BoProposta();
            // Creates a new proposal in the Cadastro situation with fixed amounts, 24 instalments
            // and first and last due dates one and twenty-four months ahead. The default promotora
            // "900001" matters to C4, whose login is linked to that same origin code.
            int numero = bo.IncluirPropostaConsignado(OrigemProposta.NaoDefinido, DateTime.Today, codigoCliente, 0, TipoProposta.Nova, 0,
                "0", promotora, "0", "0", "0", 0, 0, "", 1000, 0, 1000, 1000, 0, 0, 0, 0, 1.8, 23.87, 1.8, 23.87, 1.8, 23.87, 1.9, 25.3,
                24, 51.68, 1240.32, DateTime.Today.AddMonths(1), DateTime.Today.AddMonths(24), TipoSituacaoProposta.Cadastro, false,
                "", 0, 1, 0, "", 0, TipoAutenticacaoFormalizacao.Padrao, "");
            // A non-positive number would mean no proposal was created, so every following step
            // would act on nothing.
            Assert.True(numero > 0);
            // Steps are applied in the order given. For example, passing Andamento leaves the
            // proposal in progress, and passing Cancelado leaves it cancelled.
            foreach (var situacao in situacoes)
                bo.IncluirEsteiraProposta(numero, situacao, 0, 1, 1, TipoAcaoEsteira.Aprovar, ProcessoEsteira.NaoDefinido);
            // The proposal number is returned so tests can link beneficiaries to it or set its
            // pipeline.
            return numero;
        }

        /// <summary>
        /// Creates a club under a unique name and returns the stored record, including its
        /// generated Codigo.
        /// </summary>
        private static ClubeBeneficios NovoClube(TipoClubeBeneficios tipo = TipoClubeBeneficios.Consignado, int carenciaCancelamento = 30,
            int carenciaAlteracao = 60, double valor = 29.9)
        {
            // The unique name is what lets the club be found again after insertion.
            string nome = Unico("CLUBE ");
            var bo = new BoClubeBeneficios();
            // The waiting periods, value and type are parameters because CB1 and CB2 check them.
            // Product 9001, the financing table "EX90001" and a fixed calculation type are what
            // CB1 expects to read back.
            bo.IncluirClubeBeneficios(new ClubeBeneficios
            {
                Nome = nome, CodigoProduto = 9001, Vigencia = 12, Renovacao = "S", TempoCarenciaCancelamento = carenciaCancelamento,
                CodigoUsuario = 1, DataCadastro = DateTime.Today, Valor = valor, TempoCarenciaAlteracao = carenciaAlteracao,
                CodigoHistoricoFinanceiro = 10, CodigoTabelaFinanciamento = "EX90001", Apolice = "AP1", TipoClubeBeneficios = tipo,
                TipoCalculo = TipoCalculoClubeBeneficios.ValorFixo, TipoBaseCalculo = TipoBaseCalculoClubeBeneficios.ValorSolicitado,
                ExibirParaUsuarioExterno = "S"
            });
            // Looks the club up by its unique name under every situation. Single throws if the
            // look-up returns no rows or more than one, so a failed insert or a name clash stops
            // the test here.
            return bo.ConsultarListaClubesBeneficios(0, nome, 0, TipoSituacao.Todos).Single();
        }

        /// <summary>
        /// Inserts a back-office club operation for a CPF with proposal 0 and the given base date
        /// formatted as yyyy-MM-dd. CB2 uses these rows to stand for a customer's earlier club
        /// memberships.
        /// </summary>
        private static void NovaOperacaoClube(string cpf, DateTime dataBase) =>
            Sql($"INSERT INTO BACK_OPERACAO (OPNRPROP, OPCPF, OPTPPROP, OPDTBASE) VALUES (0, '{cpf}', {(int)TipoProposta.ClubeBeneficios}, '{dataBase:yyyy-MM-dd}')");

        /// <summary>
        /// Inserts a beneficiary row for a club and a proposal with customer code 0 and a fixed
        /// birth date and phone. The registration timestamp keeps time of day, so beneficiaries
        /// added on the same day can still be ordered.
        /// </summary>
        private static void NovoBeneficiario(int clube, int proposta, string cpf, string nome, DateTime cadastro) =>
            Sql("INSERT INTO BENEFICIARIOS_CLUBE (BCCODCLUBEBENEFICIOS, BCNRPROP, BCCODCLI, BCNOME, BCCPF, BCDTNASC, BCUSUCAD, BCDTCAD, BCDDD, BCFONE) " +
                $"VALUES ({clube}, {proposta}, 0, '{nome}', '{cpf}', '1990-01-01', 1, '{cadastro:yyyy-MM-dd HH:mm:ss}', '11', '999990000')");

        [Fact]
        public void C1_ConsultaClientePorCpfBeneficioLoginEProposta_EContaPropostasAbertasDoCelular()
        {
            // These look-ups check the same customer through each way of finding it, and check
            // that unknown keys give null.
            var bo = new BoCliente();
            // A random CPF, benefit and mobile number plus a unique login mean that each look-up
            // below can match only this customer.
            string cpf = Comum.NovoCpf(), beneficio = Digitos(10), login = Unico("login"), celular = Digitos(9);
            int codigo = NovoCliente(cpf, beneficio: beneficio, login: login,
                telefones: new Telefones(Fone(TipoTelefone.Celular, "11", celular)));

            // Looking up by CPF returns the whole record. The test expects exactly the one address
            // and the one mobile that NovoCliente stored.
            var porCpf = bo.ConsultarCliente_CPF(cpf);
            Assert.Equal(codigo, porCpf.CodigoCliente);
            Assert.Single(porCpf.DadosCliente.Enderecos);
            Assert.Equal(celular, porCpf.DadosCliente.Telefones.Single().NumeroTelefone);
            Assert.Equal(codigo, bo.ConsultarCliente_Beneficio(beneficio).CodigoCliente);
            Assert.Equal(codigo, bo.ObterListaClientes_Login(login).Single().CodigoCliente);
            // ConsultarDadosBase_Codigo is cast to Cliente here, so the test expects a customer
            // object from it.
            Assert.Equal(cpf, ((Cliente)bo.ConsultarDadosBase_Codigo(codigo)).DadosCliente.CPF);
            // An unknown CPF and an unknown login each give null, not an empty result.
            Assert.Null(bo.ConsultarCliente_CPF(Comum.NovoCpf()));
            Assert.Null(bo.ObterListaClientes_Login(Unico("ninguem")));

            // Only the first proposal stays open; the second is cancelled through its pipeline
            // step.
            int aberta = NovaProposta(codigo, situacoes: TipoSituacaoProposta.Andamento);
            NovaProposta(codigo, situacoes: TipoSituacaoProposta.Cancelado);
            Assert.Equal(codigo, bo.ConsultarCliente_Proposta(aberta).CodigoCliente);
            // Only the open proposal is counted. The test expects the same count of 1 whether the
            // mobile is passed as nine digits or with its area code "11" in front.
            Assert.Equal(1, bo.ConsultarQtdePropostasAtivasCelular(celular));
            Assert.Equal(1, bo.ConsultarQtdePropostasAtivasCelular("11" + celular));

            // The mobile stays free for its own CPF and is refused for another one.
            Assert.True(bo.PermiteAlterarCliente(cpf, "11", celular, "maria@x.com"));
            // For a different CPF the check throws instead of returning false.
            Assert.Throws<Exception>(() => bo.PermiteAlterarCliente(Comum.NovoCpf(), "11", celular, "outro@x.com"));
        }

        [Fact]
        public void C2_IncluiAlteraCopiaEGuardaHistoricoDoCliente()
        {
            // Covers the full life of a customer record: creation, normalisation on save,
            // replacement, history, copying and validation.
            var bo = new BoCliente();
            // The unique profession description, together with code 0, makes the library register
            // a new profession that is checked below.
            string cpf = Comum.NovoCpf(), profissao = Unico("PROFISSAO ");
            // The street name ends in a newline, and the mobile's area code and number have spaces
            // around them, to check how saving cleans them.
            int codigo = NovoCliente(cpf, codigoProfissao: 0, descricaoProfissao: profissao,
                enderecos: new Enderecos(Endereco(TipoEndereco.Residencial, "01001000", "Rua das Flores\n", "10"),
                                         Endereco(TipoEndereco.Comercial, "02002000", "Av. Paulista", "1000")),
                telefones: new Telefones(Fone(TipoTelefone.Celular, " 11 ", " 987654321 "), Fone(TipoTelefone.Residencial, "11", "33334444")));

            // The test expects values saved through IncluirCliente to come back normalised.
            var cliente = bo.ConsultarCliente_Codigo(codigo);
            // The name is stored in upper case.
            Assert.Equal("MARIA DA SILVA", cliente.DadosCliente.NomeCliente);
            Assert.Equal((TipoPessoa.Fisica, Sexo.Feminino, EstadoCivil.Divorciado, TipoResidencia.Alugada, TipoInstalacao.Comercial),
                (cliente.DadosCliente.TipoPessoa, cliente.DadosCliente.Sexo, cliente.DadosCliente.EstadoCivil, cliente.DadosCliente.TipoResidencia,
                 cliente.DadosCliente.TipoInstalacao));
            // Several values come back changed. The birth city "São Paulo" comes back as "SAO
            // PAULO", without its accent. The time at residence "5" comes back as "05", and the
            // account check digit "x" as "X". The last argument of NovoCliente, 1000, comes back
            // as CapitalSocial.
            Assert.Equal(("SAO PAULO", "05", EspecieBeneficio.Especie041, 1000d, "X", "teste"),
                (cliente.DadosCliente.CidadeNatal, cliente.DadosCliente.TempoResidencia, cliente.DadosCliente.DadosEmpresa.EspecieBeneficio,
                 cliente.DadosCliente.DadosEmpresa.CapitalSocial, cliente.ReferenciaBancaria.DVConta, cliente.DadosCliente.DadosCadastro.UsuarioInclusao));
            // With profession code 0, the stored code points to a newly registered profession that
            // carries the given description.
            Assert.Equal(profissao, ((Profissao)bo.ConsultarProfissao(cliente.DadosCliente.DadosEmpresa.CodigoProfissao)).Descricao);
            // Streets lose their trailing newline and the dot in "Av.", and are upper-cased, in
            // the order they were given.
            Assert.Equal(new[] { "RUA DAS FLORES", "AV PAULISTA" }, cliente.DadosCliente.Enderecos.Select(e => e.Logradouro));
            // The mobile sits at index 1, with its spaces trimmed. This follows the order the test
            // expects for returned phones, with the residential phone first.
            Assert.Equal(("11", "987654321"), (cliente.DadosCliente.Telefones[1].DDD, cliente.DadosCliente.Telefones[1].NumeroTelefone));

            // Replacing the record replaces its addresses and phones; the CPF stays.
            cliente.DadosCliente.NomeCliente = "Maria de Souza";
            cliente.DadosCliente.Sexo = Sexo.Masculino;
            cliente.DadosCliente.Enderecos = new Enderecos(Endereco(TipoEndereco.Cobranca, "03003000", "Rua B", "5"));
            cliente.DadosCliente.Telefones = new Telefones(Fone(TipoTelefone.Comercial, "21", "22223333"));
            // AlterarCliente reads the altering user from the record itself, which is why it is
            // set here rather than passed as an argument.
            cliente.DadosCliente.DadosCadastro.UsuarioAlteracao = "alterador";
            bo.AlterarCliente(cliente);
            var alterado = bo.ConsultarCliente_Codigo(codigo);
            // After AlterarCliente, the name comes back in the mixed case it was given, unlike on
            // insertion, and the CPF is unchanged.
            Assert.Equal(("Maria de Souza", Sexo.Masculino, cpf, "alterador"), (alterado.DadosCliente.NomeCliente, alterado.DadosCliente.Sexo,
                alterado.DadosCliente.CPF, alterado.DadosCliente.DadosCadastro.UsuarioAlteracao));
            Assert.Equal(TipoEndereco.Cobranca, alterado.DadosCliente.Enderecos.Single().TipoEndereco);
            Assert.Equal(TipoTelefone.Comercial, alterado.DadosCliente.Telefones.Single().TipoTelefone);

            // The history snapshot is taken before the name update. The history therefore keeps
            // "Maria de Souza" while the live record moves on to "Maria Depois".
            bo.IncluirHistoricoCliente(codigo, 7);
            bo.AtualizarClienteNome(codigo, "Maria Depois", "teste");
            var historico = bo.ConsultarHistoricoCliente(codigo);
            Assert.Equal((codigo, "Maria de Souza"), (historico.CodigoCliente, historico.DadosCliente.NomeCliente));

            string novoBeneficio = Digitos(10);
            // The copy receives the new name, benefit, birth date, payslip month, margin
            // identifiers, endorsement code and user. It gets a new customer code.
            int copia = bo.CopiarCadastroCliente(codigo, "Maria Copia", novoBeneficio, new DateTime(1981, 4, 8), "052024",
                "N1", "N2", "N3", "N4", "AV2", "MI2", "copiador");
            var copiado = bo.ConsultarCliente_Codigo(copia);
            Assert.NotEqual(codigo, copia);
            // The copy keeps the source's CPF. Its single address and single phone are those of
            // the record after the replacement above.
            Assert.Equal((cpf, "Maria Copia", novoBeneficio, "N1", "AV2", "copiador"), (copiado.DadosCliente.CPF, copiado.DadosCliente.NomeCliente,
                copiado.DadosCliente.DadosEmpresa.NumeroBeneficio, copiado.DadosCliente.DadosEmpresa.IdentificadorMargem,
                copiado.DadosCliente.DadosEmpresa.CodigoAverbacao, copiado.DadosCliente.DadosCadastro.UsuarioInclusao));
            Assert.Single(copiado.DadosCliente.Enderecos);
            Assert.Single(copiado.DadosCliente.Telefones);

            // Records a validation of the customer for proposal 4242 by user 7.
            bo.ValidarCadastroCliente(codigo, 4242, 7);
            // Checks the raw CLIENTE_VALIDACAO row directly. COUNT(*) is read as long, so exactly
            // one row with this customer, proposal and user is expected.
            Assert.Equal(1, Sql($"SELECT COUNT(*) AS N FROM CLIENTE_VALIDACAO WHERE CVCODCLI = {codigo} AND CVNRPROP = 4242 AND CVUSUVAL = 7").Rows[0].Field<long>("N"));
        }

        // The name rule
        [Fact]
        public void NomeProprio_ExigeDuasPalavrasValidas_ENadaGravaQuandoRecusa()
        {
            // The rejected names are an empty string, a single word, a word followed only by "da",
            // a one-letter middle word, and a digit used as a word.
            var bo = new BoCliente();
            foreach (string nome in new[] { "", "Maria", "Maria da", "João P Souza", "Maria 2 Silva" })
                Assert.Throws<InvalidOperationException>(() => bo.ValidarNomeProprio(nome));
            // Apostrophes, accented letters and hyphenated surnames are accepted.
            bo.ValidarNomeProprio("Ana d'Ávila de Souza-Lima");

            string cpf = Comum.NovoCpf();
            // Creating a customer whose name fails the rule throws, and the CPF look-up afterwards
            // shows that no row was written.
            Assert.Throws<InvalidOperationException>(() => NovoCliente(cpf, nome: "Maria"));
            Assert.Null(bo.ConsultarCliente_CPF(cpf));

            int codigo = NovoCliente(cpf);
            // The same rule guards name updates. The stored name stays as it was inserted, in
            // upper case.
            Assert.Throws<InvalidOperationException>(() => bo.AtualizarClienteNome(codigo, "Carla", "teste"));
            Assert.Equal("MARIA DA SILVA", bo.ConsultarCliente_Codigo(codigo).DadosCliente.NomeCliente);
        }

        [Fact]
        public void C3_AtualizaCamposAvulsosDoCliente()
        {
            // Each single-field update is checked by reading the whole record back once, after all
            // of them have run.
            var bo = new BoCliente();
            int codigo = NovoCliente(Comum.NovoCpf());
            string chave = Unico("CH"), idExterno = Unico("ID"), matricula = Digitos(10);

            bo.AtualizarClienteNome(codigo, "Carla Mendes", "u1");
            bo.AtualizarClienteChaveExterna(codigo, chave);
            bo.AtualizarClienteIDExterno(codigo, idExterno);
            // The registration number is stored as the benefit number, which is where the first
            // assertion reads it from.
            bo.AtualizarClienteMatricula(codigo, matricula, "u1");
            // The digital account is kept apart from the bank reference that
            // AtualizarClienteDadosBancarios fills on the next line.
            bo.AtualizarClienteContaDigital(codigo, TipoConta.CCConjunta, "260", "0002", "112233", "9", "u1");
            bo.AtualizarClienteDadosBancarios(codigo, TipoConta.ContaSalario, "001", "4321", "554433", "2", "u1", TipoChavePix.Cpf, "chave-pix");
            // The first and fourth margin identifiers and the endorsement code are checked below.
            bo.AtualizarClienteIdentificadorMargem(codigo, "M1", "M2", "M3", "M4", "AVX");
            var c = bo.ConsultarCliente_Codigo(codigo);
            Assert.Equal(("Carla Mendes", chave, idExterno, matricula, "u1"), (c.DadosCliente.NomeCliente, c.ChaveExterna, c.IDExterno,
                c.DadosCliente.DadosEmpresa.NumeroBeneficio, c.DadosCliente.DadosCadastro.UsuarioAlteracao));
            Assert.Equal((TipoConta.CCConjunta, "260", "0002", "112233", "9"), (c.ContaDigital.TipoConta, c.ContaDigital.NumeroBanco,
                c.ContaDigital.Agencia, c.ContaDigital.Conta, c.ContaDigital.DVConta));
            Assert.Equal((TipoConta.ContaSalario, "001", "4321", "554433", "2", "chave-pix"), (c.ReferenciaBancaria.TipoConta,
                c.ReferenciaBancaria.NumeroBanco, c.ReferenciaBancaria.Agencia, c.ReferenciaBancaria.Conta, c.ReferenciaBancaria.DVConta,
                c.ReferenciaBancaria.ChavePix));
            Assert.Equal(("M1", "M4", "AVX"), (c.DadosCliente.DadosEmpresa.IdentificadorMargem, c.DadosCliente.DadosEmpresa.IdentificadorMargem4,
                c.DadosCliente.DadosEmpresa.CodigoAverbacao));

            // Gender and parents' names from this call survive the next call. The name and birth
            // date from this call are overwritten by AtualizarClienteSAA.
            bo.AtualizarClienteDadosBasicos(codigo, "Carlos Mendes", new DateTime(1970, 1, 2), Sexo.Masculino, "Pai Novo", "Mae Nova", "u2");
            // This call replaces the name, birth date, ID number, benefit, margin identifiers,
            // payslip month and bank account, and it records "u3" as the altering user.
            bo.AtualizarClienteSAA(1, codigo, "Carlos Mendes Filho", new DateTime(1970, 1, 3), "RG9", "B999", "S1", "S2", "S3", "S4", "AVS",
                "062024", TipoConta.CPIndividual, "104", "0003", "777", "0", "u3");
            c = bo.ConsultarCliente_Codigo(codigo);
            Assert.Equal((Sexo.Masculino, "Pai Novo", "Mae Nova"), (c.DadosCliente.Sexo, c.DadosCliente.NomePai, c.DadosCliente.NomeMae));
            Assert.Equal(("Carlos Mendes Filho", new DateTime(1970, 1, 3), "RG9", "B999", "S1", "062024", TipoConta.CPIndividual, "777", "u3"),
                (c.DadosCliente.NomeCliente, c.DadosCliente.DataNascimento, c.DadosCliente.Registro.Numero, c.DadosCliente.DadosEmpresa.NumeroBeneficio,
                 c.DadosCliente.DadosEmpresa.IdentificadorMargem, c.DadosCliente.DadosEmpresa.MesAno_ContraCheque, c.ReferenciaBancaria.TipoConta,
                 c.ReferenciaBancaria.Conta, c.DadosCliente.DadosCadastro.UsuarioAlteracao));

            // One address per type: a new residential address replaces the old one.
            bo.IncluirEnderecoCliente(codigo, TipoEndereco.Residencial, "04004000", "Rua Nova", "20", "", "Vila", "Santos", "SP", "", "");
            // The default customer already has a residential address, so after these two calls the
            // test expects exactly one residential and one commercial address.
            bo.IncluirEnderecoCliente(codigo, TipoEndereco.Comercial, "05005000", "Rua Trabalho", "30", "", "Centro", "Santos", "SP", "", "");
            // The address is matched by postal code and number, so only "Rua Nova" receives
            // coordinates.
            bo.AlterarEnderecoLatLgn(codigo, "04004000", "20", "-23.96", "-46.33");
            var enderecos = bo.ConsultarCliente_Codigo(codigo).DadosCliente.Enderecos;
            // Addresses added by IncluirEnderecoCliente keep the case they were given, unlike
            // those saved at customer creation.
            Assert.Equal(new[] { "Rua Nova", "Rua Trabalho" }, enderecos.Select(e => e.Logradouro));
            Assert.Equal(("-23.96", "-46.33"), (enderecos[0].Latitude, enderecos[0].Longitude));
            // An address without coordinates reads back an empty latitude rather than null.
            Assert.Equal("", enderecos[1].Latitude);
        }

        [Fact]
        public void C4_AtualizaCelularEEmailPelaProposta_SoNaAtividadeQuePermiteEParaQuemAVe()
        {
            var bo = new BoCliente();
            string login = Unico("c4login");
            // Links the new login to origin type 'P' with code "900001". This is the promotora
            // NovaProposta uses, so the proposal becomes visible to this login.
            IXTEREN.Dados.FactoryDados.CreateDALDados("BPOACECONSIG").GetDataSet("",
                $"INSERT INTO ORIGEM_USUARIO (OUPRODUTO, OULOGIN, OUTPORIG, OUCODORIG) VALUES (1, '{login}', 'P', '900001')");

            // Pipeline: activity 1 is a formalization step (customer data may change), 2 is not.
            var boEsteira = new BoEsteira();
            // Creates a separate pipeline so the test controls which activity allows changes to
            // customer data.
            int esteira = boEsteira.IncluirEsteira(new Esteira { NomeEsteira = Unico("Esteira C4 ") });
            boEsteira.AtualizarAtividadesEsteira(esteira, "teste", new AtividadesEsteira
            {
                new AtividadeEsteira
                {
                    NumeroAtividade = 1, DescricaoAtividade = "Formalizacao", NumeroFase = 1, ProcessoEsteira = ProcessoEsteira.QiSignFormalizacao,
                    AcaoProcessoEsteira = TipoAcaoProcessoEsteira.Aprovar, AtividadeAPR = 2, AtividadeAPRF = 2, SituacaoAPR = "APR"
                },
                new AtividadeEsteira { NumeroAtividade = 2, DescricaoAtividade = "Aprovada", NumeroFase = 2 }
            });

            // The customer starts with only a residential phone, so the first update has no mobile
            // to replace.
            int codigo = NovoCliente(Comum.NovoCpf(), telefones: new Telefones(Fone(TipoTelefone.Residencial, "11", "33334444")));
            int proposta = NovaProposta(codigo);
            // No library method sets a proposal's pipeline by itself (it follows the financing table's product).
            Sql($"UPDATE PROPOSTA SET PRCODEST = {esteira} WHERE PRNRPROP = {proposta}");

            // A customer with no mobile gets one; a second call replaces it.
            bo.AtualizarDadosCliente(login, proposta, "21", "911112222", "antes@x.com");
            // The second call overwrites the e-mail and replaces the mobile added by the first
            // call. The area code 21 and the number 911112222 therefore disappear.
            bo.AtualizarDadosCliente(login, proposta, "31", "933334444", "depois@x.com");
            var cliente = bo.ConsultarCliente_Codigo(codigo);
            Assert.Equal("depois@x.com", cliente.DadosCliente.Email);
            // The residential phone is untouched and stays first in the list.
            Assert.Equal(new[] { ("11", "33334444"), ("31", "933334444") },
                cliente.DadosCliente.Telefones.Select(t => (t.DDD, t.NumeroTelefone)));

            // A login with no link to the proposal's promotora cannot find the proposal.
            Assert.Contains("não localizada", Assert.Throws<ArgumentException>(
                () => bo.AtualizarDadosCliente(Unico("outro"), proposta, "41", "944445555", "x@x.com")).Message);
            // This step differs from NovaProposta's only by passing 2 where NovaProposta passes 1.
            // After it, the same login is refused because the proposal is no longer in an activity
            // that allows the change.
            new BoProposta().IncluirEsteiraProposta(proposta, TipoSituacaoProposta.Aprovado, 0, 1, 2, TipoAcaoEsteira.Aprovar, ProcessoEsteira.NaoDefinido);
            Assert.Contains("não se encontra em atividade", Assert.Throws<ArgumentException>(
                () => bo.AtualizarDadosCliente(login, proposta, "41", "944445555", "x@x.com")).Message);
            // The refused call leaves the e-mail from the last accepted update in place.
            Assert.Equal("depois@x.com", bo.ConsultarCliente_Codigo(codigo).DadosCliente.Email);
        }

        [Fact]
        public void A1_GuardaAutorizacaoComRespostaELePorCpfLayoutEToken()
        {
            var bo = new BoClienteAutorizacao();
            string cpf = Comum.NovoCpf(), token = Unico("TOKEN-");
            DateTime cadastro = DateTime.Today, expiracao = DateTime.Today.AddDays(25);
            // Stores a consent for layout 38, registered today and expiring in 25 days, and
            // returns its ID for the response insert that follows.
            int id = bo.IncluirAutorizacao(LayoutConsignacao._38, cpf, "Maria da Silva", new DateTime(1980, 3, 7), "", "m@x.com", "11",
                "987654321", token, cadastro, expiracao, "teste");
            bo.IncluirAutorizacaoResponse(id, "{\"ok\":true}");

            // Looking up by CPF and layout returns a list. Because the CPF is random, it holds
            // just this consent, with the JSON response attached.
            var lista = bo.ConsultarAutorizacao(cpf, LayoutConsignacao._38);
            var autorizacao = lista.Single();
            Assert.Equal((id, LayoutConsignacao._38, token, expiracao, "{\"ok\":true}"),
                (autorizacao.ID, autorizacao.LayoutAutorizacao, autorizacao.Token, autorizacao.DataExpiracao, autorizacao.JSONResponse));
            // A different layout for the same CPF gives null, not an empty list.
            Assert.Null(bo.ConsultarAutorizacao(cpf, LayoutConsignacao._68));
            // Looking up by token returns a single consent instead of a list, and an unknown token
            // gives null.
            Assert.Equal((id, cpf), (bo.ConsultarAutorizacao(token).ID, bo.ConsultarAutorizacao(token).CPF));
            Assert.Null(bo.ConsultarAutorizacao(Unico("SEM-TOKEN-")));
        }

        // With CopiarCadastroClienteRetencao, which copies a retention customer.
        [Fact]
        public void R1_GuardaClientesDeRetencaoPorSequencial_ECopiaParaCadastro()
        {
            var bo = new BoClienteRetencao();
            // A random nine- or ten-digit proposal number keeps these retention rows apart from
            // those of other runs.
            int proposta = Aleatorio.Next(100000000, int.MaxValue);
            string cpf = Comum.NovoCpf();
            // Both customers share one proposal number. Each insert returns the next sequence
            // number within that proposal, which the test expects to be 1 and then 2.
            var sequenciais = new[] { "Maria da Silva", "Jose da Silva" }.Select(nome =>
                bo.IncluirClienteRetencao(new ClienteRetencao
                {
                    NumeroPropostaRetencao = proposta, CPF = cpf, NomeCliente = nome, DataDeNascimento = "1980-03-07", NumeroMatricula = "M123",
                    Sexo = Sexo.Feminino, EstadoCivil = EstadoCivil.Casado, Email = "r@x.com", DDDCEL = "11", FoneCEL = "987650000",
                    DDDFIS = "11", FoneFIS = "33330000", CodigoUsuarioCadastro = 3, DataDeCadastro = DateTime.Now,
                    EnderecoResidencial = Endereco(TipoEndereco.Residencial, "01001000", "Rua " + nome, "1")
                })).ToList();

            Assert.Equal(new[] { 1, 2 }, sequenciais);
            var todos = bo.ConsultarClientesRetencao(proposta);
            Assert.Equal(new[] { 1, 2 }, todos.Select(c => c.Sequencial));
            // The birth date stored as "1980-03-07" is read back as "07/03/1980". The residential
            // address is attached to each retention row.
            Assert.Equal(("07/03/1980", Sexo.Feminino, EstadoCivil.Casado, "Rua Maria da Silva"),
                (todos[0].DataDeNascimento, todos[0].Sexo, todos[0].EstadoCivil, todos[0].EnderecoResidencial.Logradouro));
            Assert.Equal("Jose da Silva", bo.ConsultarClienteRetencao(proposta, 2).Single().NomeCliente);
            // An unknown proposal gives an empty list, not null.
            Assert.Empty(bo.ConsultarClientesRetencao(-1));

            var boCliente = new BoCliente();
            // The copy takes its data from sequence 1. Its registration number becomes the benefit
            // number, and the margin identifiers and endorsement code come from the arguments.
            int codigo = boCliente.CopiarCadastroClienteRetencao(proposta, "R1", "R2", "R3", "R4", "AVR", "copiador");
            var cliente = boCliente.ConsultarCliente_Codigo(codigo);
            Assert.Equal(("Maria da Silva", cpf, "M123", "R1", "AVR", Sexo.Feminino), (cliente.DadosCliente.NomeCliente, cliente.DadosCliente.CPF,
                cliente.DadosCliente.DadosEmpresa.NumeroBeneficio, cliente.DadosCliente.DadosEmpresa.IdentificadorMargem,
                cliente.DadosCliente.DadosEmpresa.CodigoAverbacao, cliente.DadosCliente.Sexo));
            Assert.Equal("Rua Maria da Silva", cliente.DadosCliente.Enderecos.Single().Logradouro);
            // The landline and mobile fields become a residential and a mobile phone, in that
            // order.
            Assert.Equal(new[] { TipoTelefone.Residencial, TipoTelefone.Celular }, cliente.DadosCliente.Telefones.Select(t => t.TipoTelefone));
            // When no retention customer exists, the copy returns 0 instead of a customer code.
            Assert.Equal(0, boCliente.CopiarCadastroClienteRetencao(-1, "", "", "", "", "", "copiador"));
        }

        [Fact]
        public void J16_IncluiProponenteComTelefones_ELePeloCodigo()
        {
            var bo = new BoProponente();
            string cpf = Comum.NovoCpf();
            // The applicant is stored with its name in upper case, and its benefit and
            // registration user are read back as given.
            int codigo = bo.IncluirProponente(0, "Pedro Alves", cpf, new DateTime(1975, 2, 3), "B123", "p@x.com",
                new Telefones(Fone(TipoTelefone.Celular, "11", "911112222"), Fone(TipoTelefone.Comercial, "11", "30304040")), "teste");

            var proponente = bo.ConsultarProponente_Codigo(codigo);
            Assert.Equal((codigo, "PEDRO ALVES", cpf, "B123", "teste"), (proponente.CodigoProponente, proponente.DadosCliente.NomeCliente,
                proponente.DadosCliente.CPF, proponente.DadosCliente.DadosEmpresa.NumeroBeneficio, proponente.DadosCliente.DadosCadastro.UsuarioInclusao));
            // The phones come back with the commercial one first, although the mobile was passed
            // first.
            Assert.Equal(new[] { TipoTelefone.Comercial, TipoTelefone.Celular }, proponente.DadosCliente.Telefones.Select(t => t.TipoTelefone));
            Assert.Equal(TipoOperadora.Vivo, proponente.DadosCliente.Telefones[0].Operadora);
            // An unknown applicant code gives null.
            Assert.Null(bo.ConsultarProponente_Codigo(-1));
        }

        [Fact]
        public void CR1_GuardaConsultasCredilink_EServeAMaisRecenteDoCpf()
        {
            var bo = new BoConsultaCredilink();
            string cpf = Comum.NovoCpf();
            // An older consultation with few fields is saved first, so that the CPF look-up has
            // two rows to choose from.
            bo.InserirConsulta(new ConsultaCredilink { CPF = cpf, DataConsulta = DateTime.Today.AddDays(-10), NomeCompleto = "ANTIGO",
                DataNascimento = new DateTime(1980, 1, 1) });
            bo.InserirConsulta(new ConsultaCredilink { CPF = cpf, DataConsulta = DateTime.Today, NomeCompleto = "MARIA DA SILVA",
                DataNascimento = new DateTime(1980, 3, 7), NomeMae = "ANA", EnderecoCEP = "01001000", IndicaPEP = true, IndicaObito = false,
                Renda = 4321.5, UsuarioConsulta = "teste", Sexo = "F" });

            // ConsultaCPF returns today's consultation rather than the one from ten days ago. It
            // carries every field set on the second insert.
            var consulta = bo.ConsultaCPF(cpf);
            Assert.Equal(("MARIA DA SILVA", DateTime.Today, "ANA", "01001000", true, false, 4321.5, "F"), (consulta.NomeCompleto,
                consulta.DataConsulta, consulta.NomeMae, consulta.EnderecoCEP, consulta.IndicaPEP, consulta.IndicaObito, consulta.Renda, consulta.Sexo));
            // A CPF with no consultation gives null.
            Assert.Null(bo.ConsultaCPF(Comum.NovoCpf()));
        }

        [Fact]
        public void CB1_IncluiAlteraEInativaClube_EFiltraALista()
        {
            var bo = new BoClubeBeneficios();
            var clube = NovoClube(TipoClubeBeneficios.Empresarial);
            var lido = bo.ConsultarClubeBeneficios(clube.Codigo);
            // The values set by NovoClube come back, with the club active ("S").
            Assert.Equal((9001, 30, 60, 29.9, "S", TipoClubeBeneficios.Empresarial, TipoCalculoClubeBeneficios.ValorFixo, "EX90001"),
                (lido.CodigoProduto, lido.TempoCarenciaCancelamento, lido.TempoCarenciaAlteracao, lido.Valor, lido.Ativo,
                 lido.TipoClubeBeneficios, lido.TipoCalculo, lido.CodigoTabelaFinanciamento));

            // Switching to a percentage calculation means Valor now holds a percentage instead of
            // a fixed amount.
            lido.Valor = 2;
            lido.TipoCalculo = TipoCalculoClubeBeneficios.Percentual;
            lido.TipoBaseCalculo = TipoBaseCalculoClubeBeneficios.ValorLiquido;
            lido.TempoCarenciaAlteracao = 90;
            bo.AlterarClubeBeneficios(lido);
            var alterado = bo.ConsultarClubeBeneficios(clube.Codigo);
            Assert.Equal((2d, TipoCalculoClubeBeneficios.Percentual, TipoBaseCalculoClubeBeneficios.ValorLiquido, 90),
                (alterado.Valor, alterado.TipoCalculo, alterado.TipoBaseCalculo, alterado.TempoCarenciaAlteracao));

            // The filter on code, situation and type matches this business club.
            Assert.Single(bo.ConsultarListaClubesBeneficios(clube.Codigo, null, 0, TipoSituacao.Ativo, TipoClubeBeneficios.Empresarial));
            // Asking for the consignment type gives null rather than an empty list.
            Assert.Null(bo.ConsultarListaClubesBeneficios(clube.Codigo, null, 0, TipoSituacao.Todos, TipoClubeBeneficios.Consignado));
            bo.AlterarStatus(clube.Codigo, TipoSituacao.Inativo);
            Assert.Equal("N", bo.ConsultarClubeBeneficios(clube.Codigo).Ativo);
            // Once the club is inactive, it no longer matches the active filter.
            Assert.Null(bo.ConsultarListaClubesBeneficios(clube.Codigo, null, 0, TipoSituacao.Ativo));
            Assert.Null(bo.ConsultarClubeBeneficios(-1));
        }

        [Fact]
        public void CB2_AdesaoRespeitaAsCarenciasDaUltimaOperacao_EAValorPercentualComTeto()
        {
            var bo = new BoClubeBeneficios();
            // Waiting periods of 30 days for cancellation and 60 days for change.
            var clube = NovoClube(carenciaCancelamento: 30, carenciaAlteracao: 60);
            string semOperacao = Comum.NovoCpf(), ativo = Comum.NovoCpf(), emCarencia = Comum.NovoCpf();
            // The active CPF has two operations. ClientePossuiOperacaoAdesaoClubeBeneficios
            // reports the newer one, from 5 days ago.
            NovaOperacaoClube(ativo, DateTime.Today.AddDays(-100));
            NovaOperacaoClube(ativo, DateTime.Today.AddDays(-5));
            // This CPF's only operation is 45 days old, which the test expects to fall inside the
            // 60-day change period.
            NovaOperacaoClube(emCarencia, DateTime.Today.AddDays(-45));

            // A CPF with no earlier operation passes, and its operation look-up reports number 0.
            bo.ValidarOperacaoAdesaoClubeBeneficios(semOperacao, clube, false);
            Assert.Equal(0, bo.ClientePossuiOperacaoAdesaoClubeBeneficios(semOperacao).NumeroOperacao);
            Assert.Equal(DateTime.Today.AddDays(-5), bo.ClientePossuiOperacaoAdesaoClubeBeneficios(ativo).DataBase);
            Assert.Equal("Cliente já está ativo no Clube Dalsalia!",
                Assert.Throws<Exception>(() => bo.ValidarOperacaoAdesaoClubeBeneficios(ativo, clube, false)).Message);
            // For the same CPF, a true third argument changes the refusal to the message about
            // beneficiaries.
            Assert.Equal("Um ou mais beneficiários já estão ativos no Clube Dalsalia!",
                Assert.Throws<Exception>(() => bo.ValidarOperacaoAdesaoClubeBeneficios(ativo, clube, true)).Message);
            Assert.Contains("carência para alteração",
                Assert.Throws<Exception>(() => bo.ValidarOperacaoAdesaoClubeBeneficios(emCarencia, clube, false)).Message);
            // A business club skips the waiting periods outside batch processing.
            bo.ValidarOperacaoAdesaoClubeBeneficios(ativo, NovoClube(TipoClubeBeneficios.Empresarial), false);

            // Beneficiaries: the latest enrolment counts unless its proposal was rejected or cancelled.
            int codigoCliente = NovoCliente(Comum.NovoCpf());
            string beneficiario = Comum.NovoCpf();
            // A beneficiary CPF with no enrolment passes.
            bo.ValidarBeneficiariosAdesaoClubeBeneficios(beneficiario, clube, false);
            // The enrolment is linked to a proposal that is in progress, so it counts and the next
            // check throws.
            int proposta = NovaProposta(codigoCliente, situacoes: TipoSituacaoProposta.Andamento);
            NovoBeneficiario(clube.Codigo, proposta, beneficiario, "Beneficiario Um", DateTime.Now);
            Assert.Equal("Cliente já está ativo no Clube Dalsalia!",
                Assert.Throws<Exception>(() => bo.ValidarBeneficiariosAdesaoClubeBeneficios(beneficiario, clube, false)).Message);
            // Cancelling the proposal makes the same enrolment stop counting, so the check passes
            // again.
            new BoProposta().IncluirEsteiraProposta(proposta, TipoSituacaoProposta.Cancelado, 0, 1, 1, TipoAcaoEsteira.Aprovar, ProcessoEsteira.NaoDefinido);
            bo.ValidarBeneficiariosAdesaoClubeBeneficios(beneficiario, clube, false);

            // Two percent of 200000 would be 4000, but the result is 3500, so the ceiling is
            // applied. Two percent of 100000 gives 2000, which is below the ceiling and is
            // returned unchanged.
            Assert.Equal(3500, BoClubeBeneficios.CalculaValorClubePercentual(2, 200000));
            Assert.Equal(2000, BoClubeBeneficios.CalculaValorClubePercentual(2, 100000));
        }

        [Fact]
        public void CB3_IntegraOsBeneficiariosDaPropostaNoBackOfficeUmaVez()
        {
            // The value 19.9 is what each integrated plan is expected to carry.
            var clube = NovoClube(valor: 19.9);
            int proposta = Aleatorio.Next(100000000, int.MaxValue);
            NovoBeneficiario(clube.Codigo, proposta, Comum.NovoCpf(), "Beneficiario Um", DateTime.Now);
            NovoBeneficiario(clube.Codigo, proposta, Comum.NovoCpf(), "Beneficiario Dois", DateTime.Now);

            var bo = new BoClubeBeneficios();
            // Both beneficiaries of the proposal become plan rows, in the order they were
            // inserted, and each takes the club's value.
            DataTable planos = bo.IntegrarBeneficiariosClubeNoBackOffice(proposta, 5).Tables[0];
            Assert.Equal(new[] { "Beneficiario Um", "Beneficiario Dois" }, planos.AsEnumerable().Select(r => r.Field<string>("BPNOME")));
            Assert.All(planos.AsEnumerable(), r => Assert.Equal(19.9, r.Field<double>("BPVALOR")));
            // A second integration returns the same two rows, without adding duplicates.
            Assert.Equal(2, bo.IntegrarBeneficiariosClubeNoBackOffice(proposta, 5).Tables[0].Rows.Count);
            // A proposal with no beneficiaries returns a table with no rows.
            Assert.Empty(bo.IntegrarBeneficiariosClubeNoBackOffice(-1, 5).Tables[0].Rows);
        }
    }
}
