/*
 * Classes that XmlSerializer maps onto the error catalogue XML. The root element holds repeated
 * Group, Code and Class elements, and each value is read from an XML attribute into a public
 * field. A Code element links to its group by GroupIndex and lists its CodeItem elements, so a
 * code is resolved in two steps: group first, then item.
 */
namespace Velvivel.IC.Control.ErrorResource.XML
{
    using System.Xml.Serialization;

    /// <summary>
    /// Root of the error catalogue: the groups (service that reports), the codes of each group and
    /// the classes (severity). An error code "group-code-class-index" is looked up in these lists.
    /// </summary>
    [System.SerializableAttribute()]
    [XmlType(Namespace=null)]
    [XmlRoot(Namespace="", IsNullable=false)]
    public class ErrorDescription {

        /// <summary>
        /// Created together with the object, so a new catalogue starts with empty lists, and
        /// deserialisation adds each parsed Group element to this list.
        /// </summary>
        [XmlElement("Group")]
        public ErrorDescriptionGroupCollection Group = new ErrorDescriptionGroupCollection();

        [XmlElement("Code")]
        public ErrorDescriptionCodeCollection Code = new ErrorDescriptionCodeCollection();

        [XmlElement("Class")]
        public ErrorDescriptionClassCollection Class = new ErrorDescriptionClassCollection();
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace=null)]
    public class ErrorDescriptionGroup {

        [XmlAttribute()]
        public int Index;

        [XmlAttribute()]
        public string Description;
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace=null)]
    public class ErrorDescriptionCode {

        /// <summary>
        /// Matches the Index of an ErrorDescriptionGroup, which is the only link between a code
        /// list and its group.
        /// </summary>
        [XmlAttribute()]
        public int GroupIndex;

        [XmlElement("CodeItem")]
        public ErrorDescriptionCodeCodeItemCollection CodeItem;
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace=null)]
    public class ErrorDescriptionCodeCodeItem {

        [XmlAttribute()]
        public int Index;

        [XmlAttribute()]
        public string ErrorCode;

        [XmlAttribute()]
        public string Description;
    }

    [System.SerializableAttribute()]
    [XmlType(Namespace=null)]
    public class ErrorDescriptionClass {

        [XmlAttribute()]
        public int Index;

        [XmlAttribute()]
        public string Description;
    }
}
