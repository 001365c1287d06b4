/*
 * Reasons an import can fail; LayoutInvalido is the zero default.
 */
namespace IXTEREN.Consig.DML
{
	public enum MotivoFalhaImportacaoEsteira
	{
		LayoutInvalido = 0,
		VersaoNaoSuportada = 1,
		ArquivoInvalido = 2,
		DestinoInvalido = 3,
		NomeDuplicado = 4,
		AtividadesInvalidas = 5,
		Gravacao = 6
	}
}
