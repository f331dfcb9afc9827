namespace Velvivel.IC.RCNet {
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// A detector configured on the instrument (Instrument.Detectors/Detector), e.g. Name "Detector" or
    /// "VADetector" with its zero-based Index. The time table editor gets a copy of it as
    /// TTEditor.InstrumentDetector, whose Index is text.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class InstrumentDetector : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string typeField;
        
        private string descriptionField;
        
        private string nameField;
        
        private int indexField;
        
        private double cellConstantField;
        
        private int thermostatField;
        
        public InstrumentDetector() {
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                if ((string.Equals(this.typeField, value) != true)) {
                    this.typeField = value;
                    this.OnPropertyChanged("Type");
                }
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                if ((string.Equals(this.descriptionField, value) != true)) {
                    this.descriptionField = value;
                    this.OnPropertyChanged("Description");
                }
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                if ((string.Equals(this.nameField, value) != true)) {
                    this.nameField = value;
                    this.OnPropertyChanged("Name");
                }
            }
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
        
        /// <summary>
        /// Cell constant of a conductivity detector (Name "Detector"), in 1/cm.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double CellConstant {
            get {
                return this.cellConstantField;
            }
            set {
                if ((this.cellConstantField.Equals(value) != true)) {
                    this.cellConstantField = value;
                    this.OnPropertyChanged("CellConstant");
                }
            }
        }
        
        /// <summary>
        /// Thermostat setting of a conductivity detector, as the instrument reports it.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Thermostat {
            get {
                return this.thermostatField;
            }
            set {
                if ((this.thermostatField.Equals(value) != true)) {
                    this.thermostatField = value;
                    this.OnPropertyChanged("Thermostat");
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
