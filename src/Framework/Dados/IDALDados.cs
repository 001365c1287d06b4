using System;
using System.Data;

namespace IXTEREN.Dados
{
    /// <summary>
    /// Data access used by every DAL dispatcher. Procedures are called by name; the positional
    /// overloads bind the array's values in the procedure's parameter order and copy OUT/INOUT
    /// values back into the same slots after the call.
    /// </summary>
    public interface IDALDados
    {
        /// <summary>Runs a procedure; returns the first column of the first row of its first
        /// result set when that converts to int (the procedure's "return value"), else 0.</summary>
        int ExecuteCmd(string proc, ref object[] values);

        /// <summary>Same as the ref overload; OUT values are still written into the array.</summary>
        int ExecuteCmd(string proc, object[] values);

        /// <summary>Runs a procedure; one DataTable per result set.</summary>
        DataSet GetDataSet(string proc, ref object[] values);

        /// <summary>Runs raw SQL text (the key is not used); one DataTable per result set.</summary>
        DataSet GetDataSet(string key, string sql);

        /// <summary>Runs a procedure with explicitly named and typed parameters.</summary>
        DataSet GetDataSetSemValidacao(string proc, string[] paramNames, ref object[] values, DbType[] types, ParameterDirection[] dirs);

        /// <summary>Runs a procedure with explicitly named and typed parameters.</summary>
        void ExecuteCmdSemValidacao(string proc, string[] paramNames, ref object[] values, DbType[] types, ParameterDirection[] dirs);

        /// <summary>Opens one connection and a transaction; every call on this object runs in it
        /// until Commit or Rollback.</summary>
        void BeginTrans();

        void Commit();

        /// <summary>Rolls back the open transaction; does nothing when none is open.</summary>
        void Rollback();
    }

    /// <summary>The object returned by FactoryDados.CreateDALDados is cast to this to read its
    /// connection string.</summary>
    public interface IDadosParaLogin
    {
        string StringConexao();
    }
}
