/*
 * Describes an assembly as an XML tree: three text fields, four-slot arrays of Meas, Ports,
 * DosUnits and Stirrer, one RemBoxBase, a four-slot RemBox array, then Temp and PowerFreq. The
 * constructor fills every slot, so a new instance serializes four repeated elements per array, and
 * a grid shows each one as expandable. Stirrer and RemBox here are the InfoObjects.AssemblyObjects
 * types imported at the top, not the same-named SYS.AssemblyObjects types.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using Velvivel.IC.Configuration.Dictionary.SYS.InfoObjects.AssemblyObjects;

namespace Velvivel.IC.Configuration.Dictionary.SYS.InfoObjects
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Assembly
    {
        public Assembly()
        {
            Prog = string.Empty;
            DeviceType = string.Empty;
            VersionControl = string.Empty;
            // Temp and PowerFreq are set here but written last; the Order values fix the XML
            // sequence, not the order of these assignments.
            Temp = string.Empty;
            PowerFreq = string.Empty;

            // Each array is written as repeated sibling elements with no wrapper, for example four
            // Meas elements in a row. On reading, the array is rebuilt from the elements present,
            // so its length follows the document rather than the 4 used here.
            Meas = new Meas[4];
            for (var i = 0; i < 4; i++)
                Meas[i] = new Meas();

            Ports = new Ports[4];
            for (var i = 0; i < 4; i++)
                Ports[i] = new Ports();

            DosUnits = new DosUnits[4];
            for (var i = 0; i < 4; i++)
                DosUnits[i] = new DosUnits();

            Stirrer = new Stirrer[4];
            for (var i = 0; i < 4; i++)
                Stirrer[i] = new Stirrer();

            RemBoxBase = new RemBoxBase();

            RemBox = new RemBox[4];
            for (var i = 0; i < 4; i++)
                RemBox[i] = new RemBox();
        }

        #region Members
        [XmlElement("Prog", Order = 1)]
        public string Prog { get; set; }

        [XmlElement("DeviceType", Order = 2)]
        public string DeviceType { get; set; }

        [XmlElement("VersionControl", Order = 3)]
        public string VersionControl { get; set; }

        [XmlElement("Meas", Order = 4)]
        [TypeConverter(typeof(CustomArrayConverter))]
        public Meas[] Meas { get; set; }

        [XmlElement("Ports", Order = 5)]
        [TypeConverter(typeof(CustomArrayConverter))]
        public Ports[] Ports { get; set; }

        [XmlElement("DosUnits", Order = 6)]
        [TypeConverter(typeof(CustomArrayConverter))]
        public DosUnits[] DosUnits { get; set; }

        [XmlElement("Stirrer", Order = 7)]
        [TypeConverter(typeof(CustomArrayConverter))]
        public Stirrer[] Stirrer { get; set; }

        [XmlElement("RemBoxBase", Order = 8)]
        public RemBoxBase RemBoxBase { get; set; }

        [XmlElement("RemBox", Order = 9)]
        [TypeConverter(typeof(CustomArrayConverter))]
        public RemBox[] RemBox { get; set; }

        [XmlElement("Temp", Order = 10)]
        public string Temp { get; set; }

        [XmlElement("PowerFreq", Order = 11)]
        public string PowerFreq { get; set; }
        #endregion members
        public override string ToString()
        {
            return string.Empty;
        }
    }
}
