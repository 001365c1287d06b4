/*
 * Saves and loads proponents, held as Cliente objects, through stored procedures.
 * IncluirProponente inserts the main record, takes the new proponent code from the last parameter
 * slot, then inserts each phone under that code with its own call. ConsultarProponente_Codigo
 * reads the main row and, only when one exists, the phone rows, and hands both to
 * PreencherDataSetProponente to build the Cliente.
 */
using System;
using System.Data;
using IXTEREN.Consig.DML;
using IXTEREN.Util;

namespace IXTEREN.Consig.DAL
{
    internal class DispatcherProponente : DispatcherBaseJD
    {
        private const string PROC_PROPONENTE_INCLUIR                = "IXTEREN_SP_PROPONENTE_INCLUIR_V2";
        private const string PROC_PROPONENTE_TELEFONE_INCLUIR       = "IXTEREN_SP_PROPONENTE_TELEFONEINCLUIR";
        private const string PROC_PROPONENTE_TELEFONE_EXCLUIR       = "IXTEREN_SP_PROPONENTE_TELEFONEEXCLUIR";
        private const string PROC_PROPONENTE_TELEFONE_CONSULTAR_CODIGO = "IXTEREN_SP_PROPONENTE_TELEFONECONSULTA_CODIGO";
        private const string PROC_PROPONENTE_CONSULTAR_CODIGO       = "IXTEREN_SP_PROPONENTECONSULTA_CODIGO";

        #region Metodos Puplic
        /// <summary>
        /// Inclui proponente na base de dados
        /// </summary>
        /// <param name="pCli"></param>
        public Int32 IncluirProponente(Cliente pCli)
        {
            // Starts at 0 and sits in the last array slot, where the include procedure writes the
            // new proponent code.
            Int32 codigoProponente = 0;
            object[] parametros = {
                                    pCli.CodigoCliente,
                                    pCli.DadosCliente.NomeCliente,
                                    pCli.DadosCliente.CPF,
                                    pCli.DadosCliente.DataNascimento,
                                    pCli.DadosCliente.DadosEmpresa.NumeroBeneficio,
                                    pCli.DadosCliente.Email,
                                    pCli.DadosCliente.DadosCadastro.UsuarioInclusao,
                                    codigoProponente
                                  };
             AcessoTabelasJD.ExecutarRequisicao(PROC_PROPONENTE_INCLUIR, ref parametros);
            // The phone inserts below need this code, so they can run only after the main insert
            // has returned it.
            codigoProponente = Convert.ToInt32(parametros[parametros.Length - 1]);

            //Cria os Telefones
            if (pCli.DadosCliente.Telefones != null)
            {
                // Each phone is its own ExecutarRequisicao call, with type and operator converted
                // to codes by TiposConsig. A null Telefones skips this step, and the proponent is
                // saved without phones.
                foreach (Telefone telefone in pCli.DadosCliente.Telefones)
                {
                    parametros = new object[]
                                    { 
                                        codigoProponente,
                                        TiposConsig.ConverterTipoTelefone(telefone.TipoTelefone),
                                        telefone.DDD,
                                        telefone.NumeroTelefone,
                                        TiposConsig.ConverterTipoOperadora(telefone.Operadora)
                                   };
                    AcessoTabelasJD.ExecutarRequisicao(PROC_PROPONENTE_TELEFONE_INCLUIR, ref parametros);
                }
            }

            return codigoProponente;
        }

        /// <summary>
        /// Retorna um proponente pelo código do proponente
        /// </summary>
        /// <param name="pCodigoProponente"></param>
        public Cliente ConsultarProponente_Codigo(Int32 pCodigoProponente)
        {
	        Cliente oCli  = null;
            object[] parametros = { pCodigoProponente };
            DataSet dsProp = AcessoTabelasJD.ObterRegistros(PROC_PROPONENTE_CONSULTAR_CODIGO, ref parametros);
            // Phones are queried only once the proponent row exists. With no row the method
            // returns null and makes no second call.
            if (dsProp.Tables[0].Rows.Count > 0)
            {
                parametros = new object[] { pCodigoProponente };
                DataSet dsFone = AcessoTabelasJD.ObterRegistros(PROC_PROPONENTE_TELEFONE_CONSULTAR_CODIGO, ref parametros);
                oCli = PreencherDataSetProponente(dsProp.Tables[0].Rows[0], dsFone);
            }
	        return oCli;
        }
        #endregion

        #region --- Métodos Auxiliares ---

        /// <summary>
        /// Preenche um Objeto do Tipo Proponente (Cliente)
        /// </summary>
        /// <param name="pDrCli"></param>
        /// <param name="pDsFone"></param>
        private Cliente PreencherDataSetProponente(DataRow pDrCli, DataSet pDsFone)
        {
            Cliente oCli = new Cliente();

            #region --- DADOS DO PROPONENTE ---
            oCli.CodigoProponente = Convert.ToInt32(pDrCli["PCCODPROP"]);
            oCli.CodigoCliente = Convert.ToInt32(pDrCli["PCCODCLI"]);
            oCli.DadosCliente.NomeCliente = Convert.ToString(pDrCli["PCNOMECLI"]);
            // Person type is always set to individual (PessoaFisica), whatever the row holds.
            oCli.DadosCliente.TipoPessoa = Padrao.DML.Tipos.TipoPessoa.PessoaFisica;
            oCli.DadosCliente.CPF = Convert.ToString(pDrCli["PCCPF"]);
            oCli.DadosCliente.DataNascimento = Convert.ToDateTime(pDrCli["PCDTNASC"]);
            oCli.DadosCliente.DadosEmpresa.NumeroBeneficio = Convert.ToString(pDrCli["PCNRBENEF"]);
            oCli.DadosCliente.Email = Convert.ToString(pDrCli["PCEMAIL"]);
            oCli.DadosCliente.DadosCadastro.DataDeCadastro = Convert.ToDateTime(pDrCli["PCDTCAD"]);
            oCli.DadosCliente.DadosCadastro.UsuarioInclusao = Convert.ToString(pDrCli["PCUSUCAD"]);
            #endregion

            #region --- DADOS DO(S) TELEFONE(S) ---
            // A null phone DataSet, no tables or no rows leave Telefones as the new Cliente
            // created it.
            if (pDsFone != null)
            {
                if (pDsFone.Tables.Count > 0)
                {
                    if (pDsFone.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow drFone in pDsFone.Tables[0].Rows)
                        {
                            Telefone oFone = new Telefone();
                            // The stored numeric codes are turned back into enums by TiposConsig,
                            // the reverse of the conversion used when phones are inserted.
                            oFone.TipoTelefone = TiposConsig.ConverterTipoTelefone(Convert.ToInt32(drFone["PTTPTEL"]));
                            oFone.DDD = Convert.ToString(drFone["PTDDD"]);
                            oFone.NumeroTelefone = Convert.ToString(drFone["PTFONE"]);
                            oFone.Operadora = TiposConsig.ConverterTipoOperadora(Convert.ToInt32(drFone["PTOPERADORA"]));

                            oCli.DadosCliente.Telefones.Add(oFone);
                        }
                    }
                }
            }
            #endregion

            return oCli;
        }
        #endregion
    }
}
