/*
 * Moves client records between DML objects and stored procedures. Each public method builds a
 * positional Object array, hands it with a procedure name to AcessoTabelasJD, and then either maps
 * the returned DataSet or reads an output value from the array's last slot. The CPF, code and
 * proposal lookups first fetch the main client row. They then fetch address and phone result sets
 * keyed by that row's client code and give all three to PreencherDataSetCliente to build the
 * DML.Cliente. Full-client writes run in a fixed order: the main record first, then one call per
 * address and one per phone, because those calls need the client code from the first call (on
 * insert) or from the caller (on update). The class's own fields are only the procedure-name
 * constants; smaller methods update single aspects, history, professions and proposal counts with
 * one procedure each.
 */
using IXTEREN.Util;
using IXTEREN.Util.DAL;
using IXTEREN.Util.DML;
using IXTEREN.Util.Tipos;
using System;
using System.Data;
using System.Data.Common;

namespace IXTEREN.Consig.DAL
{
    /// <summary>
    /// Data-access dispatcher for clients. Each member turns its arguments into a procedure call
    /// and maps any returned rows into DML objects. The class is internal, so only code in the same
    /// assembly can reach it.
    /// </summary>
    internal class DispatcherCliente : DispatcherBaseJD
    {
        /// <summary>
        /// Names of the stored procedures the methods below call. Each string is passed verbatim to
        /// AcessoTabelasJD, so a procedure renamed or re-suffixed in the database needs the
        /// matching constant changed here, and every method using that constant picks the change
        /// up.
        /// </summary>
        private const String PROC_CLIENTE_INCLUIR = "IXTEREN_SP_CLIENTE_INCLUIR_V9";
        private const String PROC_CLIENTE_ALTERAR = "IXTEREN_SP_CLIENTE_ALTERAR_V9";
        private const String PROC_CLIENTE_ATUALIZAR_DADOSBANCARIOS = "IXTEREN_SP_CLIENTE_ATUALIZAR_DADOSBANCARIOS_V2";
        private const String PROC_CLIENTE_COPIAR = "IXTEREN_SP_CLIENTE_COPIAR_V9";
        private const String PROC_CLIENTE_RETENCAO_COPIAR = "IXTEREN_SP_CLIENTE_RETENCAO_COPIAR_V2";
        private const String PROC_CLIENTE_ATUALIZAR_SAA = "IXTEREN_SP_CLIENTE_ATUALIZAR_SAA_V5";
        private const String PROC_CLIENTE_ATUALIZAR_MATRICULA = "IXTEREN_SP_CLIENTE_ATUALIZAR_MATRICULA_V2";
        private const String PROC_CLIENTE_ATUALIZAR_NOME = "IXTEREN_SP_CLIENTE_ATUALIZAR_NOME_V2";
        private const String PROC_CLIENTE_ATUALIZAR_CONTA_DIGITAL = "IXTEREN_SP_CLIENTE_ATUALIZAR_CONTA_DIGITAL_V2";
        private const String PROC_CLIENTE_ATUALIZAR_DADOSBASICOS = "IXTEREN_SP_CLIENTE_ATUALIZAR_DADOSBASICOS";
        private const String PROC_CLIENTE_ATUALIZAR_CHAVEEXT = "IXTEREN_SP_CLIENTE_ATUALIZAR_CHAVEEXT";
        private const String PROC_CLIENTE_ATUALIZAR_IDEXT = "IXTEREN_SP_CLIENTE_ATUALIZAR_IDEXT";
        private const String PROC_CLIENTE_ATUALIZAR_IDENTMARGEM = "IXTEREN_SP_CLIENTE_ATUALIZAR_IDENTMARGEM";
        private const String PROC_CLIENTE_ENDERECO_INCLUIR = "IXTEREN_SP_CLIENTE_ENDERECOINCLUIR";
        private const String PROC_CLIENTE_TELEFONE_INCLUIR = "IXTEREN_SP_CLIENTE_TELEFONEINCLUIR";
        private const String PROC_CLIENTE_HISTORICO_INCLUIR = "IXTEREN_SP_CLIENTE_HISTORICO_INCLUIR_V2";
        private const String PROC_CLIENTE_ENDERECO_EXCLUIR = "IXTEREN_SP_CLIENTE_ENDERECOEXCLUIR_V2";
        private const String PROC_CLIENTE_TELEFONE_EXCLUIR = "IXTEREN_SP_CLIENTE_TELEFONEEXCLUIR";
        private const String PROC_CLIENTE_ENDERECO_ALTERAR_LATLGN = "IXTEREN_SP_CLIENTE_ENDERECO_ALTERAR_LATLGN";
        private const String PROC_CLIENTE_CONSULTAR_CPF = "IXTEREN_SP_CLIENTECONSULTA_CPF_V6";
        private const String PROC_CLIENTE_CONSULTAR_BENEFICIO = "IXTEREN_SP_CLIENTECONSULTA_BENEFICIO_V6";
        private const String PROC_CLIENTE_CONSULTAR_CODIGO = "IXTEREN_SP_CLIENTECONSULTA_CODIGO_V6";
        private const String PROC_CLIENTE_ENDERECO_CONSULTAR_CODIGO = "IXTEREN_SP_CLIENTE_ENDERECOCONSULTA_CODIGO";
        private const String PROC_CLIENTE_TELEFONE_CONSULTAR_CODIGO = "IXTEREN_SP_CLIENTE_TELEFONECONSULTA_CODIGO";
        private const String PROC_CLIENTE_LISTA_LOGIN = "IXTEREN_SP_LISTACLIENTES_LOGIN_V6";
        private const String PROC_PROFISSAO_INCLUIR = "IXTEREN_SP_PROFISSAO_INCLUIR_V2";
        private const String PROC_PROFISSAO_CONSULTAR = "IXTEREN_SP_PROFISSAO_CONSULTAR_V2";
        private const String PROC_CLIENTE_CONSULTAR_PROPOSTA = "IXTEREN_SP_CLIENTECONSULTA_PROPOSTA_V6";
        private const String PROC_CLIENTE_HISTORICO_CONSULTAR = "IXTEREN_SP_CLIENTE_HISTORICO_CONSULTAR_V2";
        private const String PROC_CLIENTE_VALIDAR_CADASTRO = "IXTEREN_CONSIG_CLIENTE_VALIDAR_CADASTRO_V3";
        private const String PROC_CLIENTE_PERMITE_ALTERACAO = "IXTEREN_SP_CLIENTE_PERMITE_ALTERACAO";
        private const String PROC_CLIENTE_PROPOSTAS_ATIVAS_CELULAR_CONSULTAR = "IXTEREN_SP_CLIENTE_PROPOSTAS_ATIVAS_CELULAR_CONSULTAR_V2";

        /// <summary>
        /// Returns every client row the login procedure yields. The rows are mapped without
        /// addresses or phones, because null datasets are passed to PreencherDataSetCliente. When
        /// there are no rows the result is null rather than an empty DML.Clientes, so callers must
        /// test for null before iterating.
        /// </summary>
        public DML.Clientes ObterListaClientes_Login(String pLogin)
        {

            DML.Clientes lstClientes = null;
            Object[] param = new Object[] { pLogin };

            DataSet ds = AcessoTabelasJD.ObterRegistros(DispatcherCliente.PROC_CLIENTE_LISTA_LOGIN, ref param);

            // Only the first table of the DataSet is read. The collection is created only inside
            // this branch, which is what makes the no-row case return null.
            if (ds.Tables[0].Rows.Count > 0)
            {
                lstClientes = new DML.Clientes();

                foreach (DataRow dr in ds.Tables[0].Rows)
                    lstClientes.Add(PreencherDataSetCliente(dr, null, null));
            }

            return lstClientes;
        }

