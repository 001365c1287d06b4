/*
 * Fee-type wrapper plus a Newtonsoft.Json converter that reads it from a string or an object and
 * writes it back as a bare string or null.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace IXTEREN.Consig.DML
{
	[DataContract]

	public class QiTechResponsePropostaFeeType
	{
		[DataMember]
		public string enumerator  { get; set; }
	}

	public class FeeTypeConverter : JsonConverter<QiTechResponsePropostaFeeType>
	{
		public override QiTechResponsePropostaFeeType ReadJson(JsonReader reader, System.Type objectType, QiTechResponsePropostaFeeType existingValue, bool hasExistingValue, JsonSerializer serializer)
		{
			if (reader.TokenType == JsonToken.String)
			{
				return new QiTechResponsePropostaFeeType { enumerator = (string)reader.Value };
			}

			if (reader.TokenType == JsonToken.StartObject)
			{
				// The converter is attached to properties, not to this type, so ToObject uses
				// default handling and does not re-enter ReadJson.
				var jObject = JObject.Load(reader);
				return jObject.ToObject<QiTechResponsePropostaFeeType>();
			}

			// Any other token, including a JSON null, yields null.
			return null;
		}

		public override void WriteJson(JsonWriter writer, QiTechResponsePropostaFeeType value, JsonSerializer serializer)
		{
			// Object input is written back as a plain string, for example {"enumerator":"X"}
			// becomes "X"; a null value or null enumerator is written as null.
			if (value?.enumerator != null)
			{
				writer.WriteValue(value.enumerator);
			}
			else
			{
				writer.WriteNull();
			}
		}
	}
}
