/*
 * Writes and reads retention-client records through stored procedures, keeping each client's
 * residential address in a separate table keyed by proposal number and sequence number. Inclusion
 * inserts the client first, takes the sequence number the procedure hands back, and then inserts
 * the address under that number. Consultation reverses that path: it fetches the client rows, then
 * runs one address query per row. The two private fill methods map result columns to the domain
 * objects.
 */
using System;
using IXTEREN.Consig.DML;
using System.Data;

namespace IXTEREN.Consig.DAL
{
    /// <summary>
    /// Classe de persistencia com o banco de dados para clientes de retenção da Consignado.
    /// </summary>
    /// <exception cref="ExcecaoGenerica" />
    /// <exception cref="ExcecaoPersistencia" />
    internal class DispatcherClienteRetencao : DispatcherBaseJD
    {
        #region CONSTANTES

        /// <summary>
        /// Each procedure receives a plain object array, so arguments are bound by position; every
        /// array built below must follow its procedure's parameter order exactly.
        /// </summary>
        private const string PROC_CLIENTE_RETENCAO_INCLUIR = "IXTEREN_SP_CLIENTE_RETENCAO_INCLUIR";
        private const string PROC_CLIENTE_RETENCAO_ENDERECO_INCLUIR = "IXTEREN_SP_CLIENTE_RETENCAO_ENDERECO_INCLUIR";
        private const string PROC_CLIENTE_RETENCAO_CONSULTAR = "IXTEREN_SP_CLIENTE_RETENCAO_CONSULTAR";
        private const string PROC_CLIENTE_RETENCAO_ENDERECO_CONSULTAR = "IXTEREN_SP_CLIENTE_RETENCAO_ENDERECO_CONSULTAR";

        #endregion

        /// <summary>
        /// Inlcuir dados do cliente de retenção.
        /// </summary>
        /// <param name="pCli">ClienteRetencao</param>
        /// <returns>Retorno da inclusão</returns>
        public int IncluirClienteRetencao(DML.ClienteRetencao pCli)
        {
            //Grava o cliente
            object[] parametros = {
                                        pCli.NumeroPropostaRetencao,
                                        pCli.CPF,
                                        pCli.NomeCliente,
                                        pCli.DataDeNascimento,
                                        pCli.NumeroMatricula,
                                        TiposConsig.ConverterSexo(pCli.Sexo),
                                        TiposConsig.ConverterEstadoCivil(pCli.EstadoCivil),
                                        pCli.NomePai,
                                        pCli.NomeMae,
                                        pCli.NomeRef1,
                                        pCli.DDDRef1,
                                        pCli.FoneRef1,
                                        pCli.NomeRef2,
                                        pCli.DDDRef2,
                                        pCli.FoneRef2,
                                        pCli.NomeConjuge,
                                        pCli.CPFConjuge,
                                        pCli.Email,
                                        pCli.DDDFIS,
                                        pCli.FoneFIS,
                                        pCli.DDDCOM,
                                        pCli.FoneCOM,
                                        pCli.DDDCEL,
                                        pCli.FoneCEL,
                                        pCli.CodigoUsuarioCadastro,
                                        DateTime.Now,
                                        0
                                   };
            // The array goes by ref and its final slot is read back as the new sequence number.
            // The trailing 0 therefore must stay the last element, since it only reserves that
            // output position. DateTime.Now stamps the registration time from the application
            // server clock.
            AcessoTabelasJD.ExecutarRequisicao(PROC_CLIENTE_RETENCAO_INCLUIR, ref parametros);

            //Retorno da informação de saída, inclusive número PropostaRetnção, Sequencial
            int sequencial = Convert.ToInt32(parametros[parametros.Length - 1]);

            //Inclui o endereço residencial do cliente
            parametros = new object[]
                                        {
                                            pCli.NumeroPropostaRetencao,
                                            sequencial,
                                            TiposConsig.ConverterTipoEndereco(TiposConsig.TipoEndereco.Residencial),
                                            pCli.EnderecoResidencial.CEP,
                                            pCli.EnderecoResidencial.Logradouro,
                                            pCli.EnderecoResidencial.Numero,
                                            pCli.EnderecoResidencial.Complemento,
                                            pCli.EnderecoResidencial.Bairro,
                                            pCli.EnderecoResidencial.Cidade,
                                            pCli.EnderecoResidencial.UF
                                        };

            // The address insert pairs the proposal number with the sequence just returned and
            // always records the type as residential. EnderecoResidencial must be non-null, and
            // the client row has already been sent by the time this array is built.
            AcessoTabelasJD.ExecutarRequisicao(PROC_CLIENTE_RETENCAO_ENDERECO_INCLUIR, ref parametros);

            // Together with NumeroPropostaRetencao, this sequence number is what
            // ConsultarClienteRetencao needs to find the client again.
            return sequencial;
        }

