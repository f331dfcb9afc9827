/*
 * Typed list classes for the group, code, class and code-item entries of the error-description
 * XML. Each derives from List<T> and adds no members. The XmlType attribute gives each type no XML
 * namespace.
 */
namespace Velvivel.IC.Control.ErrorResource.XML
{
    using System.Xml.Serialization;

    [System.SerializableAttribute()]
    [XmlType(Namespace=null)]
    public class ErrorDescriptionGroupCollection: System.Collections.Generic.List<ErrorDescriptionGroup> {
}
    
    [System.SerializableAttribute()]
    [XmlType(Namespace=null)]
    public class ErrorDescriptionCodeCollection: System.Collections.Generic.List<ErrorDescriptionCode> {
}
    
    [System.SerializableAttribute()]
    [XmlType(Namespace=null)]
    public class ErrorDescriptionClassCollection: System.Collections.Generic.List<ErrorDescriptionClass> {
}

    [System.SerializableAttribute()]
    [XmlType(Namespace=null)]
    public class ErrorDescriptionCodeCodeItemCollection: System.Collections.Generic.List<ErrorDescriptionCodeCodeItem> {
}
}
