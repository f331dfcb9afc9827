using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Velvivel.IC.RCNet.Helper;

namespace Velvivel.IC.RCNet.Virgo.Regeneration
{
    public static class RegenerationSerializer
    {
        public static bool PrettyPrint { get; set; }

        /// <summary>
        /// Serializes the specified object.
        /// </summary>
        /// <param name="obj">The object to serialize.</param>
        /// <param name="objType">Type of the object.</param>
        /// <returns>XML representation of the object.</returns>
        public static string ToXml(Object obj, Type objType)
        {
            string xml = string.Empty;
            try
            {
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                // Empty prefix and namespace keep the xsi and xsd declarations off the root
                // element.
                ns.Add(string.Empty, string.Empty);
                XmlSerializer ser = new XmlSerializer(objType);
                MemoryStream stream = new MemoryStream();
                XmlTextWriter writer = new XmlTextWriter(stream, Encoding.UTF8);

                if (PrettyPrint)
                {
                    writer.Formatting = Formatting.Indented;
                    writer.Indentation = 1;
                    writer.IndentChar = Convert.ToChar(9);
                }
                writer.Namespaces = true;

                ser.Serialize(writer, obj, ns);
                // Close flushes the writer so the buffer holds the whole document.
                writer.Close();

                // GetBuffer also returns the UTF-8 byte order mark and unused trailing bytes. The
                // next two lines keep only the text from the first '<' through the last '>'.
                xml = Encoding.UTF8.GetString(stream.GetBuffer());
                xml = xml.Substring(xml.IndexOf(Convert.ToChar(60)));
                xml = xml.Substring(0, (xml.LastIndexOf(Convert.ToChar(62)) + 1));

            }
            catch (Exception ex)
            {
                // Failures are logged and yield an empty string, which RegenerationData.FromXml
                // maps to null.
                Debug.LogErrorFormat(1, "{0}", ex);
            }
            return xml;
        }

        /// <summary>
        /// Deserializes the specified XML from XML string.
        /// </summary>
        /// <param name="xml">The XML representation of an object.</param>
        /// <param name="objType">Type of the object.</param>
        /// <returns>The deserialized object.</returns>
        public static object FromXml(string xml, Type objType)
        {
            XmlSerializer ser = new XmlSerializer(objType);
            XmlTextReader reader = new XmlTextReader(new StringReader(xml));
            // External entities and DTDs referenced by the input are not resolved.
            reader.XmlResolver = null;
            object obj = ser.Deserialize(reader);
            reader.Close();
            return obj;
        }
    }
}
