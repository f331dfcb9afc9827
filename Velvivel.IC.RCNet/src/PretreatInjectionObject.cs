/*
 * Carries the same two pretreatment values as PretreatDataObject but without attributes, so both
 * start at 0, and converts them to and from an XML string with XmlSerializer.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Velvivel.IC.RCNet
{
    public class PretreatInjectionObject
    {
        /// <summary>
        /// 稀釋倍數
        /// </summary>
        public int DiluationAmount
        { get; set; }

        /// <summary>
        /// 稀釋液
        /// </summary>
        public int Solvent
        { get; set; }

        public static bool GetXMLData(PretreatInjectionObject statusObj, out string xmlSettings)
        {
            XmlSerializer mySerializer = new XmlSerializer(typeof(PretreatInjectionObject));

            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            ns.Add("d", "RCNetSampleLCCommon:PretreatInjectionObject");
            ns.Add("x", "RCNetSampleLCCommon:PretreatInjectionObjectXML");

            StringWriter stringWriter = new StringWriter();
            XmlTextWriter xmlWriter = new XmlTextWriter(stringWriter);
            xmlWriter.Formatting = Formatting.None;
            // The output is one unindented line of XML. Exceptions from Serialize are not caught,
            // so a true result only means the call returned.
            mySerializer.Serialize(xmlWriter, statusObj);
            xmlSettings = stringWriter.ToString();
            xmlWriter.Close();
            stringWriter.Close();

            return true;
        }

        public static bool SetXMLData(ref PretreatInjectionObject statusObj, string xmlSettings)
        {
            try
            {
                XmlSerializer mySerializer = new XmlSerializer(typeof(PretreatInjectionObject));

                StringReader stringReader = new StringReader(xmlSettings);

                // The deserialized object replaces the caller's reference only on success.
                // Malformed XML or a null string leads to false, and the old object is kept.
                statusObj = (PretreatInjectionObject)mySerializer.Deserialize(stringReader);
                stringReader.Close();
            }
            catch (System.Exception)
            {
                return false;
            }
            return true;
        }
    }
}
