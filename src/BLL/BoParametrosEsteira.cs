/*
 * Business-layer entry point for esteira parameters, delegating each operation to a new
 * DispatcherParametrosEsteira per call. Only saving is transactional: it enlists the dispatcher in
 * a DispatcherTransacionalJD, may delete the current record, inserts the header and its activity
 * links, then commits, rolling back and rethrowing with a message on any failure. Delete and query
 * methods are plain pass-throughs with no transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;

using IXTEREN.Consig.DML;
using IXTEREN.Consig.DAL;
using static IXTEREN.Consig.DML.TiposConsig;

namespace IXTEREN.Consig.BLL
{
	public class BoParametrosEsteira
	{
		public void IncluirParametrosEsteira(Int32 pIDEsteira, Int32 pCodigoEsteira, String pNomeRegra, Int32 pDiasAtividade, String pUsuarioEsteira, TipoAcaoEsteira pAcaoEsteira, List<Int32> pAtividadesEsteira, String pLoginCadastro)
		{
			DispatcherParametrosEsteira vConsig = new DispatcherParametrosEsteira();
			DispatcherTransacionalJD vTrans = new DispatcherTransacionalJD();

			vTrans.AddDispatcher(vConsig);

			vTrans.BeginTrans();

			try
			{
				// An update is done as delete-then-insert, so a positive ID is removed first; zero
				// or negative means a fresh insert.
				if (pIDEsteira > 0)
				{
					vConsig.ExcluirParametrosEsteira(pIDEsteira, pLoginCadastro);
				}

				// The returned ID overwrites the parameter so the activity rows below link to the
				// newly inserted record rather than the deleted one.
				pIDEsteira = vConsig.IncluirParametrosEsteira(pCodigoEsteira, pNomeRegra, pDiasAtividade, pUsuarioEsteira, pAcaoEsteira, pLoginCadastro);

				// A null list throws here, inside the try, so the header insert is rolled back
				// too.
				foreach (Int32 vAtividade in pAtividadesEsteira)
				{
					vConsig.IncluirParametrosEsteiraAtividades(pIDEsteira, vAtividade);
				}

				vTrans.Commit();
			}
			catch (Exception er)
			{
				vTrans.Rollback();
				throw new Exception("Erro no cadastro dos Parâmetros da Esteira: " + er.Message);
			}
		}

		public void ExcluirParametrosEsteira(Int32 pIDEsteira, String pLoginUsuario)
		{
			DispatcherParametrosEsteira vConsig = new DispatcherParametrosEsteira();

			vConsig.ExcluirParametrosEsteira(pIDEsteira, pLoginUsuario);
		}

		public ParametrosEsteira ConsultarListaParametrosEsteira()
		{
			DispatcherParametrosEsteira vConsig = new DispatcherParametrosEsteira();

			return vConsig.ConsultarListaParametrosEsteira();
		}

		public ParametroEsteira ConsultarParametroEsteira(Int32 pIDEsteira)
		{
			DispatcherParametrosEsteira vConsig = new DispatcherParametrosEsteira();

			return vConsig.ConsultarParametroEsteira(pIDEsteira);
		}

		public List<int> ConsultarAtividadesParametroEsteira(Int32 pIDEsteira)
		{
			DispatcherParametrosEsteira vConsig = new DispatcherParametrosEsteira();

			return vConsig.ConsultarAtividadesParametroEsteira(pIDEsteira);
		}

		public DataSet ConsultarPropostasParadasEsteiras()
		{
			DispatcherParametrosEsteira vConsig = new DispatcherParametrosEsteira();

			return vConsig.ConsultarPropostasParadasEsteiras();
		}
	}
}
