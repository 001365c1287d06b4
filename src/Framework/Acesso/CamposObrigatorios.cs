using System;
using System.Collections.Generic;

namespace IXTEREN.Acesso
{
    /// <summary>A customer-form field: its name, caption and whether it is required and shown.</summary>
    [Serializable]
    public class CampoCadCliente
    {
        public string NomeCampo { get; set; }
        public string DescricaoCampo { get; set; }
        public bool Obrigatorio { get; set; }
        public bool Exibir { get; set; }
    }

    [Serializable]
    public class CamposDisponiveis : List<CampoCadCliente>
    {
    }

    /// <summary>A named list of required customer fields.</summary>
    [Serializable]
    public class CampoObrigatorio
    {
        public int ID { get; set; }
        public int NumeroSequencial { get; set; }
        public string Nome { get; set; }
        public CamposDisponiveis CamposDisponiveis { get; set; }
    }

    [Serializable]
    public class CamposObrigatorios : List<CampoObrigatorio>
    {
    }
}
