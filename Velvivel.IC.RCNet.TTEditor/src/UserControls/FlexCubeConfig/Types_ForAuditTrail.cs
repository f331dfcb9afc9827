namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class AuxiliaryConnectionInfoType : ConnectionInfoType {
        
        private bool useAuxiliaryConnectionField;
        
        /// <remarks/>
        public bool UseAuxiliaryConnection {
            get {
                return this.useAuxiliaryConnectionField;
            }
            set {
                this.useAuxiliaryConnectionField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AuxiliaryConnectionInfoType))]
    public class ConnectionInfoType {
        
        private Velvivel.IC.RCNet.TTEditor.UserControls.Method.ConnectionTypeEnum connectionTypeField;
        
        private string hostnameField;
        
        private string iPAddressField;
        
        /// <remarks/>
        public Velvivel.IC.RCNet.TTEditor.UserControls.Method.ConnectionTypeEnum ConnectionType {
            get {
                return this.connectionTypeField;
            }
            set {
                this.connectionTypeField = value;
            }
        }
        
        /// <remarks/>
        public string Hostname {
            get {
                return this.hostnameField;
            }
            set {
                this.hostnameField = value;
            }
        }
        
        /// <remarks/>
        public string IPAddress {
            get {
                return this.iPAddressField;
            }
            set {
                this.iPAddressField = value;
            }
        }
    }
}
