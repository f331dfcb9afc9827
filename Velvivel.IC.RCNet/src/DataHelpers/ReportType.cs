using System;
using System.Xml.Serialization;

namespace Velvivel.IC.RCNet.DataHelpers
{
    /// <summary>
    /// The report XML of a device handed to the host: the device's name and type and its sections,
    /// parameters and tables (the same elements the time table editor writes).
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class ReportType : SectionType
    {
        public string ModuleDisplayName { get; set; }

        public string ModuleType { get; set; }
    }

    [Serializable]
    public class SectionType
    {
        public string Name { get; set; }

        public string ID { get; set; }

        [XmlElement("Section")]
        public SectionType[] Section { get; set; }

        [XmlElement("Parameter")]
        public ParameterType[] Parameter { get; set; }

        [XmlElement("Table")]
        public TableType[] Table { get; set; }
    }

    [Serializable]
    public class TableType
    {
        public string Name { get; set; }

        public string ID { get; set; }

        [XmlElement("Row")]
        public RowType[] Row { get; set; }
    }

    [Serializable]
    public class RowType
    {
        public int RowIndex { get; set; }

        [XmlElement("Parameter")]
        public ParameterType[] Parameter { get; set; }
    }

    [Serializable]
    public class ParameterType
    {
        public string Name { get; set; }

        public string ID { get; set; }

        public string Unit { get; set; }

        public string Value { get; set; }
    }
}
