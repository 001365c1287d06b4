/*
 * Reads and writes the per-line DML.ControleCapturaLote records of an imported file through four
 * stored procedures. Each public method builds a positional object array and replaces it with what
 * TratarValoresNulos returns. It then passes the array by ref, with a procedure name, to
 * AcessoTabelasJD.ObterRegistros. Inserts send the phase fields together with the captured
 * customer data, updates send the same customer data without them, and phase changes travel
 * through their own status call. Query rows come back through PreencherObjeto, which accepts
 * result sets that lack some of the columns.
 */
using IXTEREN.Util.DAL;
using System;
using System.Collections.Generic;
using System.Data;

namespace IXTEREN.Consig.DAL
{
    /// <summary>
    /// TratarValoresNulos and ValidaConteudoDataSet are called here without qualification and are
    /// not defined in this class, so they come from DispatcherBaseJD or its own bases.
    /// </summary>
    internal class DispatcherControleCapturaLote : DispatcherBaseJD
    {
        #region Procedures

        /// <summary>
        /// Each constant is the exact procedure name handed to AcessoTabelasJD. The query takes
        /// file id and line number, the status update takes five values, the insert 40 and the
        /// update 37, in the order built in this class.
        /// </summary>
        private const String PROC_CONSULTA_CONTROLE_POR_ID_ARQUIVO = "BPO_CONSIG_CTRLCAPLOTE_CONSULTAR_POR_IDARQ_V2";
        private const String PROC_ATUALIZAR_STATUS_CONTROLE = "BPO_CONSIG_CTRLCAPLOTE_ATUALIZAR_STATUS_V1";
        private const String PROC_ATUALIZAR_CONTROLE = "BPO_CONSIG_CTRLCAPLOTE_ATUALIZAR_V3";
        private const String PROC_INSERIR_CONTROLE = "BPO_CONSIG_CTRLCAPLOTE_INSERIR_V2";

        #endregion

        #region Métodos Públicos

        /// <summary>
        /// Consulta lista de controle por ID Arquivo e NumeroLínha
        /// </summary>
        /// <param name="pIdArquivo"></param>
        /// <param name="pNumeroLinha"></param>
        /// <returns></returns>
        public List<DML.ControleCapturaLote> ConsultarControlesPorIdArquivo(Int32 pIdArquivo, Int32 pNumeroLinha = 0)
        {
            // Created before the call, so the caller gets an empty list, never null, when the
            // result check fails or the table has no rows.
            List<DML.ControleCapturaLote> listaControles = new List<DML.ControleCapturaLote>();

            // The default line number 0 is sent unchanged; this code gives it no special meaning
            // of its own.
            Object[] parametros = new object[]
            {
                pIdArquivo,
                pNumeroLinha,
            };

            // Every public method in this class passes its array through TratarValoresNulos before
            // sending it.
            parametros = TratarValoresNulos(parametros);

            // The array goes by ref, so the helper may write back into it; this method reads only
            // the returned DataSet.
            DataSet dsRetorno = AcessoTabelasJD.ObterRegistros(PROC_CONSULTA_CONTROLE_POR_ID_ARQUIVO, ref parametros);
            // Rows are read only when ValidaConteudoDataSet accepts the set for table index 0;
            // otherwise the empty list from above is returned.
            if (ValidaConteudoDataSet(dsRetorno, 0))
            {
                foreach (DataRow linha in dsRetorno.Tables[0].Rows)
                {
                    // One object per row, kept in the order the procedure returned the rows.
                    listaControles.Add(PreencherObjeto(linha));
                }
            }

            return listaControles;
        }

        /// <summary>
        /// Inserir Controle Lote
        /// </summary>
        /// <param name="pControle"></param>
        public void InserirControle(DML.ControleCapturaLote pControle)
        {
            // Builds the 40 insert values, the three phase fields included.
            Object[] parametros = PreencherParametrosInserir(pControle);

            parametros = TratarValoresNulos(parametros);

            // Any returned result set is discarded; the call is made for its effect on the
            // database.
            AcessoTabelasJD.ObterRegistros(PROC_INSERIR_CONTROLE, ref parametros);
        }