        /// <summary>
        /// Looks a client up by CPF in two steps: the CPF procedure yields the client row, then its
        /// CLCODCLI code drives the address and phone lookups. Example: if the first row has
        /// CLCODCLI 57, both child procedures receive { 57 } and PreencherDataSetCliente merges the
        /// three result sets. Only the first row is used if several match, and no rows gives null.
        /// </summary>
        public DML.Cliente ConsultarCliente_CPF(String pCPF)
        {

            DML.Cliente retorno = null;
            Object[] param = new Object[] { pCPF };

            DataSet ds = AcessoTabelasJD.ObterRegistros(DispatcherCliente.PROC_CLIENTE_CONSULTAR_CPF, ref param);

            if (ds.Tables[0].Rows.Count > 0)
            {
                // The child queries are keyed by the code read from the row, not by the CPF, since
                // those procedures take a client code.
                Int32 codigoCliente = Convert.ToInt32(ds.Tables[0].Rows[0]["CLCODCLI"]);

                param = new Object[] { codigoCliente };
                // The same array instance serves the address call and then the phone call, so it
                // must still hold the client code when the phone call runs.
                DataSet dsEnd = AcessoTabelasJD.ObterRegistros(DispatcherCliente.PROC_CLIENTE_ENDERECO_CONSULTAR_CODIGO, ref param);

                DataSet dsFone = AcessoTabelasJD.ObterRegistros(DispatcherCliente.PROC_CLIENTE_TELEFONE_CONSULTAR_CODIGO, ref param);

                retorno = PreencherDataSetCliente(ds.Tables[0].Rows[0], dsEnd, dsFone);
            }

            return retorno;
        }
        /// <summary>
        /// Looks a client up by benefit number and maps only the first row. No address or phone
        /// queries run, so the returned client's Enderecos and Telefones hold only what the
        /// DML.Cliente constructor puts there. Returns null when nothing matches.
        /// </summary>
        public DML.Cliente ConsultarCliente_Beneficio(String pNumeroBeneficio)
        {
            DML.Cliente retorno = null;
            Object[] param = new Object[] { pNumeroBeneficio };

            DataSet ds = AcessoTabelasJD.ObterRegistros(DispatcherCliente.PROC_CLIENTE_CONSULTAR_BENEFICIO, ref param);

            if (ds.Tables[0].Rows.Count > 0)
                retorno = PreencherDataSetCliente(ds.Tables[0].Rows[0], null, null);

            return retorno;
        }
        /// <summary>
        /// Loads a client by its code. The main row is read first, and the address and phone result
        /// sets are fetched only when that row exists, so an unknown code costs one query and
        /// returns null.
        /// </summary>
        public DML.Cliente ConsultarCliente_Codigo(Int32 pCodigoCliente)
        {
            DML.Cliente retorno = null;

            Object[] param = new Object[] { pCodigoCliente };

            DataSet ds = AcessoTabelasJD.ObterRegistros(DispatcherCliente.PROC_CLIENTE_CONSULTAR_CODIGO, ref param);

            if (ds.Tables[0].Rows.Count > 0)
            {
                // A fresh array is built before each child call because the callee receives it by
                // ref and may replace or fill it. Rebuilding keeps each call's input at exactly {
                // pCodigoCliente }.
                param = new Object[] { pCodigoCliente };

                DataSet dsEnd = AcessoTabelasJD.ObterRegistros(DispatcherCliente.PROC_CLIENTE_ENDERECO_CONSULTAR_CODIGO, ref param);


                param = new Object[] { pCodigoCliente };
                DataSet dsFone = AcessoTabelasJD.ObterRegistros(DispatcherCliente.PROC_CLIENTE_TELEFONE_CONSULTAR_CODIGO, ref param);

                retorno = PreencherDataSetCliente(ds.Tables[0].Rows[0], dsEnd, dsFone);
            }

            return retorno;
        }

