/*
 * Records loan disbursements for a proposal and base date, and queries, checks and deletes them
 * through DispatcherDesembolso. Disbursement options come in two QiTech response shapes. The
 * debt-consultation shape is first converted into the proposal shape, which then goes through an
 * overload that passes zero for overdue installments. The longest overload turns each option into
 * a Desembolso by choosing the gross amount, summing TAC-like fees and subtracting every deduction
 * from the released value. Each resulting record is saved one at a time through the single-item
 * overload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXTEREN.Consig.DML;
using IXTEREN.Consig.DAL.Dispatchers.Desembolso;

namespace IXTEREN.Consig.BLL
{
    public class BoDesembolso
    {
        public bool ExisteDesembolso(int pNrProp, DateTime pDataBase)
        {
            var dal = new DispatcherDesembolso();
            return dal.ExisteDesembolso(pNrProp, pDataBase);
        }

        /// <summary>
        /// A null or empty list saves nothing, because both the conversion and the chained call sit
        /// inside the count check.
        /// </summary>
        public void IncluirDesembolso(List<QiTechResponseConsultaDividaCompletaDataDisbursementOptions> pListaDesembolso, int pNrProp, DateTime pDataBase, double pValorParcela, double pValorClubeBeneficio, double pValorTransfer, double pValorRefin, string pKey, DateTime? pDataPrimeiroVencimento = null, DateTime? pDataUltimoVencimento = null)
        {
            List<QiTechResponsePropostaDisbursementOptions> listaDesembolsoProposta = new List<QiTechResponsePropostaDisbursementOptions>();
            if (pListaDesembolso != null && pListaDesembolso.Count > 0)
            {
                foreach (var desembolso in pListaDesembolso)
                {
                    List<QiTechResponsePropostaDataFees> listaDataFeesProposta = new List<QiTechResponsePropostaDataFees>();
                    List<QiTechResponsePropostaExternalFees> listaExternalFeesProposta = new List<QiTechResponsePropostaExternalFees>();
                    // Each contract fee is copied into the proposal fee type, keeping only its
                    // enumerator and amount.
                    if (desembolso.contract_fees != null && desembolso.contract_fees.Count > 0)
                    {
                        foreach (var fees in desembolso.contract_fees)
                        {
                            listaDataFeesProposta.Add(new QiTechResponsePropostaDataFees()
                            {
                                fee_type = new QiTechResponsePropostaFeeType() { enumerator = fees.fee_type.enumerator },
                                fee_amount = fees.fee_amount
                            });
                        }
                    }

                    if (desembolso.external_contract_fees != null && desembolso.external_contract_fees.Count > 0)
                    {
                        foreach (var fees in desembolso.external_contract_fees)
                        {
                            listaExternalFeesProposta.Add(new QiTechResponsePropostaExternalFees()
                            {
                                fee_type = new QiTechResponsePropostaFeeType() { enumerator = fees.fee_type.enumerator },
                                fee_amount = fees.fee_amount
                            });
                        }
                    }

                    // The source iof_amount becomes total_iof, and both CET fields are fixed to
                    // the string "0,00".
                    listaDesembolsoProposta.Add(new QiTechResponsePropostaDisbursementOptions()
                    {
                        disbursement_date = desembolso.disbursement_date,
                        final_disbursement_amount = desembolso.final_disbursement_amount,
                        disbursed_issue_amount = desembolso.disbursed_issue_amount,
                        contract_fees = listaDataFeesProposta,
                        external_contract_fees = listaExternalFeesProposta,
                        issue_amount = desembolso.issue_amount,
                        total_iof = desembolso.iof_amount,
                        annual_cet = "0,00",
                        cet = "0,00"
                    });
                }
                // Runs once after every option has been converted, and passes the whole converted
                // list plus all original values to the proposal-shaped overload.
                IncluirDesembolso(listaDesembolsoProposta, pNrProp, pDataBase, pValorParcela, pValorClubeBeneficio, pValorTransfer, pValorRefin, pKey, pDataPrimeiroVencimento, pDataUltimoVencimento);
            }
        }

        public void IncluirDesembolso(List<QiTechResponsePropostaDisbursementOptions> pListaDesembolso, int pNrProp, DateTime pDataBase, double pValorParcela, double pValorClubeBeneficio, double pValorTransfer, double pValorRefin, string pKey, DateTime? pDataPrimeiroVencimento = null, DateTime? pDataUltimoVencimento = null)
        {
            // Supplies 0 for overdue open installments, so this path never deducts them from the
            // released value.
            IncluirDesembolso(pListaDesembolso, pNrProp, pDataBase, pValorParcela, pValorClubeBeneficio, pValorTransfer, pValorRefin, 0, pKey, pDataPrimeiroVencimento, pDataUltimoVencimento);
        }

        public void IncluirDesembolso(List<QiTechResponsePropostaDisbursementOptions> pListaDesembolso, int pNrProp, DateTime pDataBase, double pValorParcela, double pValorClubeBeneficio, double pValorTransfer, double pValorRefin, double pValorParcsVencidasEmAberto, string pKey, DateTime? pDataPrimeiroVencimento = null, DateTime? pDataUltimoVencimento = null)
        {
            if (pListaDesembolso != null && pListaDesembolso.Count > 0)
            {
                foreach (var desembolso in pListaDesembolso)
                {
                    // A disbursement date that is missing or cannot be parsed becomes
                    // DateTime.MinValue instead of throwing.
                    DateTime dtLiberacao = DateTime.TryParse(desembolso.disbursement_date, out var date) ? date : DateTime.MinValue;
                    // The gross amount is the first non-null value of final_disbursement_amount,
                    // then disbursed_issue_amount, and otherwise issue_amount.
                    var valor = 0d;
                    if (desembolso.final_disbursement_amount != null)
                    {
                        valor = (double)desembolso.final_disbursement_amount;
                    }
                    else if (desembolso.disbursed_issue_amount != null)
                    {
                        valor = (double)desembolso.disbursed_issue_amount;
                    }
                    else
                    {
                        valor = desembolso.issue_amount;
                    }
                    double vrTac = 0;
                    // Only fees whose enumerator is "tac" or "ted_fee" are added, from both the
                    // contract list and the external list; any other fee type is ignored here.
                    if (desembolso.contract_fees != null && desembolso.contract_fees.Count > 0)
                    {
                        foreach (var item in desembolso.contract_fees.Where(x => x.fee_type.enumerator == "tac" || x.fee_type.enumerator == "ted_fee"))
                        {
                            vrTac = vrTac + item.fee_amount;
                        }
                    }
                    if (desembolso.external_contract_fees != null && desembolso.external_contract_fees.Count > 0)
                    {
                        foreach (var item in desembolso.external_contract_fees.Where(x => x.fee_type.enumerator == "tac" || x.fee_type.enumerator == "ted_fee"))
                        {
                            vrTac = vrTac + item.fee_amount;
                        }
                    }

                    Desembolso envioDesembolso = new Desembolso()
                    {
                        NumeroProposta = pNrProp,
                        DataBase = pDataBase,
                        DataLiberacao = dtLiberacao,
                        DataSimulacao = DateTime.Now.Date,
                        ValorEmprestimo = desembolso.issue_amount,
                        ValorLiberado = Math.Round(valor - pValorClubeBeneficio - desembolso.total_iof - vrTac - pValorTransfer - pValorRefin - pValorParcsVencidasEmAberto, 2),
                        ValorParcela = pValorParcela,
                        ValorIOF = desembolso.total_iof,
                        ValorTAC = vrTac,
                        TaxaCETAA = 0,
                        TaxaCETAM = 0,
                        ValorClubeBeneficios = pValorClubeBeneficio,
                        KeyDesembolso = pKey,
                        DataPrimeiroVencimento = pDataPrimeiroVencimento ?? DateTime.MinValue,
                        DataUltimoVencimento = pDataUltimoVencimento ?? DateTime.MinValue
                    };

                    // Each option is saved separately through the single-record overload as soon
                    // as it is built.
                    IncluirDesembolso(envioDesembolso);
                }
            }
        }

        /// <summary>
        /// Saves the records in list order through the single-record overload.
        /// </summary>
        public void IncluirDesembolso(List<Desembolso> pDesembolsos)
        {
            foreach (var desembolso in pDesembolsos)
            {
                IncluirDesembolso(desembolso);
            }
        }

        /// <summary>
        /// Every save creates its own dispatcher, so no data-access state is kept between records.
        /// </summary>
        public void IncluirDesembolso(Desembolso pDados)
        {
            var dal = new DispatcherDesembolso();
            dal.IncluirDesembolso(pDados);
        }

        /// <summary>
        /// When no release date is given, null is forwarded to the dispatcher's ExcluiDesembolso
        /// method.
        /// </summary>
        public void ExcluirDesembolso(int pNrProp, DateTime pDataBase, DateTime? pDataLiberacao = null)
        {
            var dal = new DispatcherDesembolso();
            dal.ExcluiDesembolso(pNrProp, pDataBase, pDataLiberacao);
        }

        public List<Desembolso> ConsultarDesembolso(int pNrProp)
        {
            var dal = new DispatcherDesembolso();
            return dal.ConsultarDesembolso(pNrProp);
        }

        /// <summary>
        /// Narrows the proposal lookup by base date, and optionally by release date, with null
        /// forwarded when the release date is omitted.
        /// </summary>
        public List<Desembolso> ConsultarDesembolso(int pNrProp, DateTime pDataBase, DateTime? pDataLiberacao = null)
        {
            var dal = new DispatcherDesembolso();
            return dal.ConsultarDesembolso(pNrProp, pDataBase, pDataLiberacao);
        }
    }
}
