/*
 * Converts objects to and from XML text with XmlSerializer, optionally indenting the output.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Velvivel.IC.Lumen.Utility
{
    public static class Serializer
    {
        public static bool PrettyPrint { get; set; }

        public static string ToXml(Object obj, Type objType)
        {
            var sNamespaces = new XmlSerializerNamespaces();
            // Mapping the empty prefix to the empty namespace keeps the serializer from adding its
            // default xsi and xsd namespace declarations.
            sNamespaces.Add(string.Empty, string.Empty);
            var xml = new XmlSerializer(objType);
            var ms = new MemoryStream();

            var writer = new XmlTextWriter(ms, Encoding.UTF8);
            if (PrettyPrint)
            {
                writer.Formatting = Formatting.Indented;
                writer.Indentation = 1;
                writer.IndentChar = Convert.ToChar(9);
            }

            writer.Namespaces = true;
            xml.Serialize(writer, obj, sNamespaces);
            writer.Close();
            // GetBuffer returns the whole internal buffer, which can extend past the written
            // bytes; the Substring calls keep only the text from the first character code 60
            // through the last code 62.
            string s = Encoding.UTF8.GetString(ms.GetBuffer());
            s = s.Substring(s.IndexOf(Convert.ToChar(60)));
            s = s.Substring(0, s.LastIndexOf(Convert.ToChar(62)) + 1);
            return s;
        }

        public static object FromXml(string xml, Type objType)
        {
            var serializer = new XmlSerializer(objType);
            var sr = new StringReader(xml);
            var reader = new XmlTextReader(sr);
            // With DTD processing prohibited, input containing a DTD makes deserialization fail
            // with an exception.
            reader.DtdProcessing = DtdProcessing.Prohibit;
            var obj = serializer.Deserialize(reader);
            reader.Close();
            return obj;
        }
    }
}
