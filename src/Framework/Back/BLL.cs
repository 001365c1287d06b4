/*
 * Back-office lookups and one insert against the BPOCONSIG database. Each Bo class names one
 * stored procedure and calls it through BaseBack, which asks FactoryDados for that system's DAL on
 * every call. Single-record lookups take the first row through PrimeiraLinha and return null when
 * there is none. List lookups map every row of the first table into a new list, which is empty
 * rather than null when nothing comes back. CPF keys go through Caracter.OnlyNr and are
 * left-padded with '0' to 11 characters before they reach a procedure.
 */
using System;
using System.Data;
using IXTEREN.Back.DML;
using IXTEREN.Dados;
using IXTEREN.Util;
using IXTEREN.Util.DAL;

namespace IXTEREN.Back.BLL
{
    /// <summary>Main database (bpoconsig) name for FactoryDados.</summary>
    internal static class BaseBack
    {
        internal const string SISTEMA = "BPOCONSIG";

        /// <summary>
        /// GetDataSet takes the array by ref, so it receives a local. If the DAL reassigns it,
        /// pValores is not replaced, but both still point to the same array until then.
        /// </summary>
        internal static DataSet Consultar(string pProc, params object[] pValores)
        {
            object[] valores = pValores;
            return FactoryDados.CreateDALDados(SISTEMA).GetDataSet(pProc, ref valores);
        }

        /// <summary>
        /// Returns whatever ExecuteCmd returns. BoServicos hands that value back to its caller
        /// unchanged.
        /// </summary>
        internal static int Executar(string pProc, params object[] pValores)
        {
            object[] valores = pValores;
            return FactoryDados.CreateDALDados(SISTEMA).ExecuteCmd(pProc, ref valores);
        }

        /// <summary>
        /// Tables[0].Rows[0] is read only after TemRegistros reports records. Otherwise the result
        /// is null, which the lookups below turn into a null result.
        /// </summary>
        internal static DataRow PrimeiraLinha(DataSet pDados) => pDados.TemRegistros() ? pDados.Tables[0].Rows[0] : null;
    }

    public class BoHistoricoFinanceiro
    {
        private const string PROC_HISTORICO_FINANCEIRO_CONSULTAR = "IXTEREN_SP_BACK_HISTORICO_FINANCEIRO_CONSULTAR";

        /// <summary>The financial history of that code, or null.</summary>
        public HistoricoFinanceiro ConsultarHistoricoFinanceiro(int pCodigo)
        {
            // Only the first row is read; any further rows the procedure returns are ignored.
            DataRow dr = BaseBack.PrimeiraLinha(BaseBack.Consultar(PROC_HISTORICO_FINANCEIRO_CONSULTAR, pCodigo));
            if (dr == null)
                return null;
            // The HFTPHIST text is matched against the DefaultValue codes of
            // TipoHistoricoLiberacao. A blank or unknown code yields NaoDefinido rather than an
            // error.
            return new HistoricoFinanceiro
            {
                Codigo = dr.FieldToInt("HFCODHIST"),
                Descricao = dr.FieldToString("HFDESCRICAO"),
                TipoHistoricoLiberacao = TiposBack.ConverterTipoHistoricoLiberacao(dr.FieldToString("HFTPHIST"))
            };
        }
    }

    public class BoListaRestritiva
    {
        private const string PROC_LISTA_RESTRITIVA_CONSULTAR = "IXTEREN_SP_BACK_LISTA_RESTRITIVA_CONSULTAR";

        /// <summary>True when the CPF (formatted or digits only) is NOT on the restricted list.</summary>
        public bool ValidarCPFListaRestritiva(string pCPF)
        {
            // An empty result makes the method throw before any database call. This differs from
            // ConsultarSaldoCPF, which returns an empty list in that case.
            string cpf = Caracter.OnlyNr(pCPF);
            if (cpf.Length == 0)
                throw new ArgumentException("CPF não informado.", nameof(pCPF));
            // Padding only adds leading zeros: a 10-character value "1234567890" is sent as
            // "01234567890". The method returns the negation of TemRegistros, so no rows means
            // true.
            return !BaseBack.Consultar(PROC_LISTA_RESTRITIVA_CONSULTAR, cpf.PadLeft(11, '0')).TemRegistros();
        }
    }

    public class BoModalidade
    {
        private const string PROC_MODALIDADE_CONSULTAR = "IXTEREN_SP_BACK_MODALIDADE_CONSULTAR";

        /// <summary>The modality of that code, or null.</summary>
        public Modalidade ConsultarModalidade(int pCodigo)
        {
            // Same pattern as the other lookups: null when the procedure returns no row, otherwise
            // the first row only.
            DataRow dr = BaseBack.PrimeiraLinha(BaseBack.Consultar(PROC_MODALIDADE_CONSULTAR, pCodigo));
            if (dr == null)
                return null;
            return new Modalidade
            {
                Codigo = dr.FieldToInt("MOCODMOD"),
                Descricao = dr.FieldToString("MODESCRICAO"),
                BaseCalculoJuros = dr.FieldToString("MOBASECLCJR")
            };
        }
    }

    public class BoOperacao
    {
        private const string PROC_OPERACOES_CONSULTAR_TIPOPROPOSTA = "IXTEREN_SP_BACK_OPERACOES_CONSULTAR_TIPOPROPOSTA";

