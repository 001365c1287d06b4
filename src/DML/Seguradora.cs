/*
 * Serializable data record for an insurer, with its identification, policy, product and related
 * parties and the bank account details, plus a list type of insurers.
 */
using IXTEREN.Util.DML;
using System;
using System.Collections.Generic;

namespace IXTEREN.Consig.DML
{
    [Serializable]
	public class Seguradora
    {
		public int CodigoSeguradora { get; set; }
		public string NomeSeguradora { get; set; }
		public string CNPJ { get; set; }
		public string NumeroApolice { get; set; }
		public string NomeProduto { get; set; }
		public string Estipulante { get; set; }
		public string Securitizador { get; set; }
		//Conta Bancaria
		public string NumeroBanco { get; set; }
		public string NumeroAgencia { get; set; }
		public string NumeroConta { get; set; }
		public string NumeroContaDV { get; set; }
		public string CNPJContaBancaria { get; set; }
		public string NomeContaBancaria { get; set; }
	}

	/// <summary>
	/// The second constructor copies the elements of pList into the new list, so the two lists
	/// change independently afterwards.
	/// </summary>
	[Serializable]
	public class Seguradoras : List<Seguradora>
	{
		public Seguradoras() { }
		public Seguradoras(List<Seguradora> pList) : base(pList) { }
	}
}
