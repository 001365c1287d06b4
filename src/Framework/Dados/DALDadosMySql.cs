/*
 * Runs stored procedures and raw SQL against MySQL. Every public call goes through NaConexao,
 * which uses the transaction's connection when one is open, or else opens a pooled connection just
 * for that call. The procedure calls take their parameter list from the database through
 * DeriveParameters and cache it per connection string and procedure. They bind values by position
 * or by name, converting them with ParaBanco. After the run they write OUT values back into the
 * caller's array, converted by DoBanco to the type of the value already in each slot. BeginTrans
 * must come before Commit or Rollback; the two transaction fields hold the state they share.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using MySqlConnector;

namespace IXTEREN.Dados
{
    /// <summary>
    /// IDALDados over MySqlConnector (MariaDB). Outside BeginTrans every call opens and closes its
    /// own pooled connection (which joins an ambient TransactionScope); between BeginTrans and
    /// Commit/Rollback every call runs on one connection inside that transaction.
    /// </summary>
    public class DALDadosMySql : IDALDados, IDadosParaLogin, IDisposable
    {
        /// <summary>A procedure parameter as derived from the database.</summary>
        private sealed class ParametroProc
        {
            /// <summary>
            /// A plain copy of the derived metadata, so the cached arrays hold no MySqlParameter
            /// objects; NovoParametro builds fresh ones for each command.
            /// </summary>
            public string Nome;
            public ParameterDirection Direcao;
            public MySqlDbType Tipo;
            public int Tamanho;
            public byte Precisao;
            public byte Escala;
        }

        // Derived parameter lists per connection string and procedure name. A procedure whose
        // parameters change needs a new process (MySqlConnector caches them per pool as well).
        private static readonly ConcurrentDictionary<string, ParametroProc[]> cacheParametros =
            new ConcurrentDictionary<string, ParametroProc[]>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Besides opening connections, this is the first part of the parameter-cache key.
        /// </summary>
        private readonly string stringConexao;
        /// <summary>
        /// Null outside a transaction; BeginTrans sets it together with transacao, and
        /// EncerrarTransacao clears both.
        /// </summary>
        private MySqlConnection conexaoTransacao;
        private MySqlTransaction transacao;

        public DALDadosMySql(string stringConexao)
        {
            // A null or empty string fails here rather than at the first call.
            if (string.IsNullOrEmpty(stringConexao))
                throw new ArgumentException("String de conexão não informada.", "stringConexao");
            this.stringConexao = stringConexao;
        }

        public string StringConexao()
        {
            return stringConexao;
        }

        #region Procedures, positional values

        public int ExecuteCmd(string proc, ref object[] values)
        {
            // Lambdas cannot capture a ref parameter, so the array is read into a local; OUT
            // values are written into that same array object, and the caller sees them.
            object[] valores = values;
            return Executar(proc, cmd =>
            {
                MySqlParameter[] parametros = VincularPorPosicao(cmd, proc, valores);
                // The reader must be drained before CopiarSaidas, because OUT values are only
                // available after every result set has been read.
                int resultado = LerRetorno(cmd);
                CopiarSaidas(parametros, valores);
                return resultado;
            });
        }

        public int ExecuteCmd(string proc, object[] values)
        {
            // Passing the same array by ref means OUT values still land in the caller's array.
            return ExecuteCmd(proc, ref values);
        }

        public DataSet GetDataSet(string proc, ref object[] values)
        {
            object[] valores = values;
            return Executar(proc, cmd =>
            {
                MySqlParameter[] parametros = VincularPorPosicao(cmd, proc, valores);
                // The adapter reads every result set, so the OUT values are ready when
                // CopiarSaidas runs after it.
                DataSet ds = Preencher(cmd);
                CopiarSaidas(parametros, valores);
                return ds;
            });
        }

        #endregion

        #region Raw SQL

        public DataSet GetDataSet(string key, string sql)
        {
            // The key is not used; the text runs inside the open transaction when there is one.
            if (string.IsNullOrWhiteSpace(sql))
                throw new ArgumentException("Comando SQL não informado.", "sql");
            return NaConexao(cmd =>
            {
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = sql;
                return Preencher(cmd);
            });
        }

        #endregion

        #region Procedures, named values

        public DataSet GetDataSetSemValidacao(string proc, string[] paramNames, ref object[] values, DbType[] types, ParameterDirection[] dirs)
        {
            object[] valores = values;
            return Executar(proc, cmd =>
            {
                // The returned parameters are in the order of paramNames, so index i matches
                // values[i] and dirs[i] when the outputs are copied back.
                MySqlParameter[] parametros = VincularPorNome(cmd, proc, paramNames, valores, types, dirs);
                DataSet ds = Preencher(cmd);
                CopiarSaidasNomeadas(parametros, valores, dirs);
                return ds;
            });
        }

        public void ExecuteCmdSemValidacao(string proc, string[] paramNames, ref object[] values, DbType[] types, ParameterDirection[] dirs)
        {
            object[] valores = values;
            Executar(proc, cmd =>
            {
                MySqlParameter[] parametros = VincularPorNome(cmd, proc, paramNames, valores, types, dirs);
                using (MySqlDataReader reader = cmd.ExecuteReader())
                {
                    // No rows are read, but every result set is skipped so that the OUT parameters
                    // get their values before they are copied.
                    while (reader.NextResult()) { }
                }
                CopiarSaidasNomeadas(parametros, valores, dirs);
                // The 0 only satisfies Executar's generic result; the method returns nothing.
                return 0;
            });
        }

        #endregion

        #region Transactions

        public void BeginTrans()
        {
            // Nested calls are refused; a second BeginTrans before Commit or Rollback throws.
            if (conexaoTransacao != null)
                throw new InvalidOperationException("Já existe uma transação aberta neste objeto de dados.");
            MySqlConnection con = new MySqlConnection(stringConexao);
            try
            {
                con.Open();
                transacao = con.BeginTransaction();
            }
            catch
            {
                con.Dispose();
                transacao = null;
                throw;
            }
            // Set only after success, because NaConexao treats a non-null value as a usable
            // transaction.
            conexaoTransacao = con;
        }

        public void Commit()
        {
            if (transacao == null)
                throw new InvalidOperationException("Não há transação aberta para confirmar.");
            // The finally releases the connection and clears the fields even when Commit throws,
            // so the object returns to per-call connections.
            try
            {
                transacao.Commit();
            }
            finally
            {
                EncerrarTransacao();
            }
        }

        public void Rollback()
        {
            // Doing nothing here lets Dispose run safely whether or not a transaction is open.
            if (transacao == null)
                return;
            try
            {
                transacao.Rollback();
            }
            finally
            {
                EncerrarTransacao();
            }
        }

        private void EncerrarTransacao()
        {
            // Disposing the connection returns it to the pool; nulling both fields is what
            // NaConexao checks next.
            if (transacao != null)
                transacao.Dispose();
            if (conexaoTransacao != null)
                conexaoTransacao.Dispose();
            transacao = null;
            conexaoTransacao = null;
        }

        /// <summary>Rolls back a transaction still open.</summary>
        public void Dispose()
        {
            // Disposing without Commit discards the work done since BeginTrans.
            Rollback();
        }

        #endregion

        #region Execution

        private T Executar<T>(string proc, Func<MySqlCommand, T> acao)
        {
            // A blank name fails before any connection is opened; the name is trimmed for the
            // command and the cache key alike.
            if (string.IsNullOrWhiteSpace(proc))
                throw new ArgumentException("Nome da procedure não informado.", "proc");
            return NaConexao(cmd =>
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = proc.Trim();
                return acao(cmd);
            });
        }

        /// <summary>Runs on the transaction's connection, or on a new pooled connection.</summary>
        private T NaConexao<T>(Func<MySqlCommand, T> acao)
        {
            MySqlConnection con = conexaoTransacao;
            // Only a connection opened here is disposed in the finally; the transaction's
            // connection stays open for later calls.
            bool propria = con == null;
            if (propria)
            {
                con = new MySqlConnection(stringConexao);
                con.Open();
            }
            try
            {
                using (MySqlCommand cmd = con.CreateCommand())
                {
                    // Outside a transaction this is null; inside one it ties the command to the
                    // open transaction, which MySqlConnector requires on a connection with an
                    // active transaction.
                    cmd.Transaction = transacao;
                    return acao(cmd);
                }
            }
            finally
            {
                if (propria)
                    con.Dispose();
            }
        }

        /// <summary>First column of the first row of the first result set as int, else 0; the
        /// remaining result sets are read so the OUT values arrive.</summary>
        private static int LerRetorno(MySqlCommand cmd)
        {
            int retorno = 0;
            using (MySqlDataReader reader = cmd.ExecuteReader())
            {
                // FieldCount guards procedures that return no result set. No row or a NULL first
                // column gives 0; a first value of 5 gives 5, and "abc" gives 0 through ParaInt.
                if (reader.FieldCount > 0 && reader.Read() && !reader.IsDBNull(0))
                    retorno = ParaInt(reader.GetValue(0));
                while (reader.NextResult()) { }
            }
            return retorno;
        }

        private static DataSet Preencher(MySqlCommand cmd)
        {
            DataSet ds = new DataSet();
            using (MySqlDataAdapter adapter = new MySqlDataAdapter(cmd))
            {
                // Fill adds one DataTable per result set, named Table, Table1 and so on.
                adapter.Fill(ds);
            }
            return ds;
        }

        #endregion

        #region Parameters

        private ParametroProc[] ObterParametros(MySqlCommand cmd, string proc)
        {
            // Built from the connection string plus the trimmed name, with a case-insensitive
            // comparer, so "Proc" and " proc" share one entry for the same database.
            string chave = stringConexao + "|" + proc.Trim();
            ParametroProc[] lista;
            if (cacheParametros.TryGetValue(chave, out lista))
                return lista;

            using (MySqlCommand derivar = cmd.Connection.CreateCommand())
            {
                // The derivation runs on the same connection and transaction as the call, so it
                // also works between BeginTrans and Commit.
                derivar.Transaction = cmd.Transaction;
                derivar.CommandType = CommandType.StoredProcedure;
                derivar.CommandText = proc.Trim();
                MySqlCommandBuilder.DeriveParameters(derivar);
                List<ParametroProc> itens = new List<ParametroProc>();
                foreach (MySqlParameter p in derivar.Parameters)
                {
                    // Skipping the return slot keeps positions aligned with the procedure's
                    // declared IN, OUT and INOUT parameters.
                    if (p.Direction == ParameterDirection.ReturnValue)
                        continue;
                    itens.Add(new ParametroProc
                    {
                        Nome = p.ParameterName,
                        Direcao = p.Direction,
                        Tipo = p.MySqlDbType,
                        Tamanho = p.Size,
                        Precisao = p.Precision,
                        Escala = p.Scale
                    });
                }
                lista = itens.ToArray();
            }
            // Two threads can both derive on a miss; the last write wins, and both lists describe
            // the same procedure.
            cacheParametros[chave] = lista;
            return lista;
        }

        private static MySqlParameter NovoParametro(ParametroProc d)
        {
            MySqlParameter p = new MySqlParameter();
            p.ParameterName = d.Nome;
            p.Direction = d.Direcao;
            p.MySqlDbType = d.Tipo;
            p.Size = d.Tamanho;
            p.Precision = d.Precisao;
            p.Scale = d.Escala;
            return p;
        }

        /// <summary>Values bound in the procedure's parameter order; missing trailing values are
        /// NULL; more values than parameters is an error.</summary>
        private MySqlParameter[] VincularPorPosicao(MySqlCommand cmd, string proc, object[] valores)
        {
            ParametroProc[] derivados = ObterParametros(cmd, proc);
            // A null array counts as zero values. For a procedure with 3 parameters, 2 values
            // leave the third NULL and 4 values throw.
            int quantidade = valores == null ? 0 : valores.Length;
            if (quantidade > derivados.Length)
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture,
                    "A procedure {0} tem {1} parâmetro(s), mas foram informados {2} valores.",
                    proc, derivados.Length, quantidade), "values");

            MySqlParameter[] parametros = new MySqlParameter[derivados.Length];
            for (int i = 0; i < derivados.Length; i++)
            {
                MySqlParameter p = NovoParametro(derivados[i]);
                // OUT parameters are also given the caller's value or NULL; INOUT parameters send
                // that value in.
                p.Value = i < quantidade ? ParaBanco(valores[i]) : DBNull.Value;
                cmd.Parameters.Add(p);
                parametros[i] = p;
            }
            return parametros;
        }

        /// <summary>Values bound by name (leading @ or ? ignored, case-insensitive); parameters of
        /// the procedure not named are NULL. Returns the command parameter for each given name.</summary>
        private MySqlParameter[] VincularPorNome(MySqlCommand cmd, string proc, string[] nomes, object[] valores, DbType[] tipos, ParameterDirection[] direcoes)
        {
            int quantidade = nomes == null ? 0 : nomes.Length;
            // Names and values must pair one to one; a null array counts as zero.
            if ((valores == null ? 0 : valores.Length) != quantidade)
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture,
                    "Procedure {0}: {1} nome(s) de parâmetro e {2} valor(es).", proc, quantidade, valores == null ? 0 : valores.Length), "values");

            ParametroProc[] derivados = ObterParametros(cmd, proc);
            MySqlParameter[] doBanco = new MySqlParameter[derivados.Length];
            // Every derived parameter is added with NULL first, so the call always passes the full
            // argument list and unnamed ones go as NULL.
            for (int i = 0; i < derivados.Length; i++)
            {
                doBanco[i] = NovoParametro(derivados[i]);
                doBanco[i].Value = DBNull.Value;
                cmd.Parameters.Add(doBanco[i]);
            }

            MySqlParameter[] informados = new MySqlParameter[quantidade];
            for (int i = 0; i < quantidade; i++)
            {
                string nome = NormalizarNome(nomes[i]);
                // Both sides are normalized, so "@pValor", "?pvalor" and "pValor" all match the
                // parameter pValor.
                int indice = Array.FindIndex(derivados, d => string.Equals(NormalizarNome(d.Nome), nome, StringComparison.OrdinalIgnoreCase));
                if (indice < 0)
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture,
                        "A procedure {0} não tem o parâmetro {1}.", proc, nomes[i]), "paramNames");
                object valor = ParaBanco(valores[i]);
                // types may be null or shorter than names; values past its end are sent without
                // conversion.
                if (tipos != null && i < tipos.Length)
                    valor = ConverterPara(valor, tipos[i]);
                // Naming the same parameter twice sets it twice, so the later value wins and both
                // returned slots point to that one parameter.
                doBanco[indice].Value = valor;
                informados[i] = doBanco[indice];
            }
            return informados;
        }

        private static string NormalizarNome(string nome)
        {
            if (nome == null)
                return string.Empty;
            nome = nome.Trim();
            // Only one leading @ or ? is removed, then backticks at both ends; " @`pId` " becomes
            // "pId".
            if (nome.StartsWith("@", StringComparison.Ordinal) || nome.StartsWith("?", StringComparison.Ordinal))
                nome = nome.Substring(1);
            return nome.Trim('`');
        }

        private static void CopiarSaidas(MySqlParameter[] parametros, object[] valores)
        {
            if (valores == null)
                return;
            // Here position i is both the procedure parameter and the array slot; IN slots keep
            // the caller's value.
            for (int i = 0; i < valores.Length && i < parametros.Length; i++)
            {
                ParameterDirection d = parametros[i].Direction;
                if (d == ParameterDirection.Output || d == ParameterDirection.InputOutput)
                    valores[i] = DoBanco(parametros[i].Value, valores[i]);
            }
        }

        private static void CopiarSaidasNomeadas(MySqlParameter[] parametros, object[] valores, ParameterDirection[] direcoes)
        {
            if (valores == null)
                return;
            for (int i = 0; i < valores.Length && i < parametros.Length; i++)
            {
                bool saidaNoBanco = parametros[i].Direction == ParameterDirection.Output || parametros[i].Direction == ParameterDirection.InputOutput;
                // A value is copied back only when the procedure declares the parameter as output
                // and the caller asked for it; with null dirs nothing is copied.
                bool saidaPedida = direcoes != null && i < direcoes.Length && direcoes[i] != ParameterDirection.Input;
                if (saidaNoBanco && saidaPedida)
                    valores[i] = DoBanco(parametros[i].Value, valores[i]);
            }
        }

        #endregion

        #region Value conversion

        /// <summary>null -> DBNull, enum -> its integer value, bool -> 1/0, Guid/char -> text.</summary>
        private static object ParaBanco(object valor)
        {
            if (valor == null || valor is DBNull)
                return DBNull.Value;
            // An enum is sent as its underlying integer, so a member with value 2 is sent as 2,
            // not as its name.
            if (valor is Enum)
                return Convert.ChangeType(valor, Enum.GetUnderlyingType(valor.GetType()), CultureInfo.InvariantCulture);
            // Booleans go as 1 or 0; Guid and char go as their text.
            if (valor is bool)
                return (bool)valor ? 1 : 0;
            if (valor is Guid || valor is char)
                return valor.ToString();
            return valor;
        }

        /// <summary>Converts a value to the caller's declared DbType when it is not already of that
        /// kind (e.g. "12" for Int32); anything that does not convert is sent as it is.</summary>
        private static object ConverterPara(object valor, DbType tipo)
        {
            // Only strings are parsed into numeric types; a number already given is left as it is.
            // "12" with Int32 gives 12, while "12a" raises FormatException and is sent as "12a".
            if (valor is DBNull)
                return valor;
            try
            {
                switch (tipo)
                {
                    case DbType.Int16: return valor is string ? (object)Convert.ToInt16(valor, CultureInfo.InvariantCulture) : valor;
                    case DbType.Int32: return valor is string ? (object)Convert.ToInt32(valor, CultureInfo.InvariantCulture) : valor;
                    case DbType.Int64: return valor is string ? (object)Convert.ToInt64(valor, CultureInfo.InvariantCulture) : valor;
                    case DbType.Decimal:
                    case DbType.Currency: return valor is string ? (object)Convert.ToDecimal(valor, CultureInfo.InvariantCulture) : valor;
                    case DbType.String:
                    case DbType.AnsiString:
                    case DbType.StringFixedLength:
                    case DbType.AnsiStringFixedLength:
                        // String types turn anything but a byte array into invariant-culture text,
                        // so 1.5m is sent as "1.5".
                        return valor is byte[] ? valor : Convert.ToString(valor, CultureInfo.InvariantCulture);
                    default: return valor;
                }
            }
            catch (FormatException)
            {
                return valor;
            }
            catch (OverflowException)
            {
                return valor;
            }
        }

        /// <summary>An OUT value converted to the type of the placeholder the caller put in the slot
        /// (0 -> int, 0L -> long, false -> bool, "" -> string, enum -> enum); DBNull stays DBNull.</summary>
        private static object DoBanco(object novo, object anterior)
        {
            // A NULL OUT value replaces the placeholder with DBNull whatever the placeholder was.
            if (novo == null || novo is DBNull)
                return DBNull.Value;
            // A null or DBNull placeholder gives no type to convert to, so the driver's value is
            // returned as it is.
            if (anterior == null || anterior is DBNull)
                return novo;
            Type tipo = anterior.GetType();
            if (tipo.IsInstanceOfType(novo))
                return novo;
            try
            {
                if (tipo.IsEnum)
                    return Enum.ToObject(tipo, Convert.ToInt64(novo, CultureInfo.InvariantCulture));
                if (tipo == typeof(bool))
                {
                    string texto = novo as string;
                    if (texto != null)
                    {
                        texto = texto.Trim();
                        // Text "1", "S" or "true" (any case, trimmed) gives true; any other text
                        // gives false.
                        return texto == "1" || texto.Equals("S", StringComparison.OrdinalIgnoreCase) || texto.Equals("true", StringComparison.OrdinalIgnoreCase);
                    }
                    return Convert.ToBoolean(novo, CultureInfo.InvariantCulture);
                }
                // e.g. a placeholder 0 with an OUT value of 5L gives the int 5; when conversion
                // fails the driver's value is returned unchanged.
                if (novo is IConvertible && typeof(IConvertible).IsAssignableFrom(tipo))
                    return Convert.ChangeType(novo, tipo, CultureInfo.InvariantCulture);
            }
            catch (FormatException) { }
            catch (InvalidCastException) { }
            catch (OverflowException) { }
            return novo;
        }

        private static int ParaInt(object valor)
        {
            try
            {
                // Booleans give 1 or 0 and strings are parsed with TryParse, so " 42 " gives 42
                // and "x" gives 0.
                if (valor is bool)
                    return (bool)valor ? 1 : 0;
                string texto = valor as string;
                if (texto != null)
                {
                    int n;
                    return int.TryParse(texto.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out n) ? n : 0;
                }
                if (valor is IConvertible)
                    return Convert.ToInt32(valor, CultureInfo.InvariantCulture);
            }
            catch (FormatException) { }
            catch (InvalidCastException) { }
            catch (OverflowException) { }
            return 0;
        }

        #endregion
    }
}
