/*
 * Builds the list of consignment layouts that the current client may choose from, based on its
 * integrations, products, feature checks and client identity. It also resolves a layout to a
 * private-payroll integration record. The public list methods both go through the private builder.
 * The builder adds the feature-driven layouts first, then applies at most one client-specific
 * branch, then removes a caller-supplied set of exclusions. The delegates and the
 * IntegracaoConsigPrivado class describe the records that ObterIntegracao searches, matching on
 * each record's LayoutDefaultValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXTEREN.Clientes;
using IXTEREN.Padrao.Tipos;
using IXTEREN.Util.Tipos;

namespace IXTEREN.Consig.Helpers
{
    static class LayoutConsignacaoHelper
    {
        #region Layout Privado

        /// <summary>
        /// Evaluated anew on every access. It gives CelCoinConsigPrivado when the CelCoin
        /// private-payroll feature is present. Otherwise it gives QiTechConsigPrivado, and both
        /// remaining branches yield that same value.
        /// </summary>
        public static LayoutConsignacao LayoutPadraoPrivado
            => Funcionalidades.PossuiConsignadoPrivadoCelCoin() ? LayoutConsignacao.CelCoinConsigPrivado :
               Sigla.HasIntegration(IntegracaoAPI.QiTech) ? LayoutConsignacao.QiTechConsigPrivado :
               LayoutConsignacao.QiTechConsigPrivado;

        /// <summary>
        /// True for the two CelCoin layouts only; every other value, including Nenhuma, gives
        /// false.
        /// </summary>
        public static bool IsCelCoin(this LayoutConsignacao layoutConsignacao) 
            => layoutConsignacao == LayoutConsignacao.CelCoinConsigPrivado ||
               layoutConsignacao == LayoutConsignacao.CelCoinCreditoPessoal;
        #endregion

        #region Posbancos

        /// <summary>
        /// Passes an empty exclusion list, so nothing added by the builder is removed.
        /// </summary>
        public static List<LayoutConsignacao> ObterListaLayoutConsignacao()
            => ObterListaLayoutConsignacao(new List<LayoutConsignacao>());

        /// <summary>
        /// Excludes these layouts from the built list. The private default is read at call time, so
        /// the CelCoin or the QiTech private layout is dropped depending on the CelCoin feature.
        /// </summary>
        public static List<LayoutConsignacao> ObterListaLayoutConsignacaoDefaultConsignado()
            => ObterListaLayoutConsignacao(new List<LayoutConsignacao>() {
                LayoutConsignacao.PostBanco,
                LayoutConsignacao.QiTechConsigINSS,
                LayoutConsignacao.FacilitaBeneficioJA,
                LayoutConsignacao.PostBancoQrCode,
                LayoutConsignacao.PostBancoQiTech,
                LayoutConsignacao.CaixaNova,
                LayoutPadraoPrivado
            });

        /// <summary>
        /// Layouts are added in a fixed order, so the list order seen by callers follows the
        /// sequence of checks below. SELVOVAN is the exception, because its branch replaces the
        /// whole list. Exclusions are applied last.
        /// </summary>
        private static List<LayoutConsignacao> ObterListaLayoutConsignacao(List<LayoutConsignacao> pListaExcecao)
        {
            List<LayoutConsignacao> listaLayout = new List<LayoutConsignacao>();

            // Nenhuma always comes first so there is a "none" choice, except for SELVOVAN, whose
            // list follows enum order.
            listaLayout.Add(LayoutConsignacao.Nenhuma);

            // Each QiTech layout needs the QiTech integration plus its own product or feature
            // check. Without the integration, none of the three is added here.
            if (Sigla.HasIntegration(IntegracaoAPI.QiTech))
            {
                if (Sigla.HasProduct(ProdutoIXTEREN.Posbancos))
                {
                    listaLayout.Add(LayoutConsignacao.PostBancoQiTech);
                }

                if (Funcionalidades.PossuiConsignadoPrivadoQiTech())
                {
                    listaLayout.Add(LayoutConsignacao.QiTechConsigPrivado);
                }

                if (Funcionalidades.PossuiConsignadoINSSQiTech())
                {
                    listaLayout.Add(LayoutConsignacao.QiTechConsigINSS);
                }
            }

            if (Funcionalidades.PossuiConsignadoPrivadoCelCoin())
            {
                listaLayout.Add(LayoutConsignacao.CelCoinConsigPrivado);
            }

            if (Funcionalidades.PossuiCreditoPessoalCelCoin())
            {
                listaLayout.Add(LayoutConsignacao.CelCoinCreditoPessoal);
            }

            if (Funcionalidades.PossuiConsignadoPrivadoJ17())
            {
                listaLayout.Add(LayoutConsignacao.J17ConsigPrivado);
            }

            // The QR-code layout needs both the PostBanco integration and the Posbancos product;
            // either alone adds nothing.
            if (Sigla.HasIntegration(IntegracaoAPI.PostBanco) && Sigla.HasProduct(ProdutoIXTEREN.Posbancos))
            {
                listaLayout.Add(LayoutConsignacao.PostBancoQrCode);
            }

            // Only the first matching branch of this chain runs. The QiTech INSS check is reached
            // only by clients not named before it, so LANRIRIX, Dornenor or Raldalor with that
            // feature get INSS instead of their own layouts.
            if (Sigla.Cliente == Sigla.Clientes.DRAVIBEX)
            {
                listaLayout.Add(LayoutConsignacao.FacilitaBeneficioJA);
            }
            else
            if (Sigla.Cliente == Sigla.Clientes.SELVOVAN)
            {
                // Replaces the list built so far rather than appending. Everything added earlier
                // is discarded in favour of every enum value, including Nenhuma. The exclusion
                // step below still runs on this list.
                listaLayout = Enum.GetValues(typeof(LayoutConsignacao)).Cast<LayoutConsignacao>().ToList();
            }
            else
            if (Sigla.Cliente == Sigla.Clientes.Lanvevel)
            {
                listaLayout.Add(LayoutConsignacao.FacilitaBeneficioJA);
                listaLayout.Add(LayoutConsignacao.PostBanco);
            }
            else
            if (Sigla.Cliente == Sigla.Clientes.Emprestimo_Caixa)
            {
                listaLayout.Add(LayoutConsignacao.CaixaNova);
                listaLayout.Add(LayoutConsignacao.CaixaNovaImportacaoGarterex);
                listaLayout.Add(LayoutConsignacao.CaixaTermoBSB);
                listaLayout.Add(LayoutConsignacao.CSVCaixa);
                listaLayout.Add(LayoutConsignacao.CSVImportacaoPlan) ;
            }
            else
            if (Funcionalidades.PossuiConsignadoINSSQiTech())
            {
                // With the QiTech integration on, this layout may already have been added above.
                if (!listaLayout.Contains(LayoutConsignacao.QiTechConsigINSS))
                {
                    listaLayout.Add(LayoutConsignacao.QiTechConsigINSS);
                }
            }
            else
            if (Sigla.Cliente == Sigla.Clientes.LANRIRIX)
            {
                listaLayout.Add(LayoutConsignacao.CooperadoCentralVboLANRIRIX);
            }
            else
            if (Sigla.Cliente == Sigla.Clientes.Dornenor)
            {
                listaLayout.Add(LayoutConsignacao.FacilitaBeneficioJA);
                listaLayout.Add(LayoutConsignacao.CSVRest);
            }
            else
            if (Sigla.Cliente == Sigla.Clientes.Raldalor)
            {
                listaLayout.Add(LayoutConsignacao.CSVRestV2);
                listaLayout.Add(LayoutConsignacao.CSVRest_Config_3) ;
                listaLayout.Add(LayoutConsignacao.CSVRest_Config_Latin) ;
                listaLayout.Add(LayoutConsignacao.Seg_Criptografada) ;
                listaLayout.Add(LayoutConsignacao.CSV) ;
                listaLayout.Add(LayoutConsignacao.CSV_Imp_Localpag) ;
                listaLayout.Add(LayoutConsignacao.CSV_Geracao_Localpag) ;
                listaLayout.Add(LayoutConsignacao.CSV_Config_Email) ;
                listaLayout.Add(LayoutConsignacao.CSVRest_Config_Email) ;
                listaLayout.Add(LayoutConsignacao.CSVRest_Config_2) ;
                listaLayout.Add(LayoutConsignacao.Seg_Criptografada_V2) ;
                listaLayout.Add(LayoutConsignacao.CSV_Config) ;
            }

            // A null or empty exclusion list leaves the result unchanged. List.Remove ignores
            // layouts that are not present and removes only the first occurrence of one that is.
            if (pListaExcecao != null)
            {
                foreach (LayoutConsignacao layout in pListaExcecao)
                {
                    listaLayout.Remove(layout);
                }
            }

            return listaLayout;
        }
        #endregion

        #region HANDLERS

        /// <summary>
        /// Signature for a lookup that returns a double for an employee identified by CPF,
        /// registration and company CNPJ. The ref parameter lets the handler hand extra data back
        /// to the caller as an object.
        /// </summary>
        internal delegate double ConsultaMargemPrivadaHandler(
            string cpf,
            string matricula,
            string cnpjEmpresa,
            ref object dadosAdicionais,
            int codigoPromotora,
            int codigoEmpregador,
            double minutosCache);

        /// <summary>
        /// Signature for a request that takes the person's identity and contact data and returns a
        /// string.
        /// </summary>
        internal delegate string SolicitarTermoAutorizacaoHandler(
            string cpf,
            string nome,
            DateTime dataNascimento,
            string email,
            string ddd,
            string telefone);
        #endregion

        #region CLASSES

        /// <summary>
        /// One record per private-payroll integration. ObterIntegracao matches a layout to a record
        /// by comparing the layout's default value with LayoutDefaultValue; the handlers are what
        /// the caller then invokes.
        /// </summary>
        internal class IntegracaoConsigPrivado
        {
            public string LayoutDefaultValue { get; set; }
            public string ConvenioDescricao { get; set; }
            public ConsultaMargemPrivadaHandler ConsultaHandler { get; set; }
            public SolicitarTermoAutorizacaoHandler TermoHandler { get; set; }
        }
        #endregion

        #region INTEGRACAO CONSIGNADO PRIVADO

        /// <summary>
        /// Returns null for Nenhuma, or when the layout's default value is null or blank. Otherwise
        /// it returns the first record whose LayoutDefaultValue matches, ignoring case, or null
        /// when none does. A null integracoes list makes FirstOrDefault throw
        /// ArgumentNullException.
        /// </summary>
        internal static IntegracaoConsigPrivado ObterIntegracao(this LayoutConsignacao layout, List<IntegracaoConsigPrivado> integracoes)
        {
            if (EqualityComparer<LayoutConsignacao>.Default.Equals(layout, LayoutConsignacao.Nenhuma) || layout == LayoutConsignacao.Nenhuma)
            {
                return null;
            }

            string layoutValue = layout.ToDefaultValue();

            if (string.IsNullOrWhiteSpace(layoutValue))
            {
                return null;
            }

            // Equals is called on the non-blank layoutValue, so a record whose LayoutDefaultValue
            // is null simply fails to match instead of throwing. With duplicate values, the
            // earlier record in the list wins.
            return integracoes.FirstOrDefault(integracao => layoutValue.Equals(integracao.LayoutDefaultValue, StringComparison.OrdinalIgnoreCase));
        }
        #endregion
    }
}
