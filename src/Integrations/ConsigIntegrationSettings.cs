/*
 * Holds the integration options bound from the "ConsigApi:Integracoes" configuration section, and
 * fills their gaps from stored ParametrosJson records. ConsigParametrosJsonSettingsLoader.TryApply
 * builds one BoParametrosJson and passes it through the QiTech, CelCoin, J17, Fgts and general
 * steps in turn, each of which mutates the same settings object. A stored value only fills a field
 * that configuration left blank (strings) or non-positive (numbers), so configured values always
 * win. Read failures are logged and swallowed, so loading never throws to the caller.
 */
using System;
using Microsoft.Extensions.Logging;

namespace IXTEREN.Consig.Integrations
{
   /// <summary>
   /// Root options object; nested groups start as new instances, so code can reach Real.QiTech and
   /// the others without null checks unless configuration sets a group to null.
   /// </summary>
   public sealed class ConsigIntegrationSettings
   {
      /// <summary>
      /// Colon-separated path as used by Microsoft.Extensions.Configuration section lookup.
      /// </summary>
      public const string SectionPath = "ConsigApi:Integracoes";

      /// <summary>
      /// Defaults to "stub" when the section omits Mode.
      /// </summary>
      public string Mode { get; set; } = "stub";
      public StubSettings Stub { get; set; } = new StubSettings();
      public RealSettings Real { get; set; } = new RealSettings();

      public sealed class StubSettings
      {
         public bool PermitirAutorizacaoPrivado { get; set; } = true;
         public double MargemPrivadoPadrao { get; set; }
      }

      /// <summary>
      /// Provider groups filled by the loader below; every string starts empty so Coalesce can tell
      /// unset from set.
      /// </summary>
      public sealed class RealSettings
      {
         public string LoginSistema { get; set; } = "REST_API";
         public QiTechSettings QiTech { get; set; } = new QiTechSettings();
         public CelCoinSettings CelCoin { get; set; } = new CelCoinSettings();
         public J17Settings J17 { get; set; } = new J17Settings();
         public FgtsSettings Fgts { get; set; } = new FgtsSettings();
      }

      public sealed class QiTechSettings
      {
         public string BaseUrl { get; set; } = string.Empty;
         public string ApiKey { get; set; } = string.Empty;
         public string SistemaHeader { get; set; } = "1";
         public int TimeoutSeconds { get; set; } = 60;
         public int PollAttempts { get; set; } = 30;
         public int PollIntervalMilliseconds { get; set; } = 1000;
      }

      public sealed class CelCoinSettings
      {
         public string BaseUrl { get; set; } = string.Empty;
         public string ApiKey { get; set; } = string.Empty;
         public string ProductId { get; set; } = string.Empty;
         public string FundingId { get; set; } = string.Empty;
         public int Sistema { get; set; } = 1;
         public string BearerToken { get; set; } = string.Empty;
         public int TimeoutSeconds { get; set; } = 60;
      }

      /// <summary>
      /// J17 values can come from two stored records; see ApplyJ17 for which wins.
      /// </summary>
      public sealed class J17Settings
      {
         public string BaseUrl { get; set; } = string.Empty;
         public string CallbackBaseUrl { get; set; } = string.Empty;
         public string ApiKey { get; set; } = string.Empty;
         public string Username { get; set; } = string.Empty;
         public string Password { get; set; } = string.Empty;
         public string CompanyId { get; set; } = string.Empty;
         public int Sistema { get; set; } = 1;
         public int BankId { get; set; } = 1;
         public int ModalityId { get; set; } = 1;
         public int PollAttempts { get; set; } = 30;
         public int PollIntervalMilliseconds { get; set; } = 1000;
         public int TimeoutSeconds { get; set; } = 60;
      }

