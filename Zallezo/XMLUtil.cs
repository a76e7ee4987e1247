using System;
using System.IO;
using System.Xml.Serialization;

namespace Zallezo
{
	/// <summary>
	/// XML text of an object's public fields and properties, and the object back from such text.
	/// </summary>
	public static class XMLUtil
	{
		public static string ObjectToXml(object obj)
		{
			XmlSerializer serializer = new XmlSerializer(obj.GetType());
			using (StringWriter writer = new StringWriter())
			{
				serializer.Serialize(writer, obj);
				return writer.ToString();
			}
		}

		public static object XmlToObject(string xml, Type type)
		{
			XmlSerializer serializer = new XmlSerializer(type);
			using (StringReader reader = new StringReader(xml))
			{
				return serializer.Deserialize(reader);
			}
		}
	}
}