        /// <summary>
        /// Operations found by key ("CPF": formatted or digits; "OPERACAO": operation number) of
        /// that proposal type (0 = every type), newest base date first. Empty when none.
        /// </summary>
        public Operacoes ConsultarOperacoesTipoProposta(string pTipoChave, string pValor, int pTipoProposta)
        {
            // The key is trimmed and upper-cased, so " cpf " is accepted as "CPF". A null key
            // becomes empty and ends in the default branch.
            string chave = (pTipoChave ?? string.Empty).Trim().ToUpperInvariant();
            string valor;
            switch (chave)
            {
                case "CPF":
                    // Only a CPF key is padded to 11 characters. An operation number is passed
                    // with no padding.
                    valor = Caracter.OnlyNr(pValor).PadLeft(11, '0');
                    break;
                case "OPERACAO":
                    valor = Caracter.OnlyNr(pValor);
                    break;
                default:
                    // The message quotes the key as the caller gave it, not its normalized form.
                    throw new ArgumentException(string.Format("Tipo de chave {0} não suportado na consulta de operações.", pTipoChave), nameof(pTipoChave));
            }

            Operacoes operacoes = new Operacoes();
            // The procedure receives the normalized key ("CPF" or "OPERACAO") as its first
            // parameter, followed by the value and the proposal type unchanged.
            DataSet ds = BaseBack.Consultar(PROC_OPERACOES_CONSULTAR_TIPOPROPOSTA, chave, valor, pTipoProposta);
            // The caller always gets a list, never null. Rows are added in the order the procedure
            // returns them.
            if (!ds.TemRegistros())
                return operacoes;
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                operacoes.Add(new Operacao
                {
                    NumeroOperacao = dr.FieldToInt("OPNROPER"),
                    CPF = dr.FieldToString("OPCPF"),
                    TipoProposta = dr.FieldToInt("OPTPPROP"),
                    DataBase = dr.FieldToDateTime("OPDTBASE")
                });
            }
            return operacoes;
        }
    }

    public class BoSaldo
    {
        private const string PROC_SALDO_CPF_CONSULTAR = "IXTEREN_SP_BACK_SALDO_CPF_CONSULTAR";

        /// <summary>
        /// Instalments of the CPF's operations still open at pData (pNumeroOperacao 0 = every
        /// operation), each with its balance on the curve at pData: the value itself when due on
        /// or before pData, else discounted at the operation's monthly rate over the calendar days
        /// to the due date (days/30 months). Empty when none.
        /// </summary>
        public SaldoParcelas ConsultarSaldoCPF(string pCPF, DateTime pData, int pNumeroOperacao)
        {
            SaldoParcelas saldos = new SaldoParcelas();
            string cpf = Caracter.OnlyNr(pCPF);
            // An empty CPF returns the empty list without querying, instead of throwing.
            if (cpf.Length == 0)
                return saldos;

            // Dropping the time keeps the query date and the day count below in whole days.
            DateTime data = pData.Date;
            DataSet ds = BaseBack.Consultar(PROC_SALDO_CPF_CONSULTAR, cpf.PadLeft(11, '0'), data, pNumeroOperacao);
            if (!ds.TemRegistros())
                return saldos;
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                DateTime vencimento = dr.FieldToDateTime("PCDTVCTO").Date;
                double valor = dr.FieldToDouble("PCVLRPARC");
                // OPTAXA is read as a percent: 2.5 becomes 0.025 a month.
                double taxaMes = dr.FieldToDouble("OPTAXA") / 100.0;
                double saldo = valor;
                // Example: value 1000, rate 2%, due 60 days after data gives an exponent of 2, so
                // 1000 / 1.0404 = 961.1688, stored as 961.17. When the instalment is due on or
                // before data, or the rate is zero or negative, the balance is the instalment
                // value.
                if (vencimento > data && taxaMes > 0)
                    saldo = valor / Math.Pow(1 + taxaMes, (vencimento - data).TotalDays / 30.0);
                // Only SaldoCurva is rounded (two places, away from zero). ValorParcela keeps the
                // value as read.
                saldos.Add(new SaldoParcela
                {
                    NumeroOperacao = dr.FieldToInt("PCNROPER"),
                    NumeroParcela = dr.FieldToInt("PCNRPARC"),
                    DataVencimento = vencimento,
                    ValorParcela = valor,
                    SaldoCurva = Math.Round(saldo, 2, MidpointRounding.AwayFromZero)
                });
            }
            return saldos;
        }
    }

    public class BoServicos
    {
        private const string PROC_SERVICO_INCLUIR = "IXTEREN_SP_BACK_SERVICO_INCLUIR";

        /// <summary>Queues a back-office service for a proposal; returns the new service id.</summary>
        public int IncluirServico(TiposBack.TipoServico pTipoServico, int pNumeroProposta, DateTime pDataServico,
            string pCodigoAcao, string pSituacao, string pParametro, string pObservacao, int pPrioridade, string pLoginUsuario)
        {
            // The enum goes as its number (Aprovacao_Automatica is 1). Null strings are sent as
            // empty strings, so the procedure never receives null for them.
            return BaseBack.Executar(PROC_SERVICO_INCLUIR,
                (int)pTipoServico,
                pNumeroProposta,
                pDataServico,
                pCodigoAcao ?? string.Empty,
                pSituacao ?? string.Empty,
                pParametro ?? string.Empty,
                pObservacao ?? string.Empty,
                pPrioridade,
                pLoginUsuario ?? string.Empty);
        }
    }
}