      /// <summary>
      /// Because QuantidadePeriodos defaults to 7 and CodigoLiberacaoCliente to a non-blank code,
      /// stored values replace them only when configuration sets them to zero or less, or to blank.
      /// </summary>
      public sealed class FgtsSettings
      {
         public string BaseUrl { get; set; } = string.Empty;
         public string ClientId { get; set; } = string.Empty;
         public string ClientSecret { get; set; } = string.Empty;
         public string Username { get; set; } = string.Empty;
         public string Password { get; set; } = string.Empty;
         public string GrantType { get; set; } = "filicenca";
         public string CodigoLiberacaoCliente { get; set; } = "000001";
         public int QuantidadePeriodos { get; set; } = 7;
         public int WsDefaultCodigoPromotora { get; set; }
         public int WsDefaultCodigoEmpregador { get; set; }
         public int WsDefaultCodigoOrgao { get; set; }
         public int WsDefaultCodigoLoja { get; set; }
         public int TimeoutSeconds { get; set; } = 60;
      }
   }

   /// <summary>
   /// Merges stored parameters into already-bound settings without overwriting anything
   /// configuration supplied.
   /// </summary>
   internal static class ConsigParametrosJsonSettingsLoader
   {
      /// <summary>
      /// A null settings object is ignored. Call after configuration binding, since the merge keys
      /// off which fields binding left empty.
      /// </summary>
      public static void TryApply(ConsigIntegrationSettings settings, ILogger logger)
      {
         if (settings == null)
         {
            return;
         }

         // Covers failures in the BoParametrosJson constructor and in any Apply step; an exception
         // there skips the remaining steps, but TryGet already absorbs read errors per record.
         try
         {
            var boParametros = new Acesso.BLL.BoParametrosJson(Acesso.DML.TiposAcesso.TipoProduto.Basico);

            // Order only matters across steps that touch the same group: ApplyFgts runs before
            // ApplyGerais, and both write Fgts fields.
            ApplyQiTech(settings, boParametros, logger);
            ApplyCelCoin(settings, boParametros, logger);
            ApplyJ17(settings, boParametros, logger);
            ApplyFgts(settings, boParametros, logger);
            ApplyGerais(settings, boParametros, logger);
         }
         catch (Exception ex)
         {
            // Logged at warning level because the settings keep whatever configuration and earlier
            // steps produced.
            logger.LogWarning(ex, "Nao foi possivel carregar parametros de integracao via ParametrosJson.");
         }
      }

      private static void ApplyQiTech(ConsigIntegrationSettings settings, Acesso.BLL.BoParametrosJson boParametros, ILogger logger)
      {
         var parametrosQiTech = TryGet<IXTEREN.Consig.DML.ParametrosQiTech>(boParametros, IXTEREN.Consig.DML.ParametrosJson.PRCONSIGAPIQITECH, logger);
         if (parametrosQiTech == null)
         {
            return;
         }

         // Only URL and API key come from this record; header, timeout and polling values stay as
         // configured.
         settings.Real.QiTech.BaseUrl = Coalesce(settings.Real.QiTech.BaseUrl, parametrosQiTech.URLQiTech);
         settings.Real.QiTech.ApiKey = Coalesce(settings.Real.QiTech.ApiKey, parametrosQiTech.ApiKeyQiTech);
      }

