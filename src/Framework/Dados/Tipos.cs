using System;

namespace IXTEREN.Dados
{
    /// <summary>Which base a connection is for; only passed through, it does not change the
    /// connection.</summary>
    public enum tpBaseConexao
    {
        Principal = 0,
        Acesso = 1
    }

    /// <summary>Marker implemented by DAL.BaseTabelas.</summary>
    public interface IBaseTabelas
    {
    }

    /// <summary>A dispatcher whose data object can be shared (DispatcherTransacionalJD).</summary>
    public interface IDispatcherBase
    {
        IDALDados DALDados { get; set; }
    }

    /// <summary>Only named by a using alias in some dispatchers; no member is used.</summary>
    public class AcessoTabelas
    {
    }
}