        /// <summary>
        /// Atualizar Controle Lote
        /// </summary>
        /// <param name="pControle"></param>
        public void AtualizarControle(DML.ControleCapturaLote pControle)
        {
            // The update array carries no phase values; in this class those are sent only by
            // InserirControle and AtualizarStatusControle.
            Object[] parametros = PreencherParametrosAtualizar(pControle);

            parametros = TratarValoresNulos(parametros);

            // As with the insert, the DataSet returned by ObterRegistros is not read.
            AcessoTabelasJD.ObterRegistros(PROC_ATUALIZAR_CONTROLE, ref parametros);
        }

        /// <summary>
        /// Sends file id and line number, the same pair the query filters on, plus the three phase
        /// values, so a phase can change without resending the customer data.
        /// </summary>
        public void AtualizarStatusControle(Int32 pIdArquivo, Int32 pNumeroLinha, Int32 pFaseAtual, String pStatusFaseAtual, String pNomeFaseAtual)
        {
            Object[] parametros = new Object[]
            {
                pIdArquivo,
                pNumeroLinha,
                pFaseAtual,
                pStatusFaseAtual,
                pNomeFaseAtual
            };

            // Null strings for status or phase name go through the same TratarValoresNulos step as
            // the other arrays.
            parametros = TratarValoresNulos(parametros);

            AcessoTabelasJD.ObterRegistros(PROC_ATUALIZAR_STATUS_CONTROLE, ref parametros);
        }

        #endregion

        #region Métodos Privados

        /// <summary>
        /// Preenche os parametros da proceudre inserir
        /// </summary>
        /// <param name="pControle"></param>
        /// <returns></returns>
        private Object[] PreencherParametrosInserir(DML.ControleCapturaLote pControle)
        {
            // The order is fixed: file id, line number, the three phase fields, then customer,
            // address, RG, benefit, bank, contact, benefit-list key, margin, proposal number,
            // capture user, sex and income. The values carry no names, so moving one entry shifts
            // every later value into the wrong parameter.
            return new Object[]
            {
                pControle.IdArquivo,
                pControle.NumeroLinhaArquivo,
                pControle.FaseAtual,
                pControle.StatusFaseAtual,
                pControle.NomeFaseAtual ,

                pControle.NomeCliente,
                pControle.NomeMae,
                pControle.CPF,
                pControle.DataNascimento,
                pControle.CidadeNatal,
                pControle.UfNatal,
                
                pControle.EnderecoCEP,
                pControle.EnderecoLogradouro,
                pControle.EnderecoNumero,
                pControle.EnderecoComplemento,
                pControle.EnderecoBairro,
                pControle.EnderecoCidade,
                pControle.EnderecoUF,

                pControle.NumeroRG,
                pControle.DataEmissaoRG,
                pControle.OrgaoExpedidorRG,
                pControle.UfRG,

                pControle.Matricula,
                pControle.DataConcessaoBeneficio,

                pControle.TipoConta,
                pControle.NumeroBanco,
                pControle.NumeroAgencia,
                pControle.NumeroConta,
                pControle.DvConta,
                
                pControle.NumeroDDDCelular,
                pControle.NumeroCelular,
                pControle.Email,
                
                pControle.ChaveConsultaListaDeBeneficio,
                
                pControle.ValorMargem,
                pControle.ChaveConsultaMargem,
                pControle.IdConsultaMargem,
                
                pControle.NumeroProposta,
                pControle.UsuarioCaptura,

                pControle.Sexo,
                pControle.Renda
            };
        }

