namespace IXTEREN.Consig.DML
{
	/// <summary>
	/// Produto ao qual pertence uma Esteira de Crédito.
	/// </summary>
	public enum EsteiraTipoProduto
	{
		/// <summary>
		/// Numeric values are explicit, so renumbering changes the meaning of anything stored by
		/// number.
		/// </summary>
		BPO = 0,
		SAASiape = 1
	}
}
