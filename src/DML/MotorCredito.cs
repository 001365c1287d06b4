using System;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Dados do Motor de Crédito
    /// </summary>
    [System.Serializable]
    public class MotorCredito
    {
        /// <summary>
        /// Código do Motor de Crédito
        /// </summary>
        public int CodMotor { get; set; }
        /// <summary>
        /// Nome do Motor de Crédito
        /// </summary>
        public string Nome { get; set; }
        /// <summary>
        /// Informa se o Motor de Crédito está ativo/inativo
        /// </summary>
        public bool Ativo { get; set; }
        /// <summary>
        /// Ordem do Motor de Crédito no sorteio
        /// </summary>
        public int Ordem { get; set; }

        /// <summary>
        /// Descrição do Motor de Crédito
        /// </summary>
        public string Descricao
        {
            get
            {
                // The code is zero-padded to at least two digits; longer codes are not cut.
                // Example: code 3 and name "Alfa" give "03 - Alfa", code 123 gives "123 - Alfa".
                return string.Format("{0:D2} - {1}", this.CodMotor, this.Nome);
            }
        }

        /// <summary>
        /// The proposal records the engine by its code, as the callers that treat it as a value
        /// write it: (int)motor or motor.ToDefaultValue().
        /// </summary>
        public static explicit operator int(MotorCredito pMotorCredito) => pMotorCredito.CodMotor;

        public string ToDefaultValue() => Convert.ToString(this.CodMotor);
    }
}
