using System;
using System.Xml;
using MethodEmpowerXml = Velvivel.IC.Method.EmpowerXml;
using Velvivel.IC.Method;

namespace Velvivel.IC.MethodOld
{
    /// <summary>
    /// The report XML calls of the old method, which name the value type as text ("String",
    /// "Float", "Int"). They write through the method's EmpowerXml.
    /// </summary>
    internal static class EmpowerXml
    {
        internal static void AppendFieldNameType(XmlElement parent, string name, string value, string type, string id = "")
        {
            MethodEmpowerXml.AppendFieldNameType(parent, name, value, ToReportValueType(type), id);
        }

        internal static XmlElement AppendTableWithTitle(XmlElement parent, string title, string id = "")
        {
            return MethodEmpowerXml.AppendTableWithTitle(parent, title, id);
        }

        internal static XmlElement AppendTableColumns(XmlElement parent)
        {
            return MethodEmpowerXml.AppendTableColumns(parent);
        }

        /// <summary>
        /// A column without a unit is written like the method's plain column, one with a unit
        /// carries its unit and precision.
        /// </summary>
        internal static void AppendTableColumn(XmlElement parent, string name, string type, string unit = "", string precision = "")
        {
            if (unit.Length == 0)
            {
                MethodEmpowerXml.AppendTableColumn(parent, name, ToReportValueType(type));
            }
            else
            {
                MethodEmpowerXml.AppendTableColumnUnit(parent, name, ToReportValueType(type), unit, precision);
            }
        }

        internal static XmlElement AppendTableRows(XmlElement parent)
        {
            return MethodEmpowerXml.AppendTableRows(parent);
        }

        internal static XmlElement AppendTableRow(XmlElement parent)
        {
            return MethodEmpowerXml.AppendTableRow(parent);
        }

        internal static XmlElement AppendTableCell(XmlElement parent, string value)
        {
            return MethodEmpowerXml.AppendTableCell(parent, value);
        }

        /// <summary>
        /// Throws ArgumentException for a type name that ReportValueType does not have.
        /// </summary>
        private static ReportValueType ToReportValueType(string type)
        {
            return (ReportValueType)Enum.Parse(typeof(ReportValueType), type);
        }
    }
}
