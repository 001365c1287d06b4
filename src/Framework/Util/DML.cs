using System;
using System.Collections.Generic;
using IXTEREN.Util.Tipos;

namespace IXTEREN.Util.DML
{
    public static class EnumUtil
    {
        /// <summary>The member of pTipo whose DefaultValue is the text, or the type's default (0) when none is.</summary>
        public static object GetEnumByDefaultValue(string pValor, Type pTipo)
            => EnumExtensions.Encontrar(pTipo, pValor, EnumExtensions.ToDefaultValue) ?? Enum.ToObject(pTipo, 0);

        /// <summary>The member of pTipo whose DefaultValue is the text, or pPadrao when none is.</summary>
        public static object GetEnumByDefaultValue(this string pValor, Type pTipo, object pPadrao)
            => EnumExtensions.Encontrar(pTipo, pValor, EnumExtensions.ToDefaultValue) ?? pPadrao;
    }

    public static class JDEnum
    {
        /// <summary>How an expense of a loan is calculated.</summary>
        public enum TipoCalculoDespesa
        {
            None,
            Fixo,
            FixoFlexivel,
            Seguro,
            TCP,
            PP_TCP,
            TarifaCadastroFixa,
            TarifaCadastroPercentual,
            TACPercentual,
            OutrasTaxasFixas,
            OutrasTaxasPercentuais,
            PercentualLivreComSobreDespesa,
            CESH,
            /// <summary>The registration fee (TC): fixed, the converters' TCP; percent of the principal, PP_TCP.</summary>
            TCProvioneAdministracao = TCP,
            Tarifa_Cadastro_Cliente = PP_TCP
        }
    }

    public class CmssPromotora
    {
        public int CodigoPromotora { get; set; }

        public string NomePromotora { get; set; }

        public string CNPJ { get; set; }
    }

    public class CmssPromotoras : List<CmssPromotora>
    {
    }
}

namespace IXTEREN.Util.BLL
{
    public interface IBoCmssPromotora
    {
        IXTEREN.Util.DML.CmssPromotoras ConsultarListaPromotoras();
    }
}
