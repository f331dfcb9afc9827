using System;
using System.IO;
using System.Xml;
using System.Windows;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace Velvivel.IC.RCNet
{
    /// <summary>
    /// Round-trips objects through XmlSerializer as strings. Both methods report failure through a
    /// message box and a false return value, never by throwing.
    /// </summary>
    public static class SerializableHelper
    {
        //--------------------------------------------------------------------------[]
        /// <summary>
        /// Get XML string of the serializable object.
        /// </summary>
        /// <typeparam name="T">Type of object to serialize</typeparam>
        /// <param name="obj">Serializable object to serialize into XML string</param>
        /// <param name="xml">XML string of the object on successful serialization</param>
        /// <returns>true if successful</returns>
        //--------------------------------------------------------------------------[]
        public static bool GetXml<T>(T obj, out string xml)
        {
            bool success = false;
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                using (StringWriter sw = new StringWriter())
                {
                    using (XmlTextWriter xmlWriter = new XmlTextWriter(sw))
                    {
                        // Formatting.None writes the XML with no indentation or line breaks, so
                        // each settings string stays compact.
                        xmlWriter.Formatting = Formatting.None;
                        serializer.Serialize(xmlWriter, obj);
                        xml = sw.ToString();
                    }
                }
                success = true;
            }
            catch (Exception e)
            {
                ShowMessage(String.Format("Get XML failed for type {0}. Exception ({1}) {2}", typeof(T), e.GetType(), e));
                // On failure the out string is always String.Empty, so callers that ignore the
                // return value still get a non-null string.
                xml = String.Empty;
            }
            return success;
        }

        //--------------------------------------------------------------------------[]
        /// <summary>
        /// Sets the serializable object from an XML string.
        /// </summary>
        /// <typeparam name="T">Type of object to serialize</typeparam>
        /// <param name="obj">Serializable object deserialized from the XML string</param>
        /// <param name="xml">XML string that represents the serializable object</param>
        /// <returns>true if successful</returns>
        //--------------------------------------------------------------------------[]
        public static bool SetXml<T>(out T obj, string xml)
        {
            // The out parameter is assigned before the try so it is defined on the failure path as
            // well. For reference types it stays null.
            obj = default(T);
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                using (StringReader sr = new StringReader(xml))
                {
                    obj = (T)serializer.Deserialize(sr);
                }
                return true;
            }
            catch (Exception e)
            {
                // The message includes the input XML, which helps locate the malformed text.
                ShowMessage(String.Format("Set XML failed for type {0}. Exception ({1}) {2}:{3}{4}.", typeof(T), e.GetType(), e, Environment.NewLine, xml));
                return false;
            }
        }

        // WPF's MessageBox stands in its own method, so that PresentationFramework is loaded only when a message is
        // shown; where WPF is missing (Mono) the message goes to the log.
        private static void ShowMessage(string text)
        {
            try { ShowMessageBox(text); }
            catch (FileNotFoundException) { Helper.Debug.LogError(1, text); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ShowMessageBox(string text)
        {
            MessageBox.Show(text);
        }
    }
}