        /// <summary>
        /// Resolves the client attached to a proposal number. The proposal procedure returns a
        /// client row whose CLCODCLI keys the address and phone lookups, the same two-step pattern
        /// as ConsultarCliente_CPF. Returns null when the proposal yields no row.
        /// </summary>
        public DML.Cliente ConsultarCliente_Proposta(Int32 pNumeroProposta)
        {
            DML.Cliente retorno = null;
            Object[] param = new Object[] { pNumeroProposta };

            DataSet ds = AcessoTabelasJD.ObterRegistros(DispatcherCliente.PROC_CLIENTE_CONSULTAR_PROPOSTA, ref param);

            if (ds.Tables[0].Rows.Count > 0)
            {
                Int32 codigoCliente = Convert.ToInt32(ds.Tables[0].Rows[0]["CLCODCLI"]);

                param = new Object[] { codigoCliente };
                DataSet dsEnd = AcessoTabelasJD.ObterRegistros(DispatcherCliente.PROC_CLIENTE_ENDERECO_CONSULTAR_CODIGO, ref param);

                param = new Object[] { codigoCliente };
                DataSet dsFone = AcessoTabelasJD.ObterRegistros(DispatcherCliente.PROC_CLIENTE_TELEFONE_CONSULTAR_CODIGO, ref param);

                retorno = PreencherDataSetCliente(ds.Tables[0].Rows[0], dsEnd, dsFone);
            }

            return retorno;
        }
        /// <summary>
        /// Inserts a complete client and returns its new code. The main record goes first because
        /// its output code is the key every address and phone insert needs. Then each address and
        /// each phone in pCli.DadosCliente is inserted with one procedure call apiece. Example: a
        /// client with two addresses and three phones makes 1 + 2 + 3 = 6 calls, and the method
        /// returns the code from the first.
        /// </summary>
        public Int32 IncluirCliente(DML.Cliente pCli)
        {
            // Starts at 0 and is also placed as the last array element, reserving the slot the
            // output code is read from after the call.
            Int32 retorno = 0;

            // Values are positional and carry no names, so this order is what links each value to
            // the procedure's parameters; a new field must go in at the matching position. Enums
            // go through TiposConsig converters and booleans become "S" or "N". Both account check
            // digits are upper-cased, which requires both DVConta values to be non-null.
            Object[] param = new Object[] { pCli.DadosCliente.NomeCliente,
                                                DML.TiposConsig.ConverterTipoPessoa(pCli.DadosCliente.TipoPessoa),
                                                pCli.DadosCliente.CPF,
                                                pCli.DadosCliente.DataNascimento,
                                                pCli.DadosCliente.Registro.Numero,
                                                pCli.DadosCliente.Registro.DataEmissao,
                                                pCli.DadosCliente.Registro.LocalEmissao,
                                                pCli.DadosCliente.Registro.UFEmissao,
                                                pCli.DadosCliente.CidadeNatal,
                                                pCli.DadosCliente.UFNatal,
                                                pCli.DadosCliente.Sexo,
                                                pCli.DadosCliente.EstadoCivil,
                                                pCli.DadosCliente.TipoResidencia,
                                                pCli.DadosCliente.TempoResidencia,
                                                pCli.DadosCliente.NomePai,
                                                pCli.DadosCliente.NomeMae,
                                                pCli.DadosCliente.PossuiCNH ? "S" : "N",
                                                DML.TiposConsig.ConverterNaturezaOcupacao(pCli.DadosCliente.DadosEmpresa.NaturezaOcupacao),
                                                pCli.DadosCliente.DadosEmpresa.NomeEmpresa,
                                                pCli.DadosCliente.DadosEmpresa.DataAdmissao,
                                                pCli.DadosCliente.DadosEmpresa.CodigoProfissao,
                                                pCli.DadosCliente.DadosEmpresa.Cargo,
                                                pCli.DadosCliente.DadosEmpresa.CNPJ,
                                                pCli.DadosCliente.DadosEmpresa.Renda,
                                                pCli.DadosCliente.DadosEmpresa.OutrasRendas,
                                                pCli.DadosCliente.DadosEmpresa.NumeroBeneficio,
                                                DML.TiposConsig.ConverterEspecieBeneficio(pCli.DadosCliente.DadosEmpresa.EspecieBeneficio),
                                                pCli.DadosCliente.DadosEmpresa.MatriculaInstituidor,
                                                pCli.NomeRef1,
                                                pCli.DDDRef1,
                                                pCli.FoneRef1,
                                                pCli.NomeRef2,
                                                pCli.DDDRef2,
                                                pCli.FoneRef2,
                                                pCli.ReferenciaBancaria.TipoConta,
                                                pCli.ReferenciaBancaria.NumeroBanco,
                                                pCli.ReferenciaBancaria.Agencia,
                                                pCli.ReferenciaBancaria.Conta,
                                                pCli.ReferenciaBancaria.DVConta.ToUpper(),
                                                pCli.ContaDigital.TipoConta,
                                                pCli.ContaDigital.NumeroBanco,
                                                pCli.ContaDigital.Agencia,
                                                pCli.ContaDigital.Conta,
                                                pCli.ContaDigital.DVConta.ToUpper(),
                                                pCli.DadosConjuge.NomeConjuge,
                                                pCli.DadosConjuge.CPFConjuge,
                                                pCli.DadosConjuge.RGConjuge,
                                                pCli.DadosConjuge.DataNascimentoConjuge,
                                                pCli.DadosConjuge.RendaConjuge,
                                                pCli.DadosCliente.Email,
                                                pCli.DadosCliente.RamoAtividade,
                                                DML.TiposConsig.ConverterTipoInstalacao(pCli.DadosCliente.TipoInstalacao),
                                                pCli.DadosCliente.DadosEmpresa.IdentificadorMargem,
                                                pCli.DadosCliente.DadosEmpresa.IdentificadorMargem2,
                                                pCli.DadosCliente.DadosEmpresa.IdentificadorMargem3,
                                                pCli.DadosCliente.DadosEmpresa.IdentificadorMargem4,
                                                pCli.DadosCliente.DadosEmpresa.CodigoAverbacao,
                                                pCli.DadosCliente.DadosEmpresa.MesAno_ContraCheque,
                                                pCli.DadosCliente.DadosEmpresa.CapitalSocial,
                                                pCli.DadosCliente.DadosCadastro.UsuarioInclusao,
                                                DateTime.Now,
                                                pCli.ReferenciaBancaria.TipoChavePix.ToDefaultValue(),
                                                pCli.ReferenciaBancaria.ChavePix,
                                                retorno
                                               };

            // Every value in the array, including the reserved output slot, is passed through
            // TratarValoresNulos before the call, and its result replaces param.
            param = TratarValoresNulos(param);

            AcessoTabelasJD.ExecutarRequisicao(DispatcherCliente.PROC_CLIENTE_INCLUIR, ref param);

            // The new client code is read from the last array element, the slot reserved by
            // retorno above. Convert.ToInt32 turns whatever object the call left there into the
            // key used below. Example: if the call leaves 1234 there, the method returns 1234 and
            // every child insert begins with 1234.
            retorno = Convert.ToInt32(param[param.Length - 1]);

            // Each address is written with the new code first and the converted address type
            // second, followed by the text fields and coordinates in the order the procedure
            // expects.
            foreach (DML.Endereco endereco in pCli.DadosCliente.Enderecos)
            {
                param = new Object[] { retorno,
                                            DML.TiposConsig.ConverterTipoEndereco(endereco.TipoEndereco),
                                            endereco.CEP,
                                            endereco.Logradouro,
                                            endereco.Numero,
                                            endereco.Complemento,
                                            endereco.Bairro,
                                            endereco.Cidade,
                                            endereco.UF,
                                            endereco.Latitude,
                                            endereco.Longitude
                                       };

                param = TratarValoresNulos(param);
                AcessoTabelasJD.ExecutarRequisicao(DispatcherCliente.PROC_CLIENTE_ENDERECO_INCLUIR, ref param);
            }

            // Phones are inserted after the addresses, with DDD and number trimmed. NaoPerturbe is
            // stored as "S" or "N", the same encoding PreencherDataSetCliente reads back from
            // CTNAOPERTURBE.
            foreach (DML.Telefone fone in pCli.DadosCliente.Telefones)
            {
                param = new Object[] { retorno,
                                            DML.TiposConsig.ConverterTipoTelefone(fone.TipoTelefone),
                                            fone.DDD.Trim(),
                                            fone.NumeroTelefone.Trim(),
                                            DML.TiposConsig.ConverterTipoOperadora(fone.Operadora),
                                            fone.NaoPerturbe ? "S" : "N"
                                       };

                param = TratarValoresNulos(param);
                AcessoTabelasJD.ExecutarRequisicao(DispatcherCliente.PROC_CLIENTE_TELEFONE_INCLUIR, ref param);
            }

            return retorno;
        }
        /// <summary>
        /// Updates an existing client identified by pCli.CodigoCliente in three stages. The main
        /// record is rewritten, then the stored addresses and phones go through the delete
        /// procedures, and finally every address and phone in pCli is inserted again. The lists in
        /// pCli are therefore sent in full rather than as changes.
        /// </summary>
        public void AlterarCliente(DML.Cliente pCli)
        {
            // Uses the same positional layout as IncluirCliente with four differences: the code
            // comes first, CPF and TipoPessoa are not sent, UsuarioAlteracao replaces
            // UsuarioInclusao, and there is no trailing output slot. Keep the two arrays in step
            // when fields are added.
            Object[] param = new Object[] { pCli.CodigoCliente,
                                            pCli.DadosCliente.NomeCliente,
                                            pCli.DadosCliente.DataNascimento,
                                            pCli.DadosCliente.Registro.Numero,
                                            pCli.DadosCliente.Registro.DataEmissao,
                                            pCli.DadosCliente.Registro.LocalEmissao,
                                            pCli.DadosCliente.Registro.UFEmissao,
                                            pCli.DadosCliente.CidadeNatal,
                                            pCli.DadosCliente.UFNatal,
                                            pCli.DadosCliente.Sexo,
                                            pCli.DadosCliente.EstadoCivil,
                                            pCli.DadosCliente.TipoResidencia,
                                            pCli.DadosCliente.TempoResidencia,
                                            pCli.DadosCliente.NomePai,
                                            pCli.DadosCliente.NomeMae,
                                            pCli.DadosCliente.PossuiCNH ? "S" : "N",
                                            DML.TiposConsig.ConverterNaturezaOcupacao(pCli.DadosCliente.DadosEmpresa.NaturezaOcupacao),
                                            pCli.DadosCliente.DadosEmpresa.NomeEmpresa,
                                            pCli.DadosCliente.DadosEmpresa.DataAdmissao,
                                            pCli.DadosCliente.DadosEmpresa.CodigoProfissao,
                                            pCli.DadosCliente.DadosEmpresa.Cargo,
                                            pCli.DadosCliente.DadosEmpresa.CNPJ,
                                            pCli.DadosCliente.DadosEmpresa.Renda,
                                            pCli.DadosCliente.DadosEmpresa.OutrasRendas,
                                            pCli.DadosCliente.DadosEmpresa.NumeroBeneficio,
                                            DML.TiposConsig.ConverterEspecieBeneficio(pCli.DadosCliente.DadosEmpresa.EspecieBeneficio),
                                            pCli.DadosCliente.DadosEmpresa.MatriculaInstituidor,
                                            pCli.NomeRef1,
                                            pCli.DDDRef1,
                                            pCli.FoneRef1,
                                            pCli.NomeRef2,
                                            pCli.DDDRef2,
                                            pCli.FoneRef2,
                                            pCli.ReferenciaBancaria.TipoConta,
                                            pCli.ReferenciaBancaria.NumeroBanco,
                                            pCli.ReferenciaBancaria.Agencia,
                                            pCli.ReferenciaBancaria.Conta,
                                            pCli.ReferenciaBancaria.DVConta.ToUpper(),
                                            pCli.ContaDigital.TipoConta,
                                            pCli.ContaDigital.NumeroBanco,
                                            pCli.ContaDigital.Agencia,
                                            pCli.ContaDigital.Conta,
                                            pCli.ContaDigital.DVConta.ToUpper(),
                                            pCli.DadosConjuge.NomeConjuge,
                                            pCli.DadosConjuge.CPFConjuge,
                                            pCli.DadosConjuge.RGConjuge,
                                            pCli.DadosConjuge.DataNascimentoConjuge,
                                            pCli.DadosConjuge.RendaConjuge,
                                            pCli.DadosCliente.Email,
                                            pCli.DadosCliente.RamoAtividade,
                                            DML.TiposConsig.ConverterTipoInstalacao(pCli.DadosCliente.TipoInstalacao),
                                            pCli.DadosCliente.DadosEmpresa.IdentificadorMargem,
                                            pCli.DadosCliente.DadosEmpresa.IdentificadorMargem2,
                                            pCli.DadosCliente.DadosEmpresa.IdentificadorMargem3,
                                            pCli.DadosCliente.DadosEmpresa.IdentificadorMargem4,
                                            pCli.DadosCliente.DadosEmpresa.CodigoAverbacao,
                                            pCli.DadosCliente.DadosEmpresa.MesAno_ContraCheque,
                                            pCli.DadosCliente.DadosEmpresa.CapitalSocial,
                                            pCli.DadosCliente.DadosCadastro.UsuarioAlteracao,
                                            DateTime.Now,
                                            pCli.ReferenciaBancaria.TipoChavePix.ToDefaultValue(),
                                            pCli.ReferenciaBancaria.ChavePix
                                             };

            param = TratarValoresNulos(param);

            AcessoTabelasJD.ExecutarRequisicao(DispatcherCliente.PROC_CLIENTE_ALTERAR, ref param);

            #region Exclusão do endereço e telefone
            // The address delete receives the client code and the literal 0, in the slot where
            // ExcluirEnderecoCliente passes a converted address type. These deletes run after the
            // main update and before the insert loops; reversing that order would let the deletes
            // reach the rows just inserted.
            param = new Object[] { pCli.CodigoCliente,
                                        0
                                   };

            AcessoTabelasJD.ExecutarRequisicao(DispatcherCliente.PROC_CLIENTE_ENDERECO_EXCLUIR, ref param);

            // The phone delete takes only the client code. Unlike the insert arrays, neither
            // delete array goes through TratarValoresNulos.
            param = new Object[] { pCli.CodigoCliente
                                   };

            AcessoTabelasJD.ExecutarRequisicao(DispatcherCliente.PROC_CLIENTE_TELEFONE_EXCLUIR, ref param);
            #endregion

            // Re-inserts each address with the existing client code in the first slot, using the
            // same field order as the insert loop in IncluirCliente.
            foreach (DML.Endereco endereco in pCli.DadosCliente.Enderecos)
            {
                param = new Object[] { pCli.CodigoCliente,
                                        DML.TiposConsig.ConverterTipoEndereco(endereco.TipoEndereco),
                                        endereco.CEP,
                                        endereco.Logradouro,
                                        endereco.Numero,
                                        endereco.Complemento,
                                        endereco.Bairro,
                                        endereco.Cidade,
                                        endereco.UF,
                                        endereco.Latitude,
                                        endereco.Longitude
                                       };

                param = TratarValoresNulos(param);
                AcessoTabelasJD.ExecutarRequisicao(DispatcherCliente.PROC_CLIENTE_ENDERECO_INCLUIR, ref param);
            }

            // Re-inserts each phone. Here DDD and number are sent as they are, without the Trim
            // applied in IncluirCliente.
            foreach (DML.Telefone fone in pCli.DadosCliente.Telefones)
            {
                param = new Object[] { pCli.CodigoCliente,
                                        DML.TiposConsig.ConverterTipoTelefone(fone.TipoTelefone),
                                        fone.DDD,
                                        fone.NumeroTelefone,
                                        DML.TiposConsig.ConverterTipoOperadora(fone.Operadora),
                                        fone.NaoPerturbe ? "S" : "N"
                                       };

                param = TratarValoresNulos(param);
                AcessoTabelasJD.ExecutarRequisicao(DispatcherCliente.PROC_CLIENTE_TELEFONE_INCLUIR, ref param);
            }
        }
        /// <summary>
        /// Calls the same delete procedure AlterarCliente uses, passing the converted pTipoEndereco
        /// as the second argument where AlterarCliente passes 0.
        /// </summary>
        public void ExcluirEnderecoCliente(Int32 pCodigoCliente, DML.TiposConsig.TipoEndereco pTipoEndereco)
        {
            Object[] param = new Object[] { pCodigoCliente
                                        , DML.TiposConsig.ConverterTipoEndereco(pTipoEndereco)
                                   };

            AcessoTabelasJD.ExecutarRequisicao(DispatcherCliente.PROC_CLIENTE_ENDERECO_EXCLUIR, ref param);
        }
        /// <summary>
        /// Inserts one address for an existing client from values the caller supplies already as
        /// text. The array follows the order used by the insert and update loops, but here the
        /// values are not passed through TratarValoresNulos.
        /// </summary>
        public void IncluirEnderecoCliente(Int32 pCodigoCliente, DML.TiposConsig.TipoEndereco pTipoEndereco,
                                            String pCEP, String pLogradouro, String pNumero, String pComplemento,
                                            String pBairro, String pCidade, String pUF, String pLatitude, String pLongitude)
        {

            Object[] param = new Object[] { pCodigoCliente,
                                            DML.TiposConsig.ConverterTipoEndereco(pTipoEndereco),
                                            pCEP,
                                            pLogradouro,
                                            pNumero,
                                            pComplemento,
                                            pBairro,
                                            pCidade,
                                            pUF,
                                            pLatitude,
                                            pLongitude
                                       };

            AcessoTabelasJD.ExecutarRequisicao(DispatcherCliente.PROC_CLIENTE_ENDERECO_INCLUIR, ref param);
        }

