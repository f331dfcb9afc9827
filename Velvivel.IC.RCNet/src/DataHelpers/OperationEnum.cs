using System;
using System.Xml.Serialization;

namespace Velvivel.IC.RCNet.DataHelpers
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    public enum OperationEnum
    {

        /// <remarks/>
        Added,

        /// <remarks/>
        Deleted,

        /// <remarks/>
        Changed,

        /// <remarks/>
        Moved,
    }
}
