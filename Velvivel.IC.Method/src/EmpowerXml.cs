using System;
using System.Xml;

namespace Velvivel.IC.Method
{
    /// <summary>
    /// Base object for empower xml.
    /// </summary>
    internal static class EmpowerXml
    {
        /// <summary>
        /// Creates new XML document.
        /// </summary>
        /// <param name="rootNodeName">Root name of new document.</param>
        /// <param name="root">Root XML element.</param>
        /// <returns>New XML document object.</returns>
        internal static XmlDocument CreateNewDocument(string rootNodeName, out XmlElement root)
        {
            var xml = new XmlDocument();
            // The declaration goes in before the root, because a declaration must be the
            // document's first node.
            xml.AppendChild(xml.CreateXmlDeclaration("1.0", "utf-8", string.Empty));

            root = xml.CreateElement(rootNodeName);
            xml.AppendChild(root);

            return xml;
        }

        #region Section (FieldList)

        /// <summary>
        /// Appends data to "Field list".
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="name">Name, that will be viewable in Empower.</param>
        /// <param name="value">Value.</param>
        /// <param name="type">The type.</param>
        /// <param name="id">The identifier.</param>
        /// <exception cref="System.ArgumentException">
        /// Parent must be a FieldList node (this. + parent.Name + ")
        /// </exception>
        internal static void AppendFieldNameType(XmlElement parent, string name, string value, ReportValueType type, string id = "")
        {
            // Fields are valid only directly under a FieldList element; any other parent throws
            // before anything is added.
            if (parent.Name != "FieldList")
            {
                throw new ArgumentException("Parent must be a FieldList node (this: " + parent.Name + ")", "parent");
            }

            XmlDocument xmlDocument = parent.OwnerDocument;

            // OwnerDocument is null only for an XmlDocument itself; then nothing is added and the
            // call is silently ignored.
            if (xmlDocument != null)
            {
                XmlElement fieldData = xmlDocument.CreateElement("Field");

                parent.AppendChild(fieldData);

                // Text nodes are escaped when written, so values containing < or & still produce
                // well-formed XML.
                fieldData.AppendChild(xmlDocument.CreateTextNode(value));

                var xmlAttribute = xmlDocument.CreateAttribute("id");
                // The id attribute is always written, as an empty string when no id is given.
                xmlAttribute.Value = id;
                fieldData.Attributes.Append(xmlAttribute);

                xmlAttribute = xmlDocument.CreateAttribute("name");
                xmlAttribute.Value = name;
                fieldData.Attributes.Append(xmlAttribute);

                xmlAttribute = xmlDocument.CreateAttribute("type");
                // The type attribute holds the enum member's name, so renaming a ReportValueType
                // member changes the output.
                xmlAttribute.Value = type.ToString();
                fieldData.Attributes.Append(xmlAttribute);
            }
        }

        /// <summary>
        /// Appends the name, value, unit and type.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="name">Name, that will be viewable in Empower.</param>
        /// <param name="value">Value.</param>
        /// <param name="type">The type.</param>
        /// <param name="unit">Measurement units.</param>
        /// <exception cref="System.ArgumentException">
        /// Parent must be a FieldList node (this. + parent.Name + ")
        /// </exception>
        internal static void AppendFieldNameTypeUnit(XmlElement parent, string name, string value, ReportValueType type, string unit, string precision = "", string id = "")
        {
            // Same FieldList check as AppendFieldNameType; units and precision are always written,
            // even when empty.
            if (parent.Name != "FieldList")
            {
                throw new ArgumentException("Parent must be a FieldList node (this: " + parent.Name + ")", "parent");
            }

            XmlDocument xmlDocument = parent.OwnerDocument;

            if (xmlDocument != null)
            {
                XmlElement fieldData = xmlDocument.CreateElement("Field");

                parent.AppendChild(fieldData);

                fieldData.AppendChild(xmlDocument.CreateTextNode(value));

                XmlAttribute xmlAttribute = xmlDocument.CreateAttribute("id");
                xmlAttribute.Value = id;
                fieldData.Attributes.Append(xmlAttribute);

                xmlAttribute = xmlDocument.CreateAttribute("name");
                xmlAttribute.Value = name;
                fieldData.Attributes.Append(xmlAttribute);

                xmlAttribute = xmlDocument.CreateAttribute("type");
                xmlAttribute.Value = type.ToString();
                fieldData.Attributes.Append(xmlAttribute);

                xmlAttribute = xmlDocument.CreateAttribute("units");
                xmlAttribute.Value = unit;
                fieldData.Attributes.Append(xmlAttribute);

                xmlAttribute = xmlDocument.CreateAttribute("precision");
                xmlAttribute.Value = precision;
                fieldData.Attributes.Append(xmlAttribute);
            }
        }

