/*
 * Lists the nine IOCTipoIOC values, numbered 0 through 8, exchanged with CelCoin as the EnumMember
 * text or the integer.
 */
namespace IXTEREN.Consig.Integrations.OpenApis.CelCoin {
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public enum IOCTipoIOC
    {
        /// <summary>
        /// IocIsento is 0, and so it is the default for any unassigned field of this type.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMember(Value = @"IocIsento")]
        IocIsento = 0,
    
        /// <summary>
        /// Five members, 1 through 5, start with Ioc2219, and plain Ioc2219 is 2, not 1. The digits
        /// are part of the name and the wire text. Each longer variant is a separate value, not a
        /// flag combined with Ioc2219.
        /// </summary>
        [global::System.Runtime.Serialization.EnumMember(Value = @"Ioc2219SaldoDevedor")]
        Ioc2219SaldoDevedor = 1,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"Ioc2219")]
        Ioc2219 = 2,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"Ioc2219PeriodosRegul")]
        Ioc2219PeriodosRegul = 3,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"Ioc2219SaldoDevedorOpPrice")]
        Ioc2219SaldoDevedorOpPrice = 4,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"Ioc2219SaldoDevedorIncluindoJurosCarencia")]
        Ioc2219SaldoDevedorIncluindoJurosCarencia = 5,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"IocValorFixo")]
        IocValorFixo = 6,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"Ioc6655")]
        Ioc6655 = 7,
    
        [global::System.Runtime.Serialization.EnumMember(Value = @"IocMeuCashCard")]
        IocMeuCashCard = 8,
    }
}