      private static void ApplyCelCoin(ConsigIntegrationSettings settings, Acesso.BLL.BoParametrosJson boParametros, ILogger logger)
      {
         var parametrosCelCoin = TryGet<IXTEREN.Consig.DML.ParametrosCelCoin>(boParametros, IXTEREN.Consig.DML.ParametrosJson.PRCONSIGAPICELCOIN, logger);
         if (parametrosCelCoin == null)
         {
            return;
         }

         settings.Real.CelCoin.BaseUrl = Coalesce(settings.Real.CelCoin.BaseUrl, parametrosCelCoin.UrlBase);
         settings.Real.CelCoin.ApiKey = Coalesce(settings.Real.CelCoin.ApiKey, parametrosCelCoin.ApiKeyCellCoin);
         settings.Real.CelCoin.BearerToken = Coalesce(settings.Real.CelCoin.BearerToken, parametrosCelCoin.BearerToken);
         settings.Real.CelCoin.ProductId = Coalesce(settings.Real.CelCoin.ProductId, parametrosCelCoin.ProductId);
         settings.Real.CelCoin.FundingId = Coalesce(settings.Real.CelCoin.FundingId, parametrosCelCoin.FundingId);

         // For numbers, zero or negative counts as unset. With Sistema defaulting to 1, the stored
         // value applies only when configuration sets it to 0 or below.
         if (settings.Real.CelCoin.Sistema <= 0 && parametrosCelCoin.Sistema > 0)
         {
            settings.Real.CelCoin.Sistema = parametrosCelCoin.Sistema;
         }

         if (settings.Real.CelCoin.TimeoutSeconds <= 0 && parametrosCelCoin.TimeoutEmSegundos > 0)
         {
            settings.Real.CelCoin.TimeoutSeconds = parametrosCelCoin.TimeoutEmSegundos;
         }
      }

      private static void ApplyJ17(ConsigIntegrationSettings settings, Acesso.BLL.BoParametrosJson boParametros, ILogger logger)
      {
         // The first of two J17 records; since Coalesce keeps filled values, a BaseUrl or ApiKey
         // found here beats the same field in the PRCONSIGJ17 record read next.
         var parametrosApiJ17 = TryGet<IXTEREN.Consig.DML.ParametrosApiJ17>(boParametros, IXTEREN.Consig.DML.ParametrosJson.PRCONSIGAPIJ17, logger);
         if (parametrosApiJ17 != null)
         {
            settings.Real.J17.BaseUrl = Coalesce(settings.Real.J17.BaseUrl, parametrosApiJ17.UrlJ17);
            settings.Real.J17.ApiKey = Coalesce(settings.Real.J17.ApiKey, parametrosApiJ17.ApiKeyJ17);

            if (settings.Real.J17.Sistema <= 0 && parametrosApiJ17.Sistema > 0)
            {
               settings.Real.J17.Sistema = parametrosApiJ17.Sistema;
            }

            // A null BankIdJ17 becomes 0 and so never replaces the configured value.
            var bankIdFromApiJ17 = parametrosApiJ17.BankIdJ17 ?? 0;
            if (settings.Real.J17.BankId <= 0 && bankIdFromApiJ17 > 0)
            {
               settings.Real.J17.BankId = bankIdFromApiJ17;
            }

            var modalityFromApiJ17 = parametrosApiJ17.ModalityIdJ17 ?? 0;
            if (settings.Real.J17.ModalityId <= 0 && modalityFromApiJ17 > 0)
            {
               settings.Real.J17.ModalityId = modalityFromApiJ17;
            }
         }

         // Second J17 record; it still runs when the first is missing, and is the only source here
         // for Username and Password.
         var parametrosJ17 = TryGet<IXTEREN.Consig.DML.ParametrosJ17>(boParametros, IXTEREN.Consig.DML.ParametrosJson.PRCONSIGJ17, logger);
         if (parametrosJ17 == null)
         {
            return;
         }

         settings.Real.J17.BaseUrl = Coalesce(settings.Real.J17.BaseUrl, parametrosJ17.URLJ17);
         settings.Real.J17.ApiKey = Coalesce(settings.Real.J17.ApiKey, parametrosJ17.J17ApiKey);
         settings.Real.J17.Username = Coalesce(settings.Real.J17.Username, parametrosJ17.J17Usuario);
         settings.Real.J17.Password = Coalesce(settings.Real.J17.Password, parametrosJ17.J17Senha);
      }

