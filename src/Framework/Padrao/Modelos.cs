/*
 * Plain data classes for combo-box items, a partner API's address and credentials, the concrete
 * margin-consultation record, and the outcome of a margin check. They only store what callers
 * assign and hold no logic.
 */
using System;
using IXTEREN.Padrao.Interfaces;
using IXTEREN.Padrao.Tipos;

namespace IXTEREN.Padrao.Modelos
{
    public class ComboBoxItemModel<T>
    {
        public ComboBoxItemModel(string pTexto, T pValor)
        {
            Texto = pTexto;
            Valor = pValor;
        }

        public string Texto { get; set; }

        public T Valor { get; set; }
    }

    /// <summary>Settings of a partner API: its address and credentials.</summary>
    public class BaseParametrosApi
    {
        public string UrlApi { get; set; }

        public string ApiKey { get; set; }

        public string Usuario { get; set; }

        public string Senha { get; set; }
    }

    /// <summary>
    /// Auto-properties only. Enum members start at their value 0 until set, which is NaoSeAplica,
    /// Consultar and Pendente.
    /// </summary>
    public class BaseGestoraMargem : IGestoraMargem
    {
        public int Id { get; set; }
        public string LoginUsuario { get; set; }
        public string IP { get; set; }
        public string CPF { get; set; }
        public string ServMatri { get; set; }
        public ProcessadoraMargem Gestora { get; set; }
        public TipoServicoGestora TipoServico { get; set; }
        public double Margem { get; set; }
        public string TipoMargem { get; set; }
        public int CodEmpr { get; set; }
        public int CodigoPromotora { get; set; }
        public int CodigoRetornoAPI { get; set; }
        public bool StatusRequest { get; set; }
        public DateTime DataConsulta { get; set; }
        public TipoStatusMargem StatusMargem { get; set; }
    }

    public class ValidaConsultaMargemBase
    {
        public bool IsValid { get; set; }

        public double Margem { get; set; }

        public string TipoMargem { get; set; }
    }
}
