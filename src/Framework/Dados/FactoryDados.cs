using System;
using MySqlConnector;

namespace IXTEREN.Dados
{
    /// <summary>
    /// Creates the data object for a system name. The server comes from environment variables
    /// (IXTEREN_DB_HOST, IXTEREN_DB_PORT, IXTEREN_DB_USER, IXTEREN_DB_PASSWORD), defaulting to a
    /// local MariaDB; the database is chosen from the system name.
    /// </summary>
    public static class FactoryDados
    {
        public const string VarHost = "IXTEREN_DB_HOST";
        public const string VarPort = "IXTEREN_DB_PORT";
        public const string VarUser = "IXTEREN_DB_USER";
        public const string VarPassword = "IXTEREN_DB_PASSWORD";

        public static IDALDados CreateDALDados(string system)
        {
            return new DALDadosMySql(MontarStringConexao(system));
        }

        /// <summary>The installation code does not change the connection.</summary>
        public static IDALDados CreateDALDados(string udl, string codInstalacao)
        {
            return CreateDALDados(udl);
        }

        /// <summary>Only the system name chooses the connection; the other arguments are
        /// accepted and not used.</summary>
        public static IDALDados CreateDALDados(string system, string tipoRecuperacao, string codigoBackOffice, tpBaseConexao tp)
        {
            return CreateDALDados(system);
        }

        /// <summary>"BPOCONSIG" -> bpoconsig, "BPOACECONSIG" -> bpoaceconsig, any other name is
        /// lower-cased.</summary>
        public static string NomeBanco(string system)
        {
            if (string.IsNullOrWhiteSpace(system))
                throw new ArgumentException("Nome do sistema não informado.", "system");
            string nome = system.Trim();
            if (string.Equals(nome, "BPOCONSIG", StringComparison.OrdinalIgnoreCase))
                return "bpoconsig";
            if (string.Equals(nome, "BPOACECONSIG", StringComparison.OrdinalIgnoreCase))
                return "bpoaceconsig";
            return nome.ToLowerInvariant();
        }

        public static string MontarStringConexao(string system)
        {
            var builder = new MySqlConnectionStringBuilder
            {
                Server = Ler(VarHost, "127.0.0.1"),
                Port = uint.Parse(Ler(VarPort, "3306")),
                UserID = Ler(VarUser, "ixteren"),
                Password = Ler(VarPassword, "ixteren"),
                Database = NomeBanco(system),
                // Ambient System.Transactions scopes are joined (MySqlConnector default, kept explicit).
                AutoEnlist = true,
                // Raw SQL may use @user variables.
                AllowUserVariables = true,
                // CHAR(36) columns stay strings.
                GuidFormat = MySqlGuidFormat.None
            };
            return builder.ConnectionString;
        }

        private static string Ler(string nome, string padrao)
        {
            string valor = Environment.GetEnvironmentVariable(nome);
            return string.IsNullOrEmpty(valor) ? padrao : valor;
        }
    }
}
