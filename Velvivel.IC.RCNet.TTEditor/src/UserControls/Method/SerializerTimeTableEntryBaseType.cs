#pragma warning disable 1591

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
    [System.SerializableAttribute()]
    public abstract class SerializerTimeTableEntryBaseType {
        
        private double timeField;
        
        private bool parallelField;
        
        private string objectIDField;
        
        /// <remarks/>
        public double Time {
            get {
                return this.timeField;
            }
            set {
                this.timeField = value;
            }
        }
        
        /// <remarks/>
        public bool Parallel {
            get {
                return this.parallelField;
            }
            set {
                this.parallelField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ObjectID {
            get {
                return this.objectIDField;
            }
            set {
                this.objectIDField = value;
            }
        }
    }
}
#pragma warning restore 1591
