namespace Velvivel.IC.RCNet {
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// The eluent production module part of the instrument configuration: the module settings as
    /// the XML of an EluentPModule.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class InstrumentInstrumentEluentPM : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int indexField;
        
        private string eluentProductionModuleField;
        
        public InstrumentInstrumentEluentPM() {
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Index {
            get {
                return this.indexField;
            }
            set {
                if ((this.indexField.Equals(value) != true)) {
                    this.indexField = value;
                    this.OnPropertyChanged("Index");
                }
            }
        }
        
        /// <remarks/>
        public string EluentProductionModule {
            get {
                return this.eluentProductionModuleField;
            }
            set {
                if ((string.Equals(this.eluentProductionModuleField, value) != true)) {
                    this.eluentProductionModuleField = value;
                    this.OnPropertyChanged("EluentProductionModule");
                }
            }
        }
        
        /// <remarks/>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <remarks/>
        public virtual void OnPropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler h = this.PropertyChanged;
            if ((h != null)) {
                h(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

    }
}
