/*
 * Serializable import mode, in which Novo is the default value 0.
 */
using System;

namespace IXTEREN.Consig.DML
{
	[Serializable]
	public enum ModoImportacaoEsteira
	{
		Novo = 0,
		Sobrescrever = 1
	}
}