        /// <summary>
        /// Preenche os parametros da proceudre atualizar
        /// </summary>
        /// <param name="pControle"></param>
        /// <returns></returns>
        private Object[] PreencherParametrosAtualizar(DML.ControleCapturaLote pControle)
        {
            // This is the same sequence as PreencherParametrosInserir without FaseAtual,
            // StatusFaseAtual and NomeFaseAtual, giving 37 values. IdControle is in neither array,
            // so the only identifying values sent are file id and line number.
            return new Object[]
            {
                pControle.IdArquivo,
                pControle.NumeroLinhaArquivo,

                pControle.NomeCliente,
                pControle.NomeMae,
                pControle.CPF,
                pControle.DataNascimento,
                pControle.CidadeNatal,
                pControle.UfNatal,
                
                pControle.EnderecoCEP,
                pControle.EnderecoLogradouro,
                pControle.EnderecoNumero,
                pControle.EnderecoComplemento,
                pControle.EnderecoBairro,
                pControle.EnderecoCidade,
                pControle.EnderecoUF,

                pControle.NumeroRG,
                pControle.DataEmissaoRG,
                pControle.OrgaoExpedidorRG,
                pControle.UfRG,

                pControle.Matricula,
                pControle.DataConcessaoBeneficio,

                pControle.TipoConta,
                pControle.NumeroBanco,
                pControle.NumeroAgencia,
                pControle.NumeroConta,
                pControle.DvConta,
                
                pControle.NumeroDDDCelular,
                pControle.NumeroCelular,
                pControle.Email,
                
                pControle.ChaveConsultaListaDeBeneficio,
                
                pControle.ValorMargem,
                pControle.ChaveConsultaMargem,
                pControle.IdConsultaMargem,
                pControle.NumeroProposta,
                pControle.UsuarioCaptura,

                pControle.Sexo,
                pControle.Renda
            };
        }

