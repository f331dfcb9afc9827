#pragma warning disable 1591

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig {
    using System.Xml.Serialization;
    using Velvivel.IC.RCNet.TTEditor.UserControls;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class SerializerFlexCubeConfig : SerializerLCConfigBaseType {
    }
}

#pragma warning restore 1591
