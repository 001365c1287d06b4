/*
 * Stores, clears and looks up an employer's staff records through three stored procedures, passing
 * positional object arrays by ref to AcessoTabelasJD. A lookup maps only the first returned row
 * with PreencherDataSetFuncionario, and deletion works per employer, removing all of its staff in
 * one call.
 */
using IXTEREN.Consig.DML;
using System;
using static IXTEREN.Consig.DAL.DispatcherBaseJD;

namespace IXTEREN.Consig.DAL
{
    internal class DispatcherEmpregadorFuncionarios : DispatcherBaseJD
    {
        private const string PROC_EMPREGADOR_FUNCIONARIOS_INCLUIR = "IXTEREN_SP_EMPREGADOR_FUNCIONARIOS_INCLUIR";
        private const string PROC_EMPREGADOR_FUNCIONARIOS_EXCLUIR = "IXTEREN_SP_EMPREGADOR_FUNCIONARIOS_EXCLUIR";
        private const string PROC_EMPREGADOR_FUNCIONARIOS_CONSULTAR = "IXTEREN_SP_EMPREGADOR_FUNCIONARIOS_CONSULTAR";

        /// <summary>
        /// Inserts one employee row. The first slot is DateTime.Now, taken in local time when the
        /// call runs, followed by pIDArq and the remaining parameters in declaration order, so the
        /// procedure receives one more value than this method takes.
        /// </summary>
        public void IncluirFuncionario(int pIDArq, int pCodigoEmpregador, int pCodigoOrgao, string pCPF, string pMatricula, string pNome, DateTime pDataNascimento,
                                       string pCEP, string pLogradouro, string pLogradouroNR, string pComplemento, string pBairro, string pCidade, string pUF,
                                       string pDDDCEL, string pFoneCEL, string Banco, string pAgencia, string pConta, string pContaDV, double Renda, double MargemDisponivel)
        {
            object[] vParms = { DateTime.Now,
                     pIDArq,
                     pCodigoEmpregador,
                     pCodigoOrgao,
                     pCPF,
                     pMatricula,
                     pNome,
                     pDataNascimento,
                     pCEP,
                     pLogradouro,
                     pLogradouroNR,
                     pComplemento,
                     pBairro,
                     pCidade,
                     pUF,
                     pDDDCEL,
                     pFoneCEL,
                     Banco,
                     pAgencia,
                     pConta,
                     pContaDV,
                     Renda,
                     MargemDisponivel
            };

            AcessoTabelasJD.ExecutarRequisicao(PROC_EMPREGADOR_FUNCIONARIOS_INCLUIR, ref vParms);
        }

        /// <summary>
        /// Deletes every employee row of the employer in a single call; no per-employee delete
        /// exists here.
        /// </summary>
        public void ExcluirFuncionarios(int pCodigoEmpregador)
        {
            object[] vParms = { pCodigoEmpregador };

            AcessoTabelasJD.ExecutarRequisicao(PROC_EMPREGADOR_FUNCIONARIOS_EXCLUIR, ref vParms);
        }

        /// <summary>
        /// Matches on employer, organ code, CPF and registration together. Only the first row is
        /// mapped, and null means no match.
        /// </summary>
        public EmpregadorFuncionario ConsultarFuncionario(int pCodigoEmpregador, int pCodigoOrgao, string pCPF, string pMatricula)
        {
            object[] vParms = { pCodigoEmpregador, pCodigoOrgao, pCPF, pMatricula };

            var vDsFuncionario = AcessoTabelasJD.ObterRegistros(PROC_EMPREGADOR_FUNCIONARIOS_CONSULTAR, ref vParms);

            EmpregadorFuncionario vEmprFunc = null;

            if (vDsFuncionario.Tables[0].Rows.Count > 0)
            {
                vEmprFunc = PreencherDataSetFuncionario(vDsFuncionario.Tables[0].Rows[0]);
            }

            return vEmprFunc;
        }

        public EmpregadorFuncionario PreencherDataSetFuncionario(System.Data.DataRow dr)
        {
            EmpregadorFuncionario vEmprFunc = new EmpregadorFuncionario()
            {
                CodigoEmpregador = Convert.ToInt32(dr["EFCODEMPR"]),
                CodigoOrgao = Convert.ToInt32(dr["EFCODORGAO"]),
                CPF = Convert.ToString(dr["EFCPF"]),
                Matricula = Convert.ToString(dr["EFMATRICULA"]),
                Nome = Convert.ToString(dr["EFNOME"]),
                DataNascimento = Convert.ToDateTime(dr["EFDTNASC"]),
                CEP = Convert.ToString(dr["EFCEP"]),
                Logradouro = Convert.ToString(dr["EFEND"]),
                LogradouroNR = Convert.ToString(dr["EFNREND"]),
                Complemento = Convert.ToString(dr["EFCMPLTO"]),
                Bairro = Convert.ToString(dr["EFBAIRRO"]),
                Cidade = Convert.ToString(dr["EFCIDADE"]),
                UF = Convert.ToString(dr["EFUF"]),
                DDDCEL = Convert.ToString(dr["EFDDDCEL"]),
                FoneCEL = Convert.ToString(dr["EFFONECEL"]),
                Banco = Convert.ToString(dr["EFBANCO"]),
                Agencia = Convert.ToString(dr["EFAGENCIA"]),
                Conta = Convert.ToString(dr["EFCONTA"]),
                ContaDV = Convert.ToString(dr["EFCONTADV"]),
                Renda = Convert.ToDouble(dr["EFRENDA"]),
                MargemDisponivel = Convert.ToDouble(dr["EFMARGEMDISP"])
            };

            return vEmprFunc;
        }
    }
}