        /// <summary>
        /// Preenche o objeto baseado na linha da tabela
        /// </summary>
        /// <param name="pLinha"></param>
        /// <returns></returns>
        private DML.ControleCapturaLote PreencherObjeto(DataRow pLinha)
        {
            // A column is read only if ExisteCampo finds it, so one mapper serves any result
            // shape. Absent columns fall back to 0 or String.Empty, and the three date fields fall
            // back to the date parsed from "2079-02-02". For example, a row holding only CLID and
            // CLCPF yields an object with IdControle and CPF set and every other property at its
            // fallback.
            return new DML.ControleCapturaLote()
            {
                IdControle = pLinha.ExisteCampo("CLID") ? pLinha.FieldToInt("CLID") : 0,
                IdArquivo = pLinha.ExisteCampo("CLIDARQUIVO") ? pLinha.FieldToInt("CLIDARQUIVO") : 0,
                NumeroLinhaArquivo = pLinha.ExisteCampo("CLNRLINHA") ? pLinha.FieldToInt("CLNRLINHA") : 0,
                FaseAtual = pLinha.ExisteCampo("CLNRFASE") ? pLinha.FieldToInt("CLNRFASE") : 0,
                StatusFaseAtual = pLinha.ExisteCampo("CLSTATUSFASE") ? pLinha.FieldToString("CLSTATUSFASE") : String.Empty,
                NomeFaseAtual = pLinha.ExisteCampo("CLNOMEFASE") ? pLinha.FieldToString("CLNOMEFASE") : String.Empty,

                NomeCliente = pLinha.ExisteCampo("CLNOMECLIENTE") ? pLinha.FieldToString("CLNOMECLIENTE") : String.Empty,
                NomeMae = pLinha.ExisteCampo("CLNOMEMAE") ? pLinha.FieldToString("CLNOMEMAE") : String.Empty,
                CPF = pLinha.ExisteCampo("CLCPF") ? pLinha.FieldToString("CLCPF") : String.Empty,
                DataNascimento = pLinha.ExisteCampo("CLDTNASC") ? pLinha.FieldToDateTime("CLDTNASC") : Convert.ToDateTime("2079-02-02"),
                CidadeNatal = pLinha.ExisteCampo("CLCIDNATAL") ? pLinha.FieldToString("CLCIDNATAL") : String.Empty,
                UfNatal = pLinha.ExisteCampo("CLUFNASC") ? pLinha.FieldToString("CLUFNASC") : String.Empty,
                
                EnderecoCEP = pLinha.ExisteCampo("CLENDCEP") ? pLinha.FieldToString("CLENDCEP") : String.Empty,
                EnderecoLogradouro = pLinha.ExisteCampo("CLENDLOG") ? pLinha.FieldToString("CLENDLOG") : String.Empty,
                EnderecoNumero = pLinha.ExisteCampo("CLENDNUM") ? pLinha.FieldToString("CLENDNUM") : String.Empty,
                EnderecoComplemento = pLinha.ExisteCampo("CLENDCMP") ? pLinha.FieldToString("CLENDCMP") : String.Empty,
                EnderecoBairro = pLinha.ExisteCampo("CLENDBAI") ? pLinha.FieldToString("CLENDBAI") : String.Empty,
                EnderecoCidade = pLinha.ExisteCampo("CLENDCID") ? pLinha.FieldToString("CLENDCID") : String.Empty,
                EnderecoUF = pLinha.ExisteCampo("CLENDUF") ? pLinha.FieldToString("CLENDUF") : String.Empty,

                NumeroRG = pLinha.ExisteCampo("CLRG") ? pLinha.FieldToString("CLRG") : String.Empty,
                DataEmissaoRG = pLinha.ExisteCampo("CLRGDTEMISS") ? pLinha.FieldToDateTime("CLRGDTEMISS") : Convert.ToDateTime("2079-02-02"),
                OrgaoExpedidorRG = pLinha.ExisteCampo("CLRGORGEXP") ? pLinha.FieldToString("CLRGORGEXP") : String.Empty,
                UfRG = pLinha.ExisteCampo("CLRGUF") ? pLinha.FieldToString("CLRGUF") : String.Empty,

                Matricula = pLinha.ExisteCampo("CLMATRICULA") ? pLinha.FieldToString("CLMATRICULA") : String.Empty,
                DataConcessaoBeneficio = pLinha.ExisteCampo("CLDTINIBENEF") ? pLinha.FieldToDateTime("CLDTINIBENEF") : Convert.ToDateTime("2079-02-02"),

                TipoConta = pLinha.ExisteCampo("CLTPCONTA") ? pLinha.FieldToString("CLTPCONTA") : String.Empty,
                NumeroBanco = pLinha.ExisteCampo("CLNRBANCO") ? pLinha.FieldToString("CLNRBANCO") : String.Empty,
                NumeroAgencia = pLinha.ExisteCampo("CLNRAGE") ? pLinha.FieldToString("CLNRAGE") : String.Empty,
                NumeroConta = pLinha.ExisteCampo("CLNRCONTA") ? pLinha.FieldToString("CLNRCONTA") : String.Empty,
                DvConta = pLinha.ExisteCampo("CLDVCONTA") ? pLinha.FieldToString("CLDVCONTA") : String.Empty,

                NumeroDDDCelular = pLinha.ExisteCampo("CLCELULARDDD") ? pLinha.FieldToString("CLCELULARDDD") : String.Empty,
                NumeroCelular = pLinha.ExisteCampo("CLCELULARNUM") ? pLinha.FieldToString("CLCELULARNUM") : String.Empty,
                Email = pLinha.ExisteCampo("CLEMAIL") ? pLinha.FieldToString("CLEMAIL") : String.Empty,

                ChaveConsultaListaDeBeneficio = pLinha.ExisteCampo("CLCHAVECNSBENE") ? pLinha.FieldToString("CLCHAVECNSBENE") : String.Empty,

                ValorMargem = pLinha.ExisteCampo("CLVLRMARGEM") ? pLinha.FieldToDouble("CLVLRMARGEM") : 0,
                ChaveConsultaMargem = pLinha.ExisteCampo("CLCHAVECNSMRGM") ? pLinha.FieldToString("CLCHAVECNSMRGM") : String.Empty,
                IdConsultaMargem = pLinha.ExisteCampo("CLIDCNSMARGEM") ? pLinha.FieldToInt("CLIDCNSMARGEM") : 0,

                NumeroProposta = pLinha.ExisteCampo("CLNRPROP") ? pLinha.FieldToInt("CLNRPROP") : 0,

                UsuarioCaptura = pLinha.ExisteCampo("CLUSUCAP") ? pLinha.FieldToString("CLUSUCAP") : String.Empty,

                Sexo = pLinha.ExisteCampo("CLSEXO") ? pLinha.FieldToString("CLSEXO") : String.Empty,
                Renda = pLinha.ExisteCampo("CLRENDA") ? pLinha.FieldToDouble("CLRENDA") : 0
            };
        }
        #endregion
    }
}
