/*
 * Converts objects to and from XML strings with XmlSerializer for a type the caller supplies.
 * ToXml writes UTF-8 into a memory buffer, indented when the shared PrettyPrint flag is set, then
 * trims the buffer into a string; FromXml reads such a string back into a new object that the
 * caller must cast.
 */
using System;
using System.Data;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Velvivel.IC.RCNet.EluentPM
{
    public static class EluentPMSerializer
    {
        /// <summary>
        /// Static, so setting it changes the output of every later ToXml call.
        /// </summary>
        public static bool PrettyPrint { set; get; }

        public static String ToXml(Object obj, Type objType)
        {

            XmlSerializerNamespaces specifiedNameSpace = new XmlSerializerNamespaces();
            // Mapping the empty prefix to the empty namespace keeps the serializer from adding its
            // default xsi and xsd declarations.
            specifiedNameSpace.Add(string.Empty, string.Empty);

            XmlSerializer serializer = new XmlSerializer(objType);
            MemoryStream ms = new MemoryStream();

            XmlTextWriter tw = new XmlTextWriter(ms, System.Text.Encoding.UTF8);

            if (PrettyPrint)
            {
                // Use indenting for readability
                tw.Formatting = Formatting.Indented;
                tw.Indentation = 1;
                tw.IndentChar = System.Convert.ToChar(9);
            }

            // Include namespaces (just for clarity)
            tw.Namespaces = true;

            // Serialize
            serializer.Serialize(tw, obj, specifiedNameSpace);
            // Closing flushes the writer, so the stream holds the complete document before its
            // buffer is read.
            tw.Close();

            // Generate the result
            string result = System.Text.Encoding.UTF8.GetString(ms.GetBuffer());

            // Strip the junk (nulls at the beginning and the end
            result = result.Substring(result.IndexOf(System.Convert.ToChar(60)));
            // GetBuffer returns the whole internal array, including unused zero bytes past the
            // written data. Keeping only the text from the first code-60 character through the
            // last code-62 character drops that tail and the leading encoding preamble.
            result = result.Substring(0, result.LastIndexOf(System.Convert.ToChar(62)) + 1);

            return result;
        }

        public static Object FromXml(string xml, Type objType)
        {
            XmlSerializer ser = new XmlSerializer(objType);
            StringReader sr = new StringReader(xml);
            XmlTextReader tr = new XmlTextReader(sr);
            // With a null resolver, the reader does not fetch external resources that the XML
            // refers to.
            tr.XmlResolver = null;
            // Use the Deserialize method to restore the object's state.
            Object newObj = ser.Deserialize(tr);
            tr.Close();

            return newObj;
        }
    }
}