        /// <summary>
        /// Consultar dados do cliente de retenção
        /// </summary>
        /// <param name="pNumeroPropostaRetencao">Número da proposta de retençao</param>
        /// <param name="pSequencial">Número sequencial do cliente</param>
        /// <returns>Dados do cliente de retenção</returns>
        public DML.ClientesRetencao ConsultarClienteRetencao(int pNumeroPropostaRetencao, int pSequencial)
        {
            // Both keys go to the client procedure, but the address lookups below use each
            // returned row's CRNRSEQ, not pSequencial.
            object[] parametros = { pNumeroPropostaRetencao, pSequencial };

            DataSet dsRetorno = AcessoTabelasJD.ObterRegistros(PROC_CLIENTE_RETENCAO_CONSULTAR, ref parametros);

            // The collection is created before any check, so a null DataSet or zero rows yields an
            // empty collection, never null.
            DML.ClientesRetencao clientesRetencao = new DML.ClientesRetencao();

            if (dsRetorno != null && dsRetorno.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow drCliRetencao in dsRetorno.Tables[0].Rows)
                {
                    //Preenche os dados do cliente de retenção
                    clientesRetencao.Add(PreencherDataSetClienteRetencao(drCliRetencao));

                    //Consulta e preenche os dados do endereço do cliente
                    parametros = new object[] { pNumeroPropostaRetencao, Convert.ToInt32(drCliRetencao["CRNRSEQ"]) };
                    // Addresses are fetched row by row, so N client rows cost N + 1 procedure
                    // calls in total.
                    DataSet dsRetornoEnd = AcessoTabelasJD.ObterRegistros(PROC_CLIENTE_RETENCAO_ENDERECO_CONSULTAR, ref parametros);

                    if (dsRetornoEnd != null && dsRetornoEnd.Tables[0].Rows.Count > 0)
                    {
                        // Count - 1 targets the client added at the top of this iteration, and
                        // only the first address row is used. A client with no address row keeps
                        // whatever EnderecoResidencial the ClienteRetencao constructor leaves.
                        clientesRetencao[clientesRetencao.Count - 1].EnderecoResidencial = PreencherDataSetEnderecoClienteRetencao(dsRetornoEnd.Tables[0].Rows[0]);
                    }
                }
            }

            return clientesRetencao;
        }

        #region PRIVATE