        /// <summary>
        /// Appends new node "FieldList" with given title.
        /// </summary>
        /// <param name="parent">FieldList parent node.</param>
        /// <param name="title">This will be displayed to user in data processing file.</param>
        /// <exception cref="System.ArgumentException">Empower cannot handle nested fieldLists</exception>
        internal static XmlElement AppendFieldListWithTitle(XmlElement parent, string title, string id = "")
        {
            // Returns the new FieldList, or the parent unchanged when it has no owning document.
            XmlDocument xmlDocument = parent.OwnerDocument;

            if (xmlDocument != null)
            {
                // A FieldList may not be placed inside another FieldList; the check runs only when
                // the parent belongs to a document.
                if (parent.Name == "FieldList")
                {
                    throw new ArgumentException("Empower cannot handle nested FieldLists", "parent");
                }

                XmlElement fieldList = xmlDocument.CreateElement("FieldList");

                parent.AppendChild(fieldList);

                XmlAttribute xmlAttribute = xmlDocument.CreateAttribute("id");
                xmlAttribute.Value = id;
                fieldList.Attributes.Append(xmlAttribute);

                // Each FieldList begins with a Title child, ahead of any Field elements added to
                // the returned list.
                XmlElement titleElement = xmlDocument.CreateElement("Title");
                fieldList.AppendChild(titleElement);


                titleElement.AppendChild(xmlDocument.CreateTextNode(title));

                return (fieldList);
            }
            return parent;
        }
        #endregion

        #region Section (Table)

        /// <summary>
        /// Appends the table with name.
        /// </summary>
        internal static XmlElement AppendTableWithTitle(XmlElement parent, string title, string id = "")
        {
            // Any parent is accepted; the result is a Table with an id attribute and a Title
            // child, meant for AppendTableColumns and AppendTableRows.
            XmlDocument xmlDocument = parent.OwnerDocument;

            if (xmlDocument != null)
            {
                XmlElement table = xmlDocument.CreateElement("Table");
                parent.AppendChild(table);

                XmlAttribute xmlAttribute = xmlDocument.CreateAttribute("id");
                xmlAttribute.Value = id;
                table.Attributes.Append(xmlAttribute);

                XmlElement titleElement = xmlDocument.CreateElement("Title");
                table.AppendChild(titleElement);

                titleElement.AppendChild(xmlDocument.CreateTextNode(title));

                return table;
            }

            return parent;
        }

        /// <summary>
        /// Appends the table column.
        /// </summary>
        /// <exception cref="System.ArgumentException">Parent must be a Table node (this: + parent.Name + )</exception>
        internal static XmlElement AppendTableColumns(XmlElement parent)
        {
            // Expected shape is Table > Columns > Column and Table > Rows > Row > Cell; each
            // helper checks its direct parent's name.
            if (parent.Name != "Table")
            {
                throw new ArgumentException("Parent must be a Table node (this: " + parent.Name + ")", "parent");
            }
            XmlDocument xmlDocument = parent.OwnerDocument;

            if (xmlDocument != null)
            {
                XmlElement columns = xmlDocument.CreateElement("Columns");
                parent.AppendChild(columns);

                return columns;
            }
            return parent;
        }

