// Stand-in for NLog.Database's DatabaseTarget (package not served here): an NLog target that runs its
// CommandText on its ConnectionString (MariaDB, through MySqlConnector) for each log event, binding the
// configured parameters rendered from their layouts. Compiled into the library (src/IXTEREN.Consig.csproj).
using System.Collections.Generic;
using System.Data;
using MySqlConnector;
using NLog.Layouts;

namespace NLog.Targets
{
    public class DatabaseParameterInfo
    {
        public DatabaseParameterInfo()
        {
        }

        public DatabaseParameterInfo(string name, Layout layout)
        {
            Name = name;
            Layout = layout;
        }

        public string Name { get; set; }

        public Layout Layout { get; set; }
    }

    [Target("Database")]
    public class DatabaseTarget : Target
    {
        public DatabaseTarget()
        {
        }

        public DatabaseTarget(string name) : this()
        {
            Name = name;
        }

        public string ConnectionString { get; set; }

        public CommandType CommandType { get; set; } = CommandType.Text;

        public string CommandText { get; set; }

        public IList<DatabaseParameterInfo> Parameters { get; } = new List<DatabaseParameterInfo>();

        protected override void Write(LogEventInfo logEvent)
        {
            using (var conexao = new MySqlConnection(ConnectionString))
            using (var comando = conexao.CreateCommand())
            {
                comando.CommandType = CommandType;
                comando.CommandText = CommandText;
                foreach (var parametro in Parameters)
                {
                    comando.Parameters.AddWithValue(parametro.Name, parametro.Layout?.Render(logEvent));
                }
                conexao.Open();
                comando.ExecuteNonQuery();
            }
        }
    }
}
