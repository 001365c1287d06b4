/*
 * Reads an authorization status and an error message out of JSON responses that may nest them in
 * wrapper objects or in strings holding JSON, and classifies status strings. The public parsers
 * never throw: blank or malformed input yields an empty string for status and null for the
 * message. The private recursive walkers check the current object first, then descend into
 * payload, data, authorization and response in that order, returning the first non-blank value;
 * strings that look like JSON are parsed again, and each descent or reparse adds one depth level
 * up to a cap. Status checks trim and ignore case.
 */
using System;
using IXTEREN.Consig.BLL;
using IXTEREN.Consig.DML;
using IXTEREN.Consig.Mappers;
using IXTEREN.Padrao.DTOs;
using IXTEREN.Padrao.Exceptions;
using IXTEREN.Padrao.Parametros;
using Newtonsoft.Json.Linq;

namespace IXTEREN.Consig.Helpers;

public static class CelcoinAuthorizationHelper
{
    /// <summary>
    /// Compared after trimming and case-insensitively, so " authorized " matches.
    /// </summary>
    public const string AuthorizedStatus = "AUTHORIZED";
    public const string WaitingSignatureStatus = "WAITING_SIGNATURE";
    public const string NotAuthorizedStatus = "NOT_AUTHORIZED";
    public const string NotAvailableStatus = "NOT_AVAILABLE";

    public static string ObterStatus(string? json)
    {
        if (string.IsNullOrWhiteSpace(json))
        {
            return string.Empty;
        }

        try
        {
            // Any parse failure is swallowed and reported as an empty status rather than an
            // exception.
            return ObterStatus(JToken.Parse(json), 0);
        }
        catch
        {
            return string.Empty;
        }
    }

    public static bool IsAutorizada(string? status)
    {
        return string.Equals(status?.Trim(), AuthorizedStatus, StringComparison.OrdinalIgnoreCase);
    }

    public static bool IsPendente(string? status)
    {
        // A blank or missing status counts as pending, so absence of a status is never treated as
        // a final outcome.
        if (string.IsNullOrWhiteSpace(status))
        {
            return true;
        }

        // Normalizes before matching, e.g. " waiting_signature " becomes "WAITING_SIGNATURE" and
        // is pending.
        var _status = status.Trim().ToUpperInvariant();

        if (_status == "PENDING" ||
            _status == "WAITING" ||
            _status == WaitingSignatureStatus ||
            _status == "PENDING_SIGNATURE" ||
            _status == "PROCESSING")
        { return true; }

        return false;
    }

    public static bool IsIndisponivel(string? status)
    {
        return string.Equals(status?.Trim(), NotAvailableStatus, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Alias with identical behavior.
    /// </summary>
    public static bool IsNotAvailable(string? status)
    {
        return IsIndisponivel(status);
    }

    public static string? ObterMensagemErro(string? json)
    {
        if (string.IsNullOrWhiteSpace(json))
        {
            return null;
        }

        try
        {
            return ObterMensagemErro(JToken.Parse(json), 0);
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Alias with identical behavior.
    /// </summary>
    public static string? ObterErrorMessage(string? json)
    {
        return ObterMensagemErro(json);
    }

    private static string ObterStatus(JToken? token, int depth)
    {
        // The root is depth 0, so search stops once a value is five levels down; this bounds
        // recursion on deeply nested or repeatedly string-encoded input.
        if (token == null || depth > 4)
        {
            return string.Empty;
        }

        if (token.Type == JTokenType.String)
        {
            var _json = token.Value<string>();

            if (string.IsNullOrWhiteSpace(_json))
            {
                return string.Empty;
            }

            _json = _json.Trim();

            // Plain text strings are not JSON and are skipped without parsing.
            if (!_json.StartsWith("{", StringComparison.Ordinal) && !_json.StartsWith("[", StringComparison.Ordinal))
            {
                return string.Empty;
            }

            try
            {
                // A JSON string inside a string costs a depth level just like descending into a
                // property.
                return ObterStatus(JToken.Parse(_json), depth + 1);
            }
            catch
            {
                return string.Empty;
            }
        }

        // Arrays land here and yield nothing; only objects are searched.
        if (token is not JObject _obj)
        {
            return string.Empty;
        }

        var _status = _obj.GetValue("status", StringComparison.OrdinalIgnoreCase)?.ToString();

        if (!string.IsNullOrWhiteSpace(_status))
        {
            return _status.Trim();
        }

        // Order decides ties: for {"data":{"status":"A"},"response":{"status":"B"}} the result is
        // "A".
        string[] _candidatos =
        {
            "payload",
            "data",
            "authorization",
            "response"
        };

        foreach (var _candidato in _candidatos)
        {
            var _valor = ObterStatus(_obj.GetValue(_candidato, StringComparison.OrdinalIgnoreCase), depth + 1);

            if (!string.IsNullOrWhiteSpace(_valor))
            {
                return _valor;
            }
        }

        return string.Empty;
    }

    private static string? ObterMensagemErro(JToken? token, int depth)
    {
        if (token == null || depth > 4)
        {
            return null;
        }

        if (token.Type == JTokenType.String)
        {
            var _json = token.Value<string>();

            if (string.IsNullOrWhiteSpace(_json))
            {
                return null;
            }

            _json = _json.Trim();

            if (!_json.StartsWith("{", StringComparison.Ordinal) && !_json.StartsWith("[", StringComparison.Ordinal))
            {
                return null;
            }

            try
            {
                return ObterMensagemErro(JToken.Parse(_json), depth + 1);
            }
            catch
            {
                return null;
            }
        }

        if (token is not JObject _obj)
        {
            return null;
        }

        // Checked in priority order, so when both error_message and message exist, error_message
        // wins.
        string[] _propriedades =
        {
            "error_message",
            "errorMessage",
            "error",
            "message"
        };

        foreach (var _propriedade in _propriedades)
        {
            var _valor = _obj.GetValue(_propriedade, StringComparison.OrdinalIgnoreCase)?.ToString();

            if (!string.IsNullOrWhiteSpace(_valor))
            {
                return _valor.Trim();
            }
        }

        // Wrappers are searched only after the current object's own message properties come up
        // blank.
        string[] _candidatos =
        {
            "payload",
            "data",
            "authorization",
            "response"
        };

        foreach (var _candidato in _candidatos)
        {
            var _valor = ObterMensagemErro(_obj.GetValue(_candidato, StringComparison.OrdinalIgnoreCase), depth + 1);

            if (!string.IsNullOrWhiteSpace(_valor))
            {
                return _valor;
            }
        }

        return null;
    }
}
