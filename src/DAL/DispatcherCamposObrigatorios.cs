/*
 * Reads and writes the required-field lists for client registration through stored procedures. A
 * list is identified by ID and NumeroSequencial. Its header comes from one procedure and its
 * fields come from another, each field with Obrigatorio and Exibir flags stored as "S" or "N", and
 * ConsultarCampoObrigatorio combines the two. The include methods that return an int read it from
 * the last slot of the argument array after ExecutarRequisicao runs. The list queries return an
 * empty collection when there are no rows, while the single-item query returns null.
 */
using IXTEREN.Acesso;
using IXTEREN.Consig.DML;
using System;
using System.Data;

namespace IXTEREN.Consig.DAL
{
    /// <summary>
    /// Dispatcher para acesso a campos obrigatorios
    /// </summary>
    internal class DispatcherCamposObrigatorios : DispatcherBaseJD
    {
        #region Nome de Procedures

        private const string PROC_CAMPOS_DISPONIVEIS_LISTA = "IXTEREN_SP_CAMPOS_DISPONIVEIS_LISTA";
        private const string PROC_CAMPOS_OBRIGATORIOS_LISTA = "IXTEREN_SP_CAMPOS_OBRIGATORIOS_LISTA";
        private const string PROC_CAMPOS_OBRIGATORIOS_CONSULTAR = "IXTEREN_SP_CAMPOS_OBRIGATORIOS_CONSULTAR";
        private const string PROC_CAMPOS_OBRIGATORIOS_INCLUIR = "IXTEREN_SP_CAMPOS_OBRIGATORIOS_INCLUIR";
        /// <summary>
        /// The detail consult and include procedures carry the Obrigatorio and Exibir flags handled
        /// further down.
        /// </summary>
        private const string PROC_CAMPOS_OBRIGATORIOS_DETALHES_CONSULTAR = "IXTEREN_SP_CAMPOS_OBRIGATORIOS_DETALHES_CONSULTAR_V2";
        private const string PROC_CAMPOS_OBRIGATORIOS_DETALHES_INCLUIR = "IXTEREN_SP_CAMPOS_OBRIGATORIOS_DETALHES_INCLUIR_V2";
        private const string PROC_CAMPOS_OBRIGATORIOS_DETALHES_EXCLUIR = "IXTEREN_SP_CAMPOS_OBRIGATORIOS_DETALHES_EXCLUIR";
        private const string PROC_CAMPOS_OBRIGATORIOS_HIST_INCLUIR = "IXTEREN_SP_CAMPOS_OBRIGATORIOS_HIST_INCLUIR";
        private const string PROC_CAMPOS_OBRIGATORIOS_DETALHES_HIST_INCLUIR = "IXTEREN_SP_CAMPOS_OBRIGATORIOS_DETALHES_HIST_INCLUIR";

        #endregion

        /// <summary>
        /// Consultar a lista de campos cadastrais disponíveis para escolha
        /// </summary>
        /// <returns><see cref="CamposDisponiveis"/></returns>
        public CamposDisponiveis ConsultarListaCamposDisponiveis()
        {
            // The procedure takes no parameters, so an empty array is passed.
            object[] args = { };

            var registros = AcessoTabelasJD.ObterRegistros(
               PROC_CAMPOS_DISPONIVEIS_LISTA,
               ref args);

            var lista = new CamposDisponiveis();
            // Tables[0] is read without checking Tables.Count, so this requires the procedure to
            // return a result table. With no rows, the empty list is returned.
            if (registros.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in registros.Tables[0].Rows)
                {
                    lista.Add(PreencherDataSetCamposDisponiveis(dr));
                }
            }

            return lista;
        }

        /// <summary>
        /// Consultar a lista dos campos obrigatórios (todos, indifente do N.º sequencial ou versão)
        /// </summary>
        /// <returns><see cref="CamposObrigatorios"/></returns>
        public CamposObrigatorios ConsultarListaCamposObrigatorios()
        {
            object[] args = { };

            var registros = AcessoTabelasJD.ObterRegistros(
               PROC_CAMPOS_OBRIGATORIOS_LISTA,
               ref args);

            var lista = new CamposObrigatorios();
            // Same pattern as the list above: an empty CamposObrigatorios when no rows come back.
            if (registros.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in registros.Tables[0].Rows)
                {
                    lista.Add(PreencherDataSetCampoObrigatorio(dr));
                }
            }

