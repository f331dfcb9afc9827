/*
 * Converts objects to and from XML text with XmlSerializer. ToXml writes into a UTF-8 memory
 * stream, optionally indented with tabs, and then trims the decoded text to run from the first '<'
 * to the last '>'. PrettyPrint is static, so setting it affects every later ToXml call from any
 * caller.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Velvivel.IC.Configuration.Dictionary
{
    public static class Serializer
    {
        #region Properties

        public static bool PrettyPrint { get; set; }

        #endregion Properties

        public static string ToXml(object obj, Type objType)
        {
            #region XmlSerializerNamespaces

            XmlSerializerNamespaces nameSpace = new XmlSerializerNamespaces();
            // Mapping the empty prefix to the empty namespace stops the serializer from adding its
            // default xsi and xsd declarations to the root element.
            nameSpace.Add(String.Empty, String.Empty);

            #endregion XmlSerializerNamespaces

            XmlSerializer serializer = new XmlSerializer(objType);
            MemoryStream memStm = new MemoryStream();

            XmlTextWriter xmlTextWriter = new XmlTextWriter(memStm, Encoding.UTF8);

            if (PrettyPrint)
            {
                //Add indention to the file
                xmlTextWriter.Formatting = Formatting.Indented;
                xmlTextWriter.Indentation = 1;
                // One tab character per nesting level.
                xmlTextWriter.IndentChar = Convert.ToChar(9);
            }
            xmlTextWriter.Namespaces = true;
            serializer.Serialize(xmlTextWriter, obj, nameSpace);

            xmlTextWriter.Close();
            // GetBuffer returns the stream's whole internal buffer, which can be longer than the
            // bytes written, so the decoded text may end in padding characters.
            String xml = System.Text.Encoding.UTF8.GetString(memStm.GetBuffer());

            //Bom is stil in the string
            xml = xml.Substring(xml.IndexOf(Convert.ToChar(0x3C)));
            // Cutting after the last '>' drops the trailing padding from the buffer, and cutting
            // before the first '<' drops the leading byte-order mark.
            xml = xml.Substring(0, xml.LastIndexOf(Convert.ToChar(0x3E)) + 1);
            return xml;
        }

        public static object FromXml(String xml, Type objType)
        {
            XmlSerializer serializer = new XmlSerializer(objType);
            StringReader strReader = new StringReader(xml);
            XmlTextReader xmlReader = new XmlTextReader(strReader);
            // With no resolver, the reader does not fetch external DTDs or entities named in the
            // input.
            xmlReader.XmlResolver = null;
            object obj = serializer.Deserialize(xmlReader);
            xmlReader.Close();
            return obj;
        }
    }
}
