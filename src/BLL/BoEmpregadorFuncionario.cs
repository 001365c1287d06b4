/*
 * Loads an employer's employee records from an import file and looks one up. IncluirFuncionarios
 * first clears the employer's existing employees unless the file is complementary, then inserts
 * each list entry tagged with the file id. ConsultarFuncionario queries by employer, orgão code,
 * CPF and matrícula.
 */
using IXTEREN.Consig.DAL;
using IXTEREN.Consig.DML;

namespace IXTEREN.Consig.BLL
{
	public class BoEmpregadorFuncionario
	{
		public void IncluirFuncionarios(int pIDArq, int pCodigoEmpregador, bool pArquivoComplementar, EmpregadorFuncionarios pListaFuncionarios)
		{
			var dspEmpregadorFuncionarios = new DispatcherEmpregadorFuncionarios();

			#region Excluir todos os funcionários
			// A complementary file adds to the current employees; any other file replaces them
			// all.
			if (!pArquivoComplementar)
				dspEmpregadorFuncionarios.ExcluirFuncionarios(pCodigoEmpregador);
			#endregion

			#region Include all the new employees
			// Each entry is inserted as is, with pIDArq and pCodigoEmpregador taken from the
			// arguments rather than from the entry.
			foreach (EmpregadorFuncionario funcionario in pListaFuncionarios)
			{
				dspEmpregadorFuncionarios.IncluirFuncionario(pIDArq, pCodigoEmpregador, 
				                                             funcionario.CodigoOrgao, funcionario.CPF,
				                                             funcionario.Matricula, funcionario.Nome, 
				                                             funcionario.DataNascimento, funcionario.CEP,
				                                             funcionario.Logradouro, funcionario.LogradouroNR, 
				                                             funcionario.Complemento, funcionario.Bairro,
				                                             funcionario.Cidade, funcionario.UF, funcionario.DDDCEL,
				                                             funcionario.FoneCEL, funcionario.Banco, funcionario.Agencia, 
				                                             funcionario.Conta, funcionario.ContaDV, 
				                                             funcionario.Renda, funcionario.MargemDisponivel);
			}
			#endregion
		}

		public EmpregadorFuncionario ConsultarFuncionario(int pCodigoEmpregador, int pCodigoOrgao, string pCPF, string pMatricula)
		{
			var dspEmpregadorFuncionarios = new DispatcherEmpregadorFuncionarios();

			return dspEmpregadorFuncionarios.ConsultarFuncionario(pCodigoEmpregador, pCodigoOrgao, pCPF, pMatricula);
		}
	}
}
