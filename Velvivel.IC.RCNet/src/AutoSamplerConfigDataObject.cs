/*
 * Holds an autosampler's configuration, a device name that starts as "Autosampler", and turns it
 * into an XML string and back with XmlSerializer. GetXMLData writes the object as one unindented
 * line and returns true. SetXMLData parses a string into a new instance that replaces the caller's
 * reference, and turns any exception into a false result.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Velvivel.IC.RCNet
{
    public class AutoSamplerConfigDataObject
    {
        public AutoSamplerConfigDataObject()
        {
            DeviceName = "Autosampler";
        }

        public string DeviceName { get; set; }

        public static bool GetXMLData(AutoSamplerConfigDataObject statusObj, out string xmlSettings)
        {
            XmlSerializer mySerializer = new XmlSerializer(typeof(AutoSamplerConfigDataObject));

            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            ns.Add("d", "RCNetSampleLCCommon:AutoSamplerConfigDataObject");
            ns.Add("x", "RCNetSampleLCCommon:AutoSamplerConfigDataObjectXML");

            StringWriter stringWriter = new StringWriter();
            XmlTextWriter xmlWriter = new XmlTextWriter(stringWriter);
            xmlWriter.Formatting = Formatting.None;
            mySerializer.Serialize(xmlWriter, statusObj);
            xmlSettings = stringWriter.ToString();
            xmlWriter.Close();
            stringWriter.Close();

            return true;
        }

        public static bool SetXMLData(ref AutoSamplerConfigDataObject statusObj, string xmlSettings)
        {
            try
            {
                XmlSerializer mySerializer = new XmlSerializer(typeof(AutoSamplerConfigDataObject));

                StringReader stringReader = new StringReader(xmlSettings);

                // When Deserialize throws, for example on malformed XML, statusObj is never
                // assigned, so the caller keeps its old object alongside the false result.
                statusObj = (AutoSamplerConfigDataObject)mySerializer.Deserialize(stringReader);
                stringReader.Close();
            }
            catch (System.Exception)
            {
                return false;
            }
            return true;
        }

        public enum EDeviceType
        {
            /// <summary>
            /// Det is fixed at 0, so AS is 1, Pump 2, FRC 3 and CombinedUI 4.
            /// </summary>
            Det = 0,
            AS, 
            Pump,
            FRC,
            CombinedUI
        }
    }
}
