/*
 * Key and value pair that ConsultaMargem uses to carry its extra fields through XML serialization.
 */
using System;

namespace IXTEREN.Consig.DML
{
    [Serializable]
    public class CampoExtra
    {
        public string Chave { get; set; }
        public string Valor { get; set; }
    }
}
