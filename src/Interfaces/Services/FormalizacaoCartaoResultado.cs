/*
 * Holds the outcome of a card formalization: a success flag plus optional error message.
 */
using IXTEREN.Consig.DML;
using IXTEREN.Padrao.DTOs;

namespace IXTEREN.Consig.Interfaces.Services
{
    public sealed class FormalizacaoCartaoResultado
    {
        public bool Status { get; set; }

        public string? MensagemErro { get; set; }
    }
}
