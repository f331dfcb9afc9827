using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Velvivel.IC.Method
{
    /// <summary>
    /// XML text of one object, without the xsi/xsd namespace declarations, as time program
    /// parameters store it.
    /// </summary>
    internal static class Serializer
    {
        internal static string ToXml(object obj, Type objType)
        {
            var namespaces = new XmlSerializerNamespaces();
            namespaces.Add(string.Empty, string.Empty);
            var builder = new StringBuilder();
            using (var writer = XmlWriter.Create(builder, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                new XmlSerializer(objType).Serialize(writer, obj, namespaces);
            }
            return builder.ToString();
        }

        internal static object FromXml(string xml, Type objType)
        {
            // DTDs are rejected and no resolver is used, so the text cannot pull in external entities.
            var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            using (var reader = XmlReader.Create(new StringReader(xml), settings))
            {
                return new XmlSerializer(objType).Deserialize(reader);
            }
        }
    }
}
