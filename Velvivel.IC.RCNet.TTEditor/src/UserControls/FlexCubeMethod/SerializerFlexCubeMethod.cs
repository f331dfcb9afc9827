namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod {

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.SerializableAttribute()]
    public class SerializerFlexCubeMethod : SerializerLCMethodBaseType {

        private SerializerFlexCubePumpType pumpField;

        public SerializerFlexCubePumpType Pump {
            get {
                return this.pumpField;
            }
            set {
                this.pumpField = value;
            }
        }
    }
}