        /// <summary>
        /// Calls the copy procedure with the source client code plus the new name, benefit, birth
        /// date, pay-slip, margin, averbação and instituidor values and the login. It returns the
        /// value the procedure writes into the final slot. The trailing 0 reserves that slot, and
        /// DateTime.Now passes the local time of the machine running this code.
        /// </summary>
        public Int32 CopiarCadastroCliente(Int32 pCodigoCliente, String pNomeCliente, String pNumeroBeneficio, DateTime pDataNascimento, String pMesAnoContraCheque,
                                           String pIdentificadorMargem1, String pIdentificadorMargem2, String pIdentificadorMargem3, String pIdentificadorMargem4,
                                           String pCodigoAverbacao, String pMatriculaInstituidor, String pLoginUsuario)
        {

            Object[] param = new Object[] { pCodigoCliente, pNomeCliente, pNumeroBeneficio, pDataNascimento, pMesAnoContraCheque,
                                            pIdentificadorMargem1, pIdentificadorMargem2, pIdentificadorMargem3, pIdentificadorMargem4,
                                            pCodigoAverbacao, pMatriculaInstituidor, pLoginUsuario, DateTime.Now, 0
                                            };

            AcessoTabelasJD.ExecutarRequisicao(DispatcherCliente.PROC_CLIENTE_COPIAR, ref param);

            // Example: if the procedure leaves 981 in the last slot, the method returns 981; if it
            // leaves the 0 in place, the method returns 0.
            return Convert.ToInt32(param[param.Length - 1]);
        }

        /// <summary>
        /// Follows the same output pattern as CopiarCadastroCliente but is keyed by a retention
        /// proposal number instead of a client code. It sends no name, benefit, birth date,
        /// pay-slip or instituidor values. The value written into the last slot is returned as an
        /// Int32.
        /// </summary>
        public Int32 CopiarCadastroClienteRetencao(Int32 pNumeroPropostaRetencao,
                                           String pIdentificadorMargem1, String pIdentificadorMargem2, String pIdentificadorMargem3, String pIdentificadorMargem4,
                                           String pCodigoAverbacao, String pLoginUsuario)
        {
            Object[] param = new Object[] { pNumeroPropostaRetencao, pIdentificadorMargem1, pIdentificadorMargem2, pIdentificadorMargem3, pIdentificadorMargem4,
                                            pCodigoAverbacao, pLoginUsuario, DateTime.Now, 0
                                            };

            AcessoTabelasJD.ExecutarRequisicao(DispatcherCliente.PROC_CLIENTE_RETENCAO_COPIAR, ref param);

            return Convert.ToInt32(param[param.Length - 1]);
        }

        /// <summary>
        /// Sends one update combining proposal number, client code, name, birth date, RG, benefit,
        /// margin, pay-slip and bank data. Only the account type is converted; everything else is
        /// sent as received. There is no output slot, so nothing is read back.
        /// </summary>
        public void AtualizarClienteSAA(Int32 pNumeroProposta, Int32 pCodigoCliente, String pNomeCliente, DateTime pDataNascimento, String pRG, String pNumeroBeneficio,
                                          String pIdentificadorMargem, String pIdentificadorMargem2, String pIdentificadorMargem3, String pIdentificadorMargem4,
                                          String pCodigoAverbacao, String pMesAnoContraCheque, DML.TiposConsig.TipoConta pTipoConta, String pBanco,
                                          String pAgencia, String pConta, String pContaDV, String pUsuario)
        {

            Object[] param = new Object[] { pNumeroProposta, pCodigoCliente, pNomeCliente, pDataNascimento, pRG, pNumeroBeneficio,
                                            pIdentificadorMargem, pIdentificadorMargem2, pIdentificadorMargem3, pIdentificadorMargem4,
                                            pCodigoAverbacao, pMesAnoContraCheque, DML.TiposConsig.ConverterTipoConta(pTipoConta), pBanco,
                                            pAgencia, pConta, pContaDV, pUsuario, DateTime.Now
                                            };

            AcessoTabelasJD.ExecutarRequisicao(DispatcherCliente.PROC_CLIENTE_ATUALIZAR_SAA, ref param);

        }