        /// <summary>
        /// Maps one client row to a ClienteRetencao. Convert.ToString turns a DBNull column into an
        /// empty string, but Convert.ToInt32 and Convert.ToDateTime throw InvalidCastException on
        /// DBNull, so the numeric and date columns must be filled in every returned row.
        /// </summary>
        private DML.ClienteRetencao PreencherDataSetClienteRetencao(DataRow dr)
        {
            DML.ClienteRetencao clienteRetencao = new DML.ClienteRetencao();

            clienteRetencao.NumeroPropostaRetencao = Convert.ToInt32(dr["CRNRPROPRT"]);
            clienteRetencao.Sequencial = Convert.ToInt32(dr["CRNRSEQ"]);
            clienteRetencao.CPF = Convert.ToString(dr["CRCPF"]);
            clienteRetencao.NomeCliente = Convert.ToString(dr["CRNOMECLI"]);
            // The birth date is kept as a day/month/year string, and the slash in the format is
            // replaced by the current culture's date separator. This string form is what
            // IncluirClienteRetencao sends back on insert.
            clienteRetencao.DataDeNascimento = Convert.ToDateTime(dr["CRDTNASC"]).ToString("dd/MM/yyyy");
            clienteRetencao.NumeroMatricula = Convert.ToString(dr["CRNRMATR"]);
            // Sex and marital status go through the same TiposConsig converter names as the
            // insert, here turning stored codes back into domain values.
            clienteRetencao.Sexo = TiposConsig.ConverterSexo(Convert.ToString(dr["CRSEXO"]));
            clienteRetencao.EstadoCivil = TiposConsig.ConverterEstadoCivil(Convert.ToInt32(dr["CRESTCIV"]));
            clienteRetencao.NomePai = Convert.ToString(dr["CRNOMEPAI"]);
            clienteRetencao.NomeMae = Convert.ToString(dr["CRNOMEMAE"]);
            clienteRetencao.NomeRef1 = Convert.ToString(dr["CRREF1"]);
            clienteRetencao.DDDRef1 = Convert.ToString(dr["CRDDDREF1"]);
            clienteRetencao.FoneRef1 = Convert.ToString(dr["CRFONEREF1"]);
            clienteRetencao.NomeRef2 = Convert.ToString(dr["CRREF2"]);
            clienteRetencao.DDDRef2 = Convert.ToString(dr["CRDDDREF2"]);
            clienteRetencao.FoneRef2 = Convert.ToString(dr["CRFONEREF2"]);
            clienteRetencao.NomeConjuge = Convert.ToString(dr["CRCONJNOME"]);
            clienteRetencao.CPFConjuge = Convert.ToString(dr["CRCONJCPF"]);
            clienteRetencao.Email = Convert.ToString(dr["CREMAIL"]);
            clienteRetencao.DDDFIS = Convert.ToString(dr["CRDDDFIS"]);
            clienteRetencao.FoneFIS = Convert.ToString(dr["CRFONEFIS"]);
            clienteRetencao.DDDCOM = Convert.ToString(dr["CRDDDCOM"]);
            clienteRetencao.FoneCOM = Convert.ToString(dr["CRFONECOM"]);
            clienteRetencao.DDDCEL = Convert.ToString(dr["CRDDDCEL"]);
            clienteRetencao.FoneCEL = Convert.ToString(dr["CRFONECEL"]);
            // The registration timestamp read here is the one the insert stamped with
            // DateTime.Now.
            clienteRetencao.DataDeCadastro = Convert.ToDateTime(dr["CRDTCAD"]);
            clienteRetencao.CodigoUsuarioCadastro = Convert.ToInt32(dr["CRUSUCAD"]);

            return clienteRetencao;
        }

        /// <summary>
        /// Maps one address row. Only RETPEND, decoded through TiposConsig from an integer, throws
        /// on DBNull; the text columns become empty strings.
        /// </summary>
        private DML.Endereco PreencherDataSetEnderecoClienteRetencao(DataRow dr)
        {
            DML.Endereco enderecoClienteRetencao = new DML.Endereco();

            enderecoClienteRetencao.TipoEndereco = TiposConsig.ConverterTipoEndereco(Convert.ToInt32(dr["RETPEND"]));
            enderecoClienteRetencao.CEP = Convert.ToString(dr["RECEP"]);
            enderecoClienteRetencao.Logradouro = Convert.ToString(dr["REEND"]);
            enderecoClienteRetencao.Numero = Convert.ToString(dr["RENREND"]);
            enderecoClienteRetencao.Complemento = Convert.ToString(dr["RECMPLTO"]);
            enderecoClienteRetencao.Bairro = Convert.ToString(dr["REBAIRRO"]);
            enderecoClienteRetencao.Cidade = Convert.ToString(dr["RECIDADE"]);
            enderecoClienteRetencao.UF = Convert.ToString(dr["REUF"]);

            return enderecoClienteRetencao;
        }

        #endregion
    }
}