        /// <summary>
        /// Adds the column to "table".
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="name">Name, that will be viewable in Empower.</param>
        /// <param name="type">The type.</param>
        /// <exception cref="System.ArgumentException">
        /// Parent must be a Columns node (this. + parent.Name + ")
        /// </exception>
        internal static void AppendTableColumn(XmlElement parent, string name, ReportValueType type)
        {
            // A column without a unit gets empty units and precision attributes.
            AppendTableColumnUnit(parent, name, type, string.Empty);
        }

        /// <summary>
        /// Adds the table column.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="name">Name, that will be viewable in Empower.</param>
        /// <param name="type">The type.</param>
        /// <param name="unit">Measurement units.</param>
        /// <exception cref="System.ArgumentException">
        /// Parent must be a Columns node (this. + parent.Name + ")
        /// </exception>
        internal static void AppendTableColumnUnit(XmlElement parent, string name, ReportValueType type, string unit, string precision = "")
        {
            // Column attributes are name, type, units and precision, in that order, and all are
            // always present.
            if (parent.Name != "Columns")
            {
                throw new ArgumentException("Parent must be a Columns node (this: " + parent.Name + ")", "parent");
            }

            XmlDocument xmlDocument = parent.OwnerDocument;

            if (xmlDocument != null)
            {
                XmlElement column = xmlDocument.CreateElement("Column");
                parent.AppendChild(column);

                XmlAttribute newAttribute = xmlDocument.CreateAttribute("name");
                newAttribute.Value = name;
                column.Attributes.Append(newAttribute);

                newAttribute = xmlDocument.CreateAttribute("type");
                newAttribute.Value = type.ToString();
                column.Attributes.Append(newAttribute);

                newAttribute = xmlDocument.CreateAttribute("units");
                newAttribute.Value = unit;
                column.Attributes.Append(newAttribute);

                newAttribute = xmlDocument.CreateAttribute("precision");
                newAttribute.Value = precision;
                column.Attributes.Append(newAttribute);
            }
        }

        /// <summary>
        /// Appends new node "Rows" to be used with "Cell" node.
        /// </summary>
        /// <exception cref="System.ArgumentException">Parent must be a Table node (this: + parent.Name + )</exception>
        internal static XmlElement AppendTableRows(XmlElement parent)
        {
            if (parent.Name != "Table")
            {
                throw new ArgumentException("Parent must be a Table node (this: " + parent.Name + ")", "parent");
            }

            XmlDocument xmlDocument = parent.OwnerDocument;

            if (xmlDocument != null)
            {
                XmlElement rows = xmlDocument.CreateElement("Rows");
                parent.AppendChild(rows);

                return (rows);
            }
            return parent;
        }

        /// <summary>
        /// Appends new row to existing "Rows" node.
        /// </summary>
        /// <exception cref="System.ArgumentException">Parent must be a Rows node (this: + parent.Name + )</exception>
        internal static XmlElement AppendTableRow(XmlElement parent)
        {
            if (parent.Name != "Rows")
            {
                throw new ArgumentException("Parent must be a Rows node (this: " + parent.Name + ")", "parent");
            }

            XmlDocument xmlDocument = parent.OwnerDocument;

            if (xmlDocument != null)
            {
                XmlElement row = xmlDocument.CreateElement("Row");
                parent.AppendChild(row);

                return row;
            }
            return parent;
        }

        /// <summary>
        /// Adds one Cell holding the value as text; cells carry no column reference, so order
        /// within the Row must follow the Column order.
        /// </summary>
        internal static XmlElement AppendTableCell(XmlElement parent, string value)
        {
            if (parent.Name != "Row")
            {
                throw new ArgumentException("Parent must be a Row node (this: " + parent.Name + ")", "parent");
            }

            XmlDocument xmlDocument = parent.OwnerDocument;

            if (xmlDocument != null)
            {
                XmlElement cell = xmlDocument.CreateElement("Cell");
                parent.AppendChild(cell);

                cell.AppendChild(xmlDocument.CreateTextNode(value));

                return (cell);
            }
            return parent;
        }
        #endregion
    }
}