        /// <summary>
        /// Updates name, birth date, sex and parents' names in one call. Sex goes through
        /// ConverterSexo, the converter PreencherDataSetCliente also applies to CLSEXO, and the
        /// user and DateTime.Now are passed as the change's author and time.
        /// </summary>
        public void AtualizarClienteDadosBasicos(Int32 pCodigoCliente, String pNomeCliente, DateTime pDataNascimento, DML.TiposConsig.Sexo pSexo, String pNomePai, String pNomeMae, String pUsuario)
        {

            Object[] param = new Object[] { pCodigoCliente, pNomeCliente, pDataNascimento, DML.TiposConsig.ConverterSexo(pSexo), pNomePai, pNomeMae, pUsuario, DateTime.Now };

            AcessoTabelasJD.ExecutarRequisicao(DispatcherCliente.PROC_CLIENTE_ATUALIZAR_DADOSBASICOS, ref param);
        }

        /// <summary>
        /// Name-only update, ending with the same user-and-timestamp pair as the other single-field
        /// updates.
        /// </summary>
        public void AtualizarClienteNome(Int32 pCodigoCliente, String pNomeCliente, String pUsuario)
        {
            Object[] param = new Object[] { pCodigoCliente, pNomeCliente, pUsuario, DateTime.Now };

            AcessoTabelasJD.ExecutarRequisicao(DispatcherCliente.PROC_CLIENTE_ATUALIZAR_NOME, ref param);
        }

        /// <summary>
        /// Sets the external key with a two-value positional call. No user or time is sent, unlike
        /// AtualizarClienteNome.
        /// </summary>
        public void AtualizarClienteChaveExterna(Int32 pCodigoCliente, String pChaveExterna)
        {
            Object[] param = new Object[] { pCodigoCliente, pChaveExterna };

            AcessoTabelasJD.ExecutarRequisicao(DispatcherCliente.PROC_CLIENTE_ATUALIZAR_CHAVEEXT, ref param);
        }

        public void AtualizarClienteIDExterno(Int32 pCodigoCliente, String pIDExterno)
        {
            String[] paramNames = new String[] { "@CODCLI", "@IDEXT" };
            Object[] paramValues = new Object[] { pCodigoCliente, pIDExterno };
            DbType[] paramDbTypes = new DbType[] { DbType.Int32, DbType.String };
            ParameterDirection[] paramDirections = new ParameterDirection[] { ParameterDirection.Input, ParameterDirection.Input };

            AcessoTabelasJD.ExecutarRequisicao(DispatcherCliente.PROC_CLIENTE_ATUALIZAR_IDEXT, paramNames, ref paramValues, paramDbTypes, paramDirections);
        }

        /// <summary>
        /// Matrícula update with the same code, value, user, timestamp layout as
        /// AtualizarClienteNome.
        /// </summary>
        public void AtualizarClienteMatricula(Int32 pCodigoCliente, String pNumeroMatricula, String pUsuario)
        {
            Object[] param = new Object[] { pCodigoCliente, pNumeroMatricula, pUsuario, DateTime.Now };

            AcessoTabelasJD.ExecutarRequisicao(DispatcherCliente.PROC_CLIENTE_ATUALIZAR_MATRICULA, ref param);
        }

        /// <summary>
        /// Updates the digital account using a ten-value array identical in layout to
        /// AtualizarClienteDadosBancarios; only the procedure differs. pTipoChavePix is passed as
        /// the enum value itself, whereas IncluirCliente and AlterarCliente pass its
        /// ToDefaultValue().
        /// </summary>
        public void AtualizarClienteContaDigital(Int32 pCodigoCliente, DML.TiposConsig.TipoConta pTipoConta,
                                                 String pBanco, String pAgencia, String pConta, String pContaDV, String pUsuario, Padrao.Tipos.TipoChavePix pTipoChavePix, String pChavePix)
        {

            Object[] param = new Object[] { pCodigoCliente, DML.TiposConsig.ConverterTipoConta(pTipoConta), pBanco, pAgencia,
                                            pConta, pContaDV, pUsuario, DateTime.Now, pTipoChavePix, pChavePix
                                            };

            AcessoTabelasJD.ExecutarRequisicao(DispatcherCliente.PROC_CLIENTE_ATUALIZAR_CONTA_DIGITAL, ref param);
        }

        /// <summary>
        /// Sends the same ten-value layout as AtualizarClienteContaDigital to the bank-data
        /// procedure. The check digit is passed as given, without the ToUpper applied in
        /// IncluirCliente and AlterarCliente.
        /// </summary>
        public void AtualizarClienteDadosBancarios(Int32 pCodigoCliente, DML.TiposConsig.TipoConta pTipoConta,
                                                 String pBanco, String pAgencia, String pConta, String pContaDV, String pUsuario, Padrao.Tipos.TipoChavePix pTipoChavePix, String pChavePix)
        {

            Object[] param = new Object[] { pCodigoCliente, DML.TiposConsig.ConverterTipoConta(pTipoConta), pBanco, pAgencia,
                                        pConta, pContaDV, pUsuario, DateTime.Now, pTipoChavePix, pChavePix
                                            };

            AcessoTabelasJD.ExecutarRequisicao(DispatcherCliente.PROC_CLIENTE_ATUALIZAR_DADOSBANCARIOS, ref param);
        }

        /// <summary>
        /// Writes the four margin identifiers and the averbação code in one call, with no user or
        /// timestamp.
        /// </summary>
        public void AtualizarClienteIdentificadorMargem(Int32 pCodigoCliente, String pIdentificadorMargem1, String pIdentificadorMargem2
                                                       , String pIdentificadorMargem3, String pIdentificadorMargem4, String pCodigoAverbacao)
        {

            Object[] param = new Object[] { pCodigoCliente, pIdentificadorMargem1, pIdentificadorMargem2, pIdentificadorMargem3, pIdentificadorMargem4, pCodigoAverbacao };

            AcessoTabelasJD.ExecutarRequisicao(DispatcherCliente.PROC_CLIENTE_ATUALIZAR_IDENTMARGEM, ref param);
        }

