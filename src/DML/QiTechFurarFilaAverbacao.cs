/*
 * Serializable body with one IDProposta string; it has an empty constructor and one that sets the
 * value directly.
 */
using System.Runtime.Serialization;

namespace IXTEREN.Consig.DML
{
	[DataContract]
	public class QiTechFurarFilaAverbacao
	{
		public QiTechFurarFilaAverbacao() { }

		public QiTechFurarFilaAverbacao(string pIdProposta)
		{
			this.IDProposta = pIdProposta;
		}

        [DataMember]
		public string IDProposta { get; set; }
	}
}
