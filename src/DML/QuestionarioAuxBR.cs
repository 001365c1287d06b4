using System;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Classe que representa as perguntas do Questionario AUXBR.
    /// </summary>
    [Serializable]
    public class QuestionarioAuxBR
    {
        /// <summary>
        ///  Número da Proposta.
        /// </summary>
        public int NumeroProposta { get; set; }

        /// <summary>
        ///  Resposta da Pergunta 1.
        /// </summary>
        public bool Resposta1 { get; set; }

        /// <summary>
        ///  Resposta da Pergunta 2.
        /// </summary>
        public bool Resposta2 { get; set; }

        /// <summary>
        ///  Resposta da Pergunta 3.
        /// </summary>
        public bool Resposta3 { get; set; }

        /// <summary>
        ///  Resposta da Pergunta 4.
        /// </summary>
        public bool Resposta4 { get; set; }

        /// <summary>
        ///  Resposta da Pergunta 5.
        /// </summary>
        public bool Resposta5 { get; set; }

        /// <summary>
        ///  Resposta da Pergunta 6.
        /// </summary>
        public bool Resposta6 { get; set; }

        /// <summary>
        ///  Resposta da Pergunta 7.
        /// </summary>
        public bool Resposta7 { get; set; }
    }
}