        private DML.Cliente PreencherDataSetCliente(DataRow pDrCli, DataSet pDsEnd, DataSet pDsFone)
        {
            DML.Cliente retorno = new DML.Cliente();

            retorno.CodigoCliente = Convert.ToInt32(pDrCli["CLCODCLI"]);
            retorno.DadosCliente.NomeCliente = Convert.ToString(pDrCli["CLNOMECLI"]);
            retorno.DadosCliente.TipoPessoa = DML.TiposConsig.ConverterTipoPessoa(Convert.ToString(pDrCli["CLTPFJ"]));
            retorno.DadosCliente.CPF = Convert.ToString(pDrCli["CLCPF"]);
            retorno.DadosCliente.DataNascimento = Convert.ToDateTime(pDrCli["CLDTNASC"]);
            retorno.DadosCliente.Registro.Numero = Convert.ToString(pDrCli["CLRG"]);
            retorno.DadosCliente.Registro.DataEmissao = Convert.ToDateTime(pDrCli["CLDTEMISS"]);
            retorno.DadosCliente.Registro.LocalEmissao = Convert.ToString(pDrCli["CLRGLOCEMI"]);
            retorno.DadosCliente.Registro.UFEmissao = Convert.ToString(pDrCli["CLRGUFEMI"]);
            retorno.DadosCliente.CidadeNatal = Convert.ToString(pDrCli["CLNATUCID"]);
            retorno.DadosCliente.UFNatal = Convert.ToString(pDrCli["CLNATUUF"]);
            retorno.DadosCliente.Sexo = DML.TiposConsig.ConverterSexo(Convert.ToString(pDrCli["CLSEXO"]));
            retorno.DadosCliente.EstadoCivil = DML.TiposConsig.ConverterEstadoCivil(Convert.ToInt32(pDrCli["CLESTCIV"]));
            retorno.DadosCliente.TipoResidencia = DML.TiposConsig.ConverterTipoResidencia(Convert.ToInt32(pDrCli["CLTPRESID"]));
            retorno.DadosCliente.TempoResidencia = Convert.ToString(pDrCli["CLTEMPRESID"]).StrZ(2);
            retorno.DadosCliente.NomePai = Convert.ToString(pDrCli["CLNOMEPAI"]);
            retorno.DadosCliente.NomeMae = Convert.ToString(pDrCli["CLNOMEMAE"]);
            // Only the exact string "S" means true; "N", empty or any other text gives false.
            retorno.DadosCliente.PossuiCNH = Convert.ToString(pDrCli["CLCNH"]) == "S";
            retorno.DadosCliente.DadosEmpresa.NaturezaOcupacao = DML.TiposConsig.ConverterNaturezaOcupacao(Convert.ToInt32(pDrCli["CLNATOCUP"]));
            retorno.DadosCliente.DadosEmpresa.NomeEmpresa = Convert.ToString(pDrCli["CLEMPRESA"]);
            retorno.DadosCliente.DadosEmpresa.DataAdmissao = Convert.ToDateTime(pDrCli["CLDTADMIS"]);
            retorno.DadosCliente.DadosEmpresa.CodigoProfissao = Convert.ToInt32(pDrCli["CLCODPROF"]);
            retorno.DadosCliente.DadosEmpresa.Cargo = Convert.ToString(pDrCli["CLCARGO"]);
            retorno.DadosCliente.DadosEmpresa.CNPJ = Convert.ToString(pDrCli["CLCNPJEMP"]);
            retorno.DadosCliente.DadosEmpresa.Renda = Convert.ToDouble(pDrCli["CLRENDA"]);
            retorno.DadosCliente.DadosEmpresa.OutrasRendas = Convert.ToDouble(pDrCli["CLRENDAOUT"]);
            retorno.DadosCliente.DadosEmpresa.NumeroBeneficio = Convert.ToString(pDrCli["CLNRBENEF"]);

            // If the benefit species fails to read or convert, any exception yields NaoDefinido
            // instead of aborting the whole mapping. No other column here is wrapped in try/catch.
            try
            {
                retorno.DadosCliente.DadosEmpresa.EspecieBeneficio = DML.TiposConsig.ConverterEspecieBeneficio(Convert.ToString(pDrCli["CLESPBENEF"]));
            }
            catch
            {
                retorno.DadosCliente.DadosEmpresa.EspecieBeneficio = DML.TiposConsig.EspecieBeneficio.NaoDefinido;
            }
            retorno.DadosCliente.DadosEmpresa.MatriculaInstituidor = Convert.ToString(pDrCli["CLMATRINST"]);
            retorno.DadosCliente.DadosEmpresa.IdentificadorMargem = Convert.ToString(pDrCli["CLIDENTMARG"]);
            // These columns can be missing from a result set. ExisteCampo is checked first, so a
            // missing column gives String.Empty instead of the exception the DataRow indexer
            // raises for an unknown column name.
            retorno.DadosCliente.DadosEmpresa.IdentificadorMargem2 = pDrCli.ExisteCampo("CLIDENTMARG2") ? pDrCli.FieldToString("CLIDENTMARG2") : String.Empty;
            retorno.DadosCliente.DadosEmpresa.IdentificadorMargem3 = pDrCli.ExisteCampo("CLIDENTMARG3") ? pDrCli.FieldToString("CLIDENTMARG3") : String.Empty;
            retorno.DadosCliente.DadosEmpresa.IdentificadorMargem4 = pDrCli.ExisteCampo("CLIDENTMARG4") ? pDrCli.FieldToString("CLIDENTMARG4") : String.Empty;
            retorno.DadosCliente.DadosEmpresa.CodigoAverbacao = pDrCli.ExisteCampo("CLCODAVERB") ? pDrCli.FieldToString("CLCODAVERB") : String.Empty;
            retorno.DadosCliente.DadosEmpresa.MesAno_ContraCheque = Convert.ToString(pDrCli["CLMESANOCC"]);
            // A missing capital-social column gives 0.
            retorno.DadosCliente.DadosEmpresa.CapitalSocial = pDrCli.ExisteCampo("CLEMPRCAPSOC") ? pDrCli.FieldToDouble("CLEMPRCAPSOC") : 0;
            retorno.NomeRef1 = Convert.ToString(pDrCli["CLREF1"]);
            retorno.DDDRef1 = Convert.ToString(pDrCli["CLDDDREF1"]);
            retorno.FoneRef1 = Convert.ToString(pDrCli["CLFONEREF1"]);
            retorno.NomeRef2 = Convert.ToString(pDrCli["CLREF2"]);
            retorno.DDDRef2 = Convert.ToString(pDrCli["CLDDDREF2"]);
            retorno.FoneRef2 = Convert.ToString(pDrCli["CLFONEREF2"]);
            retorno.ChaveExterna = Convert.ToString(pDrCli["CLCHAVEEXT"]);
            retorno.IDExterno = Convert.ToString(pDrCli["CLIDEXT"]);
            retorno.ReferenciaBancaria.TipoConta = DML.TiposConsig.ConverterTipoConta(Convert.ToInt32(pDrCli["CLTPCONTA"]));
            retorno.ReferenciaBancaria.NumeroBanco = Convert.ToString(pDrCli["CLBCONR"]);
            retorno.ReferenciaBancaria.Agencia = Convert.ToString(pDrCli["CLAGNR"]);
            retorno.ReferenciaBancaria.Conta = Convert.ToString(pDrCli["CLCONTA"]);
            // The check digit is upper-cased on read as on write, so a stored "x" comes back as
            // "X".
            retorno.ReferenciaBancaria.DVConta = Convert.ToString(pDrCli["CLCONTADV"]).ToUpper();

            // When the Pix type column is present, it is read as text and matched through
            // GetEnumByDefaultValue with Cpf as the fallback argument, and the explicit cast turns
            // the result into TipoChavePix. When the column is absent, Cpf is used directly.
            retorno.ReferenciaBancaria.TipoChavePix = pDrCli.ExisteCampo("CLTIPOCHAVEPIX") ? (Padrao.Tipos.TipoChavePix)pDrCli.FieldToString("CLTIPOCHAVEPIX").GetEnumByDefaultValue(typeof(Padrao.Tipos.TipoChavePix), Padrao.Tipos.TipoChavePix.Cpf) : Padrao.Tipos.TipoChavePix.Cpf;
            retorno.ReferenciaBancaria.ChavePix = pDrCli.ExisteCampo("CLCHAVEPIX") ? pDrCli.FieldToString("CLCHAVEPIX") : String.Empty;

            // When CLDTPCONTA is absent, 0 is passed to ConverterTipoConta. All digital-account
            // fields are optional here, while the main bank reference above is read unguarded, and
            // this check digit is not upper-cased.
            retorno.ContaDigital.TipoConta = DML.TiposConsig.ConverterTipoConta(pDrCli.ExisteCampo("CLDTPCONTA") ? pDrCli.FieldToInt("CLDTPCONTA") : 0);
            retorno.ContaDigital.NumeroBanco = pDrCli.ExisteCampo("CLDBCONR") ? pDrCli.FieldToString("CLDBCONR") : String.Empty;
            retorno.ContaDigital.Agencia = pDrCli.ExisteCampo("CLDAGNR") ? pDrCli.FieldToString("CLDAGNR") : String.Empty;
            retorno.ContaDigital.Conta = pDrCli.ExisteCampo("CLDCONTA") ? pDrCli.FieldToString("CLDCONTA") : String.Empty;
            retorno.ContaDigital.DVConta = pDrCli.ExisteCampo("CLDCONTADV") ? pDrCli.FieldToString("CLDCONTADV") : String.Empty;

            retorno.DadosConjuge.NomeConjuge = Convert.ToString(pDrCli["CLCONJNOME"]);
            retorno.DadosConjuge.CPFConjuge = Convert.ToString(pDrCli["CLCONJCPF"]);
            retorno.DadosConjuge.RGConjuge = Convert.ToString(pDrCli["CLCONJRG"]);
            // The spouse birth date is read unguarded, so every row must carry a non-null
            // CLCONJDTNASC.
            retorno.DadosConjuge.DataNascimentoConjuge = Convert.ToDateTime(pDrCli["CLCONJDTNASC"]);
            retorno.DadosConjuge.RendaConjuge = Convert.ToDouble(pDrCli["CLCONJRENDA"]);
            retorno.DadosCliente.Email = Convert.ToString(pDrCli["CLEMAIL"]);
            retorno.DadosCliente.RamoAtividade = Convert.ToString(pDrCli["CLRAMOATIV"]);
            retorno.DadosCliente.TipoInstalacao = DML.TiposConsig.ConverterTipoInstalacao(Convert.ToInt32(pDrCli["CLTIPOINST"]));
            retorno.DadosCliente.DadosCadastro.DataDeCadastro = Convert.ToDateTime(pDrCli["CLDTCAD"]);
            retorno.DadosCliente.DadosCadastro.UsuarioInclusao = Convert.ToString(pDrCli["CLUSUCAD"]);
            retorno.DadosCliente.DadosCadastro.DataDeAlteracao = Convert.ToDateTime(pDrCli["CLDTALT"]);
            retorno.DadosCliente.DadosCadastro.UsuarioAlteracao = Convert.ToString(pDrCli["CLUSUALT"]);

            // Addresses are added only when a DataSet was given and its first table has rows; the
            // null check is what lets the login and benefit lookups pass null. Each row becomes
            // one Endereco appended to the list the DML.Cliente already holds.
            if (pDsEnd != null && pDsEnd.Tables.Count > 0 && pDsEnd.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow drEnd in pDsEnd.Tables[0].Rows)
                {
                    DML.Endereco endereco = new DML.Endereco();
                    endereco.TipoEndereco = DML.TiposConsig.ConverterTipoEndereco(Convert.ToInt32(drEnd["CETPEND"]));
                    endereco.CEP = Convert.ToString(drEnd["CECEP"]);
                    endereco.Logradouro = Convert.ToString(drEnd["CEEND"]);
                    endereco.Numero = Convert.ToString(drEnd["CENREND"]);
                    endereco.Complemento = Convert.ToString(drEnd["CECMPLTO"]);
                    endereco.Bairro = Convert.ToString(drEnd["CEBAIRRO"]);
                    endereco.Cidade = Convert.ToString(drEnd["CECIDADE"]);
                    endereco.UF = Convert.ToString(drEnd["CEUF"]);
                    endereco.Latitude = Convert.ToString(drEnd["CELATITUDE"]);
                    endereco.Longitude = Convert.ToString(drEnd["CELONGITUDE"]);
                    retorno.DadosCliente.Enderecos.Add(endereco);
                }
            }