            return lista;
        }

        /// <summary>
        /// Incluir/Alterar as lista de campos obrigatórios
        /// </summary>
        /// <returns>ID inserido</returns>
        public int IncluirCamposObrigatorios(string pNome, string pLoginUsuario)
        {
            // DateTime.Now is the local clock of the process at the call. The trailing 0 fills the
            // last parameter slot, which is read back after the call.
            object[] args = { pNome, pLoginUsuario, DateTime.Now, 0 };

            AcessoTabelasJD.ExecutarRequisicao(PROC_CAMPOS_OBRIGATORIOS_INCLUIR, ref args);

            // Returns whatever ExecutarRequisicao left in the last slot of args. If nothing was
            // written back there, the result is the initial 0.
            return Convert.ToInt32(args[args.Length - 1]);
        }

        /// <summary>
        /// Excluir a lista dos campos obrigatórios (detalhes)
        /// </summary>
        public void ExcluirCamposObrigatoriosDetalhes(int pID, int pNumeroSequencial)
        {
            // Keyed by both ID and sequence number, so only the details of that one version are
            // targeted.
            object[] args = { pID, pNumeroSequencial };

            AcessoTabelasJD.ExecutarRequisicao(PROC_CAMPOS_OBRIGATORIOS_DETALHES_EXCLUIR, ref args);
        }

        /// <summary>
        /// Incluir os itens (campos) da lista de campos Obrigatórios
        /// </summary>
        public void IncluirCamposObrigatoriosDetalhes(int pID, int pNumeroSequencial, string pNomeCampo, bool pObrigatorio, bool pExibir)
        {
            // Flags are sent as "S" or "N". For example, pObrigatorio true with pExibir false
            // sends "S" and "N", which PreencherDataSetCamposDetalhesDisponiveis turns back into
            // true and false.
            object[] args = { pID, pNumeroSequencial, pNomeCampo, pObrigatorio ? "S" : "N", pExibir ? "S" : "N" };

            AcessoTabelasJD.ExecutarRequisicao(PROC_CAMPOS_OBRIGATORIOS_DETALHES_INCLUIR, ref args);
        }

        /// <summary>
        /// Consultar uma lista de campos obrigatórios com seus campos
        /// </summary>
        /// <returns><see cref="CampoObrigatorio"/></returns>
        public CampoObrigatorio ConsultarCampoObrigatorio(int pID, int pNumeroSequencial)
        {
            object[] args = { pID, pNumeroSequencial };

            var registros = AcessoTabelasJD.ObterRegistros(
               PROC_CAMPOS_OBRIGATORIOS_CONSULTAR,
               ref args);

            // Stays null when the list has no header row, and in that case no detail query is
            // made.
            CampoObrigatorio campoObrigatorio = null;
            if (registros.Tables[0].Rows.Count > 0)
            {
                campoObrigatorio = new CampoObrigatorio();
                // Only the first row is mapped. The fields are then loaded by a second procedure
                // call with the same ID and sequence number.
                campoObrigatorio = PreencherDataSetCampoObrigatorio(registros.Tables[0].Rows[0]);
                campoObrigatorio.CamposDisponiveis = ConsultarCamposDisponiveis(pID, pNumeroSequencial);
            }

            return campoObrigatorio;
        }

        /// <summary>
        /// Consultar os campos disponiveis para exibir na lista (detalhes)
        /// </summary>
        public CamposDisponiveis ConsultarCamposDisponiveis(int pID, int pNumeroSequencial)
        {
            object[] args = { pID, pNumeroSequencial };

            var registros = AcessoTabelasJD.ObterRegistros(
               PROC_CAMPOS_OBRIGATORIOS_DETALHES_CONSULTAR,
               ref args);

            // Empty, not null, when the list has no detail rows.
            var lista = new CamposDisponiveis();
            if (registros.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in registros.Tables[0].Rows)
                {
                    lista.Add(PreencherDataSetCamposDetalhesDisponiveis(dr));
                }
            }

            return lista;
        }

        /// <summary>
        /// Dados dos campos obrigatórios (Tabela 1)
        /// </summary>
        public CampoObrigatorio PreencherDataSetCampoObrigatorio(DataRow dr)
        {
            // There is no DBNull check, so a null COID or CONRSEQ throws InvalidCastException.
            return new CampoObrigatorio
            {
                ID = Convert.ToInt32(dr["COID"]),
                NumeroSequencial = Convert.ToInt32(dr["CONRSEQ"]),
                Nome = Convert.ToString(dr["CONOME"])
            };
        }

        /// <summary>
        /// Dados dos campos cadastrais 
        /// </summary>
        public CampoCadCliente PreencherDataSetCamposDisponiveis(DataRow dr)
        {
            // Reads only name and description, so the flag properties keep their defaults.
            return new CampoCadCliente
            {
                NomeCampo = Convert.ToString(dr["CDNOMECAMPO"]),
                DescricaoCampo = Convert.ToString(dr["CDDSCCAMPO"])
            };
        }
        
        /// <summary>
        /// Dados dos campos detalhes
        /// </summary>
        public CampoCadCliente PreencherDataSetCamposDetalhesDisponiveis(DataRow dr)
        {
            // A flag is true only for exactly "S". "N", any other text and DBNull (which
            // Convert.ToString turns into an empty string) all give false.
            return new CampoCadCliente
            {
                NomeCampo = Convert.ToString(dr["CDNOMECAMPO"]),
                DescricaoCampo = Convert.ToString(dr["CDDSCCAMPO"]),
                Obrigatorio = Convert.ToString(dr["CDOBRIGATORIO"]) == "S",
                Exibir = Convert.ToString(dr["CDEXIBIR"]) == "S"
            };
        }

        /// <summary>
        /// Incluir o Historico dos campos obrigatórios
        /// </summary>
        /// <returns>ID inserido</returns>
        public int IncluirHistoricoCamposObrigatorios(int pID, int pNrSeq, DateTime pDataAlt, string pLoginUsuario)
        {
            // pDataAlt comes from the caller, unlike IncluirCamposObrigatorios, which uses
            // DateTime.Now. The trailing 0 is the slot the returned number is read from.
            object[] args = { pID, pNrSeq, pDataAlt, pLoginUsuario, 0 };

            AcessoTabelasJD.ExecutarRequisicao(PROC_CAMPOS_OBRIGATORIOS_HIST_INCLUIR, ref args);

            // Read back the same way as in IncluirCamposObrigatorios, giving 0 if the slot was not
            // written.
            return Convert.ToInt32(args[args.Length - 1]);
        }

        /// <summary>
        /// Incluir o Historico dos campos obrigatórios (Detalhes)
        /// </summary>
        public void IncluirHistoricoCamposObrigatoriosDetalhes(int pID, int pNrSeq, int pNrSeqHist)
        {
            // Only the three numbers are sent, and no field names or flags are passed.
            object[] args = { pID, pNrSeq, pNrSeqHist };

            AcessoTabelasJD.ExecutarRequisicao(PROC_CAMPOS_OBRIGATORIOS_DETALHES_HIST_INCLUIR, ref args);
        }
    }
}
