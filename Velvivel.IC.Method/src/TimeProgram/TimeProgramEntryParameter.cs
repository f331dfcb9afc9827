using System;

namespace Velvivel.IC.Method.TimeProgram
{
    using System.Xml.Serialization;

    /// <summary>
    /// Command parameters for time program rows
    /// </summary>
    public class TimeProgramEntryParameter
    {
        /// <summary>
        /// Parameter Name. The name has duplicates: 
		/// eg Open and Close for valve.
		/// eg Percent and Percent-A for Gradient pump.
		/// eg Flow and Flow-A for Gradient pump.
		/// eg Concentration for Dosino.
		/// eg Volume for Dosino.
        /// </summary>
        /// <value>The name.</value>
        [XmlAttribute("name")]
        public string Name { get; set; }

        /// <summary>
        /// Parameter value
        /// </summary>
        /// <value>The parameter value.</value>
        [XmlAttribute("value")]
        public string Value { get; set; }

        /// <summary>
        /// Display unit
        /// </summary>
        /// <value>display unit eg "mL".</value>
        [XmlAttribute("displayUnit")]
        public string DisplayUnit { get; set; }

        /// <summary>
        /// Export self into Empower 3 PermanentMethod XML tree.
        /// </summary>
        /// <param name="parent">The parent.</param>
        internal void ToEmpowerXml(System.Xml.XmlElement parent)
        {
            Debug.GetInstance().Log(1, "start");
            // Append FieldName as a value and do not trim the value regardless of ReportValueType
            EmpowerXml.AppendFieldNameTypeUnit(parent, Name, this.Value,
                ReportValueType.String, this.DisplayUnit, string.Empty, string.Empty);
            Debug.GetInstance().Log(1, "end");
        }
    }
}