      /// <summary>
      /// Credentials and the release code come from two separate records; either may be absent
      /// without affecting the other.
      /// </summary>
      private static void ApplyFgts(ConsigIntegrationSettings settings, Acesso.BLL.BoParametrosJson boParametros, ILogger logger)
      {
         var parametrosFgts = TryGet<IXTEREN.Consig.DML.ParametrosFgts>(boParametros, IXTEREN.Consig.DML.ParametrosJson.PRCONSIGAPIFGTS, logger);
         if (parametrosFgts != null)
         {
            settings.Real.Fgts.BaseUrl = Coalesce(settings.Real.Fgts.BaseUrl, parametrosFgts.UrlFGTS);
            settings.Real.Fgts.ClientId = Coalesce(settings.Real.Fgts.ClientId, parametrosFgts.FGTSClientID);
            settings.Real.Fgts.ClientSecret = Coalesce(settings.Real.Fgts.ClientSecret, parametrosFgts.FGTSClientSecret);
            settings.Real.Fgts.Username = Coalesce(settings.Real.Fgts.Username, parametrosFgts.FGTSUser);
            settings.Real.Fgts.Password = Coalesce(settings.Real.Fgts.Password, parametrosFgts.FGTSSenha);
         }

         var parametrosCodigoLiberacao = TryGet<IXTEREN.Consig.DML.ParametrosCodigoLiberacao>(boParametros, IXTEREN.Consig.DML.ParametrosJson.PRCONSIGCODIGOSLIBERACAO, logger);
         if (parametrosCodigoLiberacao != null)
         {
            // Example: configured "" and stored " 123 " gives "123"; configured default kept when
            // non-blank.
            settings.Real.Fgts.CodigoLiberacaoCliente = Coalesce(settings.Real.Fgts.CodigoLiberacaoCliente, parametrosCodigoLiberacao.CodigoLiberacaoCliente);
         }
      }

      private static void ApplyGerais(ConsigIntegrationSettings settings, Acesso.BLL.BoParametrosJson boParametros, ILogger logger)
      {
         var parametrosGerais = TryGet<IXTEREN.Consig.DML.ParametrosGerais>(boParametros, IXTEREN.Consig.DML.ParametrosJson.PRCONSIGPARAMETROSGERAIS, logger);
         if (parametrosGerais == null)
         {
            return;
         }

         // Example: configured 0 and stored 12 gives 12; configured 7 and stored 12 keeps 7.
         if (settings.Real.Fgts.QuantidadePeriodos <= 0 && parametrosGerais.QtdPeriodoFGTS > 0)
         {
            settings.Real.Fgts.QuantidadePeriodos = parametrosGerais.QtdPeriodoFGTS;
         }
      }

      /// <summary>
      /// Returns null both when the record is absent and when reading it fails, so callers treat
      /// both the same way and skip that record.
      /// </summary>
      private static T TryGet<T>(Acesso.BLL.BoParametrosJson boParametros, IXTEREN.Consig.DML.ParametrosJson parametro, ILogger logger) where T : class
      {
         try
         {
            // The parameter's ToString() text is the lookup key passed to ConsultarParametroJson.
            return boParametros.ConsultarParametroJson<T>(parametro.ToString());
         }
         catch (Exception ex)
         {
            // Debug level only, since a missing record is an expected case here.
            logger.LogDebug(ex, "Falha ao ler parametro {Parametro} via ParametrosJson.", parametro);
            return null;
         }
      }

      /// <summary>
      /// Picks the configured value if it has any non-whitespace text, else the trimmed stored
      /// value, else a non-null fallback.
      /// </summary>
      private static string Coalesce(string currentValue, string incomingValue)
      {
         // The configured value is returned as is, untrimmed.
         if (!string.IsNullOrWhiteSpace(currentValue))
         {
            return currentValue;
         }

         if (string.IsNullOrWhiteSpace(incomingValue))
         {
            // Example: current "  " with stored null returns "  "; current null with stored null
            // returns "", keeping the property non-null.
            return currentValue ?? string.Empty;
         }

         // Example: current "" with stored "  abc " returns "abc".
         return incomingValue.Trim();
      }
   }
}
