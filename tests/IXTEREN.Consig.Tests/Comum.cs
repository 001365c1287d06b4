using System;
using System.Linq;

namespace IXTEREN.Consig.Tests
{
    /// <summary>Test data shared by the test classes.</summary>
    internal static class Comum
    {
        private static readonly Random Aleatorio = new Random();

        /// <summary>A random CPF (11 digits, no punctuation) with valid check digits.</summary>
        internal static string NovoCpf()
        {
            var d = Enumerable.Range(0, 9).Select(_ => Aleatorio.Next(10)).ToList();
            for (int n = 9; n < 11; n++)
            {
                int soma = 0;
                for (int k = 0; k < n; k++) soma += d[k] * (n + 1 - k);
                int resto = soma * 10 % 11;
                d.Add(resto == 10 ? 0 : resto);
            }
            return string.Concat(d);
        }
    }
}
