/*
 * Holds eight text fields for one DosUnits entry, written from type to DeviceID in Order sequence;
 * Assembly keeps four of them.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Velvivel.IC.Configuration.Dictionary.SYS.InfoObjects.AssemblyObjects
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class DosUnits
    {
        public DosUnits()
        {
            type = string.Empty;
            Lock = string.Empty;
            address = string.Empty;
            ExV = string.Empty;
            Serial = string.Empty;
            LED = string.Empty;
            ServiceData = string.Empty;
            DeviceID = string.Empty;
        }

        #region Members
        [XmlElement("type", Order = 1)]
        public string type { get; set; }

        /// <summary>
        /// The property is Lock but the element is lowercase lock. The XmlElement string, not the
        /// property name, decides what is read and written.
        /// </summary>
        [XmlElement("lock", Order = 2)]
        public string Lock { get; set; }

        [XmlElement("address", Order = 3)]
        public string address { get; set; }

        [XmlElement("ExV", Order = 4)]
        public string ExV { get; set; }

        [XmlElement("Serial", Order = 5)]
        public string Serial { get; set; }

        [XmlElement("LED", Order = 6)]
        public string LED { get; set; }

        [XmlElement("ServiceData", Order = 7)]
        public string ServiceData { get; set; }

        /// <summary>
        /// DeviceID keeps its value in this explicit field but behaves like the auto-properties
        /// around it. The constructor's empty string reaches the field through the setter.
        /// </summary>
        private string deviceID;
        [XmlElement("DeviceID", Order = 8)]
        public string DeviceID 
        {
            get { return deviceID; }
            set { deviceID = value; } 
        }
        #endregion members
        public override string ToString()
        {
            return string.Empty;
        }
    }
}
