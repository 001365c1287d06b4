namespace IXTEREN.Consig.Integrations.OpenApis.J17
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public class Operacao 
    {
        [Newtonsoft.Json.JsonProperty("numero_ccb", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public object Numero_ccb { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("codigo_contrato", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Codigo_contrato { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("cnpj_promotora", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        [System.ComponentModel.DataAnnotations.StringLength(14, MinimumLength = 14)]
        public string Cnpj_promotora { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("data_aceite", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public System.DateTimeOffset Data_aceite { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("data_liberacao", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public System.DateTimeOffset Data_liberacao { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("valor_total", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public float Valor_total { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("valor_iof", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public float Valor_iof { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("profissao", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Profissao { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("produto", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int Produto { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("codempresa", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int Codempresa { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("cod_cliente", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Cod_cliente { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("taxa", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public float Taxa { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("prazo", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Prazo { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("modalidade", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public OperacaoModalidade Modalidade { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("periodicidade", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public OperacaoPeriodicidade Periodicidade { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("perc_iof", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public float Perc_iof { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("data_primeiro_vencimento", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public System.DateTimeOffset Data_primeiro_vencimento { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("valor_parcela", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public float Valor_parcela { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("valor_tarifas", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public float Valor_tarifas { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("tarifa_titulo", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public float Tarifa_titulo { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("tac", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public float Tac { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("perc_iof_adicional", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public float Perc_iof_adicional { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("id_cliente", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id_cliente { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("cpfcnpj_cliente", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Cpfcnpj_cliente { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("possui_cnh", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Possui_cnh { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("matricula_cliente", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Matricula_cliente { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("nome_cliente", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Nome_cliente { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("nome_cliente_cartao", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Nome_cliente_cartao { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("email_cliente", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Email_cliente { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("endereco_cliente", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Endereco_cliente { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("bairro_cliente", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Bairro_cliente { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("cidade_cliente", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Cidade_cliente { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("estado_cliente", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Estado_cliente { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("numendereco", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Numendereco { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("tipo_endereco", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Tipo_endereco { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("cep_cliente", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Cep_cliente { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("tempo_residencia", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Tempo_residencia { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("ramo_atividade", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Ramo_atividade { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("telefone_cliente", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Telefone_cliente { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("tipo_documento", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Tipo_documento { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("estado_civil", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Estado_civil { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("tiporesidencia", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Tiporesidencia { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("rg", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Rg { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("orgaorg", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Orgaorg { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("uf_orgaorg", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Uf_orgaorg { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("nacionalidade", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Nacionalidade { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("complemento", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Complemento { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("nascimento", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public System.DateTimeOffset Nascimento { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("sexo", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public OperacaoSexo Sexo { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("dtexprg", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public System.DateTimeOffset Dtexprg { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("naturalidade", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Naturalidade { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("cpfconj", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [System.ComponentModel.DataAnnotations.StringLength(11, MinimumLength = 11)]
        public string Cpfconj { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("rg_conjuge", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [System.ComponentModel.DataAnnotations.StringLength(9, MinimumLength = 9)]
        public string Rg_conjuge { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("nomeconjuge", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Nomeconjuge { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("dtnascconjuge", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset Dtnascconjuge { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("renda_conjuge", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public float Renda_conjuge { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("mae", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Mae { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("pai", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Pai { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("numdependentes", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int Numdependentes { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("fonecel", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Fonecel { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("codstatus", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int Codstatus { get; set; } = default!;

        [Newtonsoft.Json.JsonProperty("codfundo", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int Codfundo { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("codconveniada", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int Codconveniada { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("temporesidencia", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Temporesidencia { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("conta_bancaria", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public ContaBancaria Conta_bancaria { get; set; } = new ContaBancaria();

        [Newtonsoft.Json.JsonProperty("dados_empregador", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Empregador Dados_empregador { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("vencimentos", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<Vencimento> Vencimentos { get; set; } = new System.Collections.ObjectModel.Collection<Vencimento>();
    
        [Newtonsoft.Json.JsonProperty("arquivos", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public Arquivos Arquivos { get; set; } = new Arquivos();

        [Newtonsoft.Json.JsonProperty("additionalProperties", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties { get; set; } = default!;
    }
}