            // Phones follow the same guard and loop as addresses, using the CT-prefixed columns.
            if (pDsFone != null && pDsFone.Tables.Count > 0 && pDsFone.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow drFone in pDsFone.Tables[0].Rows)
                {
                    DML.Telefone fone = new DML.Telefone();
                    fone.TipoTelefone = DML.TiposConsig.ConverterTipoTelefone(Convert.ToInt32(drFone["CTTPTEL"]));
                    fone.DDD = Convert.ToString(drFone["CTDDD"]);
                    fone.NumeroTelefone = Convert.ToString(drFone["CTFONE"]);
                    fone.Operadora = DML.TiposConsig.ConverterTipoOperadora(Convert.ToInt32(drFone["CTOPERADORA"]));
                    // Uses the same "S" encoding that IncluirCliente and AlterarCliente write for
                    // NaoPerturbe.
                    fone.NaoPerturbe = Convert.ToString(drFone["CTNAOPERTURBE"]) == "S";
                    retorno.DadosCliente.Telefones.Add(fone);
                }
            }

            return retorno;
        }

        /// <summary>
        /// Maps one row of the client history result set (CH-prefixed columns) into a DML.Cliente.
        /// Unlike PreencherDataSetCliente, it reads margins 2 to 4, averbação and the digital
        /// account without ExisteCampo, has no try/catch around the benefit species, and loads no
        /// addresses, phones or CapitalSocial. Only the Pix columns are optional.
        /// </summary>
        private DML.Cliente PreencherDataSetClienteHistorico(DataRow pDrCli)
        {
            // Nested initializers such as DadosCliente = { ... } do not create new objects. By C#
            // rules they set properties on the instances the DML.Cliente constructor already
            // created, so those members must be non-null after construction.
            DML.Cliente retorno = new DML.Cliente
            {
                CodigoCliente = Convert.ToInt32(pDrCli["CHCODCLI"]),
                DadosCliente =
                {
                    NomeCliente = Convert.ToString(pDrCli["CHNOMECLI"]),
                    TipoPessoa = DML.TiposConsig.ConverterTipoPessoa(Convert.ToString(pDrCli["CHTPFJ"])),
                    CPF = Convert.ToString(pDrCli["CHCPF"]),
                    DataNascimento = Convert.ToDateTime(pDrCli["CHDTNASC"]),
                    Registro =
                    {
                        Numero = Convert.ToString(pDrCli["CHRG"]),
                        DataEmissao = Convert.ToDateTime(pDrCli["CHDTEMISS"]),
                        LocalEmissao = Convert.ToString(pDrCli["CHRGLOCEMI"]),
                        UFEmissao = Convert.ToString(pDrCli["CHRGUFEMI"])
                    },
                    CidadeNatal = Convert.ToString(pDrCli["CHNATUCID"]),
                    UFNatal = Convert.ToString(pDrCli["CHNATUUF"]),
                    Sexo = DML.TiposConsig.ConverterSexo(Convert.ToString(pDrCli["CHSEXO"])),
                    EstadoCivil = DML.TiposConsig.ConverterEstadoCivil(Convert.ToInt32(pDrCli["CHESTCIV"])),
                    TipoResidencia = DML.TiposConsig.ConverterTipoResidencia(Convert.ToInt32(pDrCli["CHTPRESID"])),
                    TempoResidencia = Convert.ToString(pDrCli["CHTEMPRESID"]).StrZ(2),
                    NomePai = Convert.ToString(pDrCli["CHNOMEPAI"]),
                    NomeMae = Convert.ToString(pDrCli["CHNOMEMAE"]),
                    PossuiCNH = Convert.ToString(pDrCli["CHCNH"]) == "S",
                    DadosEmpresa =
                    {
                        NaturezaOcupacao = DML.TiposConsig.ConverterNaturezaOcupacao(Convert.ToInt32(pDrCli["CHNATOCUP"])),
                        NomeEmpresa = Convert.ToString(pDrCli["CHEMPRESA"]),
                        DataAdmissao = Convert.ToDateTime(pDrCli["CHDTADMIS"]),
                        CodigoProfissao = Convert.ToInt32(pDrCli["CHCODPROF"]),
                        Cargo = Convert.ToString(pDrCli["CHCARGO"]),
                        CNPJ = Convert.ToString(pDrCli["CHCNPJEMP"]),
                        Renda = Convert.ToDouble(pDrCli["CHRENDA"]),
                        OutrasRendas = Convert.ToDouble(pDrCli["CHRENDAOUT"]),
                        NumeroBeneficio = Convert.ToString(pDrCli["CHNRBENEF"]),
                        EspecieBeneficio = DML.TiposConsig.ConverterEspecieBeneficio(Convert.ToString(pDrCli["CHESPBENEF"])),
                        MatriculaInstituidor = Convert.ToString(pDrCli["CHMATRINST"]),
                        IdentificadorMargem = Convert.ToString(pDrCli["CHIDENTMARG"]),
                        IdentificadorMargem2 = Convert.ToString(pDrCli["CHIDENTMARG2"]),
                        IdentificadorMargem3 = Convert.ToString(pDrCli["CHIDENTMARG3"]),
                        IdentificadorMargem4 = Convert.ToString(pDrCli["CHIDENTMARG4"]),
                        CodigoAverbacao = Convert.ToString(pDrCli["CHCODAVERB"]),
                        MesAno_ContraCheque = Convert.ToString(pDrCli["CHMESANOCC"])
                    }
                },
                NomeRef1 = Convert.ToString(pDrCli["CHREF1"]),
                DDDRef1 = Convert.ToString(pDrCli["CHDDDREF1"]),
                FoneRef1 = Convert.ToString(pDrCli["CHFONEREF1"]),
                NomeRef2 = Convert.ToString(pDrCli["CHREF2"]),
                DDDRef2 = Convert.ToString(pDrCli["CHDDDREF2"]),
                FoneRef2 = Convert.ToString(pDrCli["CHFONEREF2"]),
                ChaveExterna = Convert.ToString(pDrCli["CHCHAVEEXT"]),
                IDExterno = Convert.ToString(pDrCli["CHIDEXT"]),
                ReferenciaBancaria =
                {
                    TipoConta = DML.TiposConsig.ConverterTipoConta(Convert.ToInt32(pDrCli["CHTPCONTA"])),
                    NumeroBanco = Convert.ToString(pDrCli["CHBCONR"]),
                    Agencia = Convert.ToString(pDrCli["CHAGNR"]),
                    Conta = Convert.ToString(pDrCli["CHCONTA"]),
                    DVConta = Convert.ToString(pDrCli["CHCONTADV"]).ToUpper()
                }
            };

            // Pix and digital-account fields are set after the initializer. The Pix columns use
            // the same ExisteCampo fallback to Cpf and empty text as PreencherDataSetCliente.
            retorno.ReferenciaBancaria.TipoChavePix = pDrCli.ExisteCampo("CHTIPOCHAVEPIX") ? (Padrao.Tipos.TipoChavePix)pDrCli.FieldToString("CHTIPOCHAVEPIX").GetEnumByDefaultValue(typeof(Padrao.Tipos.TipoChavePix), Padrao.Tipos.TipoChavePix.Cpf) : Padrao.Tipos.TipoChavePix.Cpf;
            retorno.ReferenciaBancaria.ChavePix = pDrCli.ExisteCampo("CHCHAVEPIX") ? pDrCli.FieldToString("CHCHAVEPIX") : String.Empty;

            // Here the digital account is read unguarded and its check digit is upper-cased, so
            // the history result set must contain all five CHD columns.
            retorno.ContaDigital.TipoConta = DML.TiposConsig.ConverterTipoConta(Convert.ToInt32(pDrCli["CHDTPCONTA"]));
            retorno.ContaDigital.NumeroBanco = Convert.ToString(pDrCli["CHDBCONR"]);
            retorno.ContaDigital.Agencia = Convert.ToString(pDrCli["CHDAGNR"]);
            retorno.ContaDigital.Conta = Convert.ToString(pDrCli["CHDCONTA"]);
            retorno.ContaDigital.DVConta = Convert.ToString(pDrCli["CHDCONTADV"]).ToUpper();

            retorno.DadosConjuge.NomeConjuge = Convert.ToString(pDrCli["CHCONJNOME"]);
            retorno.DadosConjuge.CPFConjuge = Convert.ToString(pDrCli["CHCONJCPF"]);
            retorno.DadosConjuge.RGConjuge = Convert.ToString(pDrCli["CHCONJRG"]);
            retorno.DadosConjuge.DataNascimentoConjuge = Convert.ToDateTime(pDrCli["CHCONJDTNASC"]);
            retorno.DadosConjuge.RendaConjuge = Convert.ToDouble(pDrCli["CHCONJRENDA"]);

            retorno.DadosCliente.Email = Convert.ToString(pDrCli["CHEMAIL"]);
            retorno.DadosCliente.RamoAtividade = Convert.ToString(pDrCli["CHRAMOATIV"]);
            retorno.DadosCliente.TipoInstalacao = DML.TiposConsig.ConverterTipoInstalacao(Convert.ToInt32(pDrCli["CHTIPOINST"]));
            retorno.DadosCliente.DadosCadastro.DataDeCadastro = Convert.ToDateTime(pDrCli["CHDTCAD"]);
            retorno.DadosCliente.DadosCadastro.UsuarioInclusao = Convert.ToString(pDrCli["CHUSUCAD"]);
            retorno.DadosCliente.DadosCadastro.DataDeAlteracao = Convert.ToDateTime(pDrCli["CHDTALT"]);
            retorno.DadosCliente.DadosCadastro.UsuarioAlteracao = Convert.ToString(pDrCli["CHUSUALT"]);

            return retorno;
        }

        /// <summary>
        /// Inserts a profession and returns the value the procedure writes into the trailing 0
        /// slot. In the array, pIdExterno comes before pCodigo, the reverse of the parameter list;
        /// callers are unaffected, but the array must stay in this order. Both values default to
        /// empty strings when omitted.
        /// </summary>
        public Int32 IncluirProfissao(Int32 pNaturezaOcupacao, String pDescricao, String pCodigo = "", String pIdExterno = "")
        {

            Object[] param = new Object[] { pNaturezaOcupacao, pDescricao, pIdExterno, pCodigo, 0 };

            AcessoTabelasJD.ExecutarRequisicao(DispatcherCliente.PROC_PROFISSAO_INCLUIR, ref param);

            return Convert.ToInt32(param[param.Length - 1]);
        }



        /// <summary>
        /// Reads a profession by code and maps the first row through Preencher, with DBNull.Value
        /// filling the second slot of the array. Returns null when the first table has no rows.
        /// </summary>
        public Interfaces.Models.IProfissao ConsultarProfissao(Int32 pCodigoProfissao)
        {
            Object[] param = new Object[] { pCodigoProfissao, DBNull.Value };

            DataSet ds = AcessoTabelasJD.ObterRegistros(DispatcherCliente.PROC_PROFISSAO_CONSULTAR, ref param);
            
            if (ds.Tables[0].Rows.Count <= 0)
                return null;

            return this.Preencher(ds.Tables[0].Rows[0]);
        }

        /// <summary>
        /// Sends client code, CEP and number together with the new latitude and longitude, all as
        /// given. The values are not passed through TratarValoresNulos.
        /// </summary>
        public void AlterarEnderecoLatLgn(Int32 pCodigoCliente, String pCep, String pNumero, String pLatitude, String pLongitude)
        {
            Object[] param = new Object[] { pCodigoCliente, pCep, pNumero, pLatitude, pLongitude
                                   };

            AcessoTabelasJD.ExecutarRequisicao(DispatcherCliente.PROC_CLIENTE_ENDERECO_ALTERAR_LATLGN, ref param);

        }
        /// <summary>
        /// Sends client, proposal and user codes plus the current local time, after passing the
        /// array through TratarValoresNulos. Nothing is read back from the array.
        /// </summary>
        public void ValidarCadastroCliente(int pCodigoCliente, int pNumeroProposta, int pCodigoUsuario)
        {
            Object[] param = { pCodigoCliente, pNumeroProposta, pCodigoUsuario, DateTime.Now };
            param = TratarValoresNulos(param);

            AcessoTabelasJD.ExecutarRequisicao(PROC_CLIENTE_VALIDAR_CADASTRO, ref param);
        }

        /// <summary>
        /// Never returns false. When the procedure call returns 1, it throws an Exception whose
        /// message says the cell number exceeds the limit allowed per CPF; any other result returns
        /// true. Callers therefore take a return as permission and must catch the exception to
        /// handle refusal.
        /// </summary>
        public Boolean PermiteAlterarCliente(String pCPF, String pDDD, String pCelular, String pEmail)
        {
            Object[] param = { pCPF, pDDD, pCelular, pEmail };

            if (AcessoTabelasJD.ExecutarRequisicao(PROC_CLIENTE_PERMITE_ALTERACAO, ref param) == 1)
                throw new Exception("Nº do Celular excede o limite permitido por CPF!");

            return true;
        }

        /// <summary>
        /// Adds a history entry for a client with the acting user's code and the current local
        /// time. Nothing is read back.
        /// </summary>
        public void IncluirHistoricoCliente(int pCodigoCliente, int pCodigoUsuario)
        {
            Object[] parametros = { pCodigoCliente, pCodigoUsuario, DateTime.Now };
            AcessoTabelasJD.ExecutarRequisicao(PROC_CLIENTE_HISTORICO_INCLUIR, ref parametros);
        }

        /// <summary>
        /// Reads the client's history and maps the first row with PreencherDataSetClienteHistorico,
        /// or returns null when there is none. Which row comes first depends on the procedure's
        /// ordering.
        /// </summary>
        public DML.Cliente ConsultarHistoricoCliente(int pCodigoCliente)
        {
            DML.Cliente retorno = null;
            Object[] param = new Object[] { pCodigoCliente };

            DataSet ds = AcessoTabelasJD.ObterRegistros(DispatcherCliente.PROC_CLIENTE_HISTORICO_CONSULTAR, ref param);


            if (ds.Tables[0].Rows.Count > 0)
                retorno = this.PreencherDataSetClienteHistorico(ds.Tables[0].Rows[0]);

            return retorno;
        }

        /// <summary>
        /// Returns QTDE_PROPOSTAS from the first row for the given cell number, or 0 when no row
        /// comes back. Example: a row with QTDE_PROPOSTAS = 3 gives 3, and an empty first table
        /// gives 0, the same as a row holding 0.
        /// </summary>
        public Int32 ConsultarQtdePropostasAtivasCelular(String pCelular)
        {
            Object[] parametros = { pCelular };

            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_CLIENTE_PROPOSTAS_ATIVAS_CELULAR_CONSULTAR, ref parametros);

            if (ds.Tables[0].Rows.Count > 0)
                return Convert.ToInt32(ds.Tables[0].Rows[0]["QTDE_PROPOSTAS"]);

            return 0;
        }

        /// <summary>
        /// Maps a profession row into DML.Profissao, which ConsultarProfissao returns as
        /// IProfissao. PFCODCLASSE goes through the same ConverterNaturezaOcupacao used for client
        /// rows.
        /// </summary>
        private DML.Profissao Preencher(DataRow dr) =>
            new DML.Profissao {
                Id = Convert.ToInt32(dr["PFCODPROF"]),
                NaturezaOcupacao = DML.TiposConsig.ConverterNaturezaOcupacao(Convert.ToInt32(dr["PFCODCLASSE"])),
                Codigo = Convert.ToString(dr["PFCODIGO"]),
                Descricao = Convert.ToString(dr["PFDESCRICAO"]),
                IdExterno = Convert.ToString(dr["PFIDEXT"])
            };

    }
}
