namespace Velvivel.IC.RCNet.Helper {
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// The static instrument catalogue (XmlResources.StaticInstrumentConfigurations): one Instrument
    /// entry per instrument type the drivers handle, with its modules, limits and the AutoConfigId
    /// that selects the driver. Read through InstrumentConfigurationsHelper.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class Instruments {
        
        private System.Collections.Generic.List<InstrumentsInstrument> instrumentField = new System.Collections.Generic.List<InstrumentsInstrument>();
        
        private static System.Xml.Serialization.XmlSerializer serializer;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Instrument")]
        public System.Collections.Generic.List<InstrumentsInstrument> Instrument {
            get {
                return this.instrumentField;
            }
            set {
                this.instrumentField = value;
            }
        }
        
        private static System.Xml.Serialization.XmlSerializer Serializer {
            get {
                if ((serializer == null)) {
                    serializer = new System.Xml.Serialization.XmlSerializerFactory().CreateSerializer(typeof(Instruments));
                }
                return serializer;
            }
        }
        
        /// <remarks/>
        public static bool Deserialize(string input, out Instruments obj, out System.Exception exception) {
            exception = null;
            obj = null;
            try {
                obj = Deserialize(input);
                return true;
            }
            catch (System.Exception e) {
                exception = e;
                return false;
            }
        }
        
        public static Instruments Deserialize(string input) {
            System.IO.StringReader stringReader = null;
            try {
                stringReader = new System.IO.StringReader(input);
                return ((Instruments)(Serializer.Deserialize(System.Xml.XmlReader.Create(stringReader))));
            }
            finally {
                if ((stringReader != null)) {
                    stringReader.Dispose();
                }
            }
        }
    }
    
    /// <summary>
    /// One instrument type of the catalogue. Type is the firmware type number, InstrumentType the
    /// model family ("930", "858", "889", "944", "941", "800", "770", ...), FirmwareReplyType what
    /// the instrument answers when asked for its type, DisplayType the number shown to the user.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class InstrumentsInstrument {
        
        private InstrumentsInstrumentModules modulesField = new InstrumentsInstrumentModules();
        
        private string typeField;
        
        private string instrumentTypeField;
        
        private string firmwareReplyTypeField;
        
        private string displayTypeField;
        
        private string descriptionField;
        
        private string fullDescriptionField;
        
        private string autoConfigIdField;
        
        private int maxDetectorField;
        
        private int maxColumnField;
        
        private int maxMsbField;
        
        private int maxExtModuleField;
        
        private bool columnHeaterField;
        
        /// <remarks/>
        public InstrumentsInstrumentModules Modules {
            get {
                return this.modulesField;
            }
            set {
                this.modulesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string InstrumentType {
            get {
                return this.instrumentTypeField;
            }
            set {
                this.instrumentTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string FirmwareReplyType {
            get {
                return this.firmwareReplyTypeField;
            }
            set {
                this.firmwareReplyTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string DisplayType {
            get {
                return this.displayTypeField;
            }
            set {
                this.displayTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string FullDescription {
            get {
                return this.fullDescriptionField;
            }
            set {
                this.fullDescriptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string AutoConfigId {
            get {
                return this.autoConfigIdField;
            }
            set {
                this.autoConfigIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int MaxDetector {
            get {
                return this.maxDetectorField;
            }
            set {
                this.maxDetectorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int MaxColumn {
            get {
                return this.maxColumnField;
            }
            set {
                this.maxColumnField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int MaxMsb {
            get {
                return this.maxMsbField;
            }
            set {
                this.maxMsbField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int MaxExtModule {
            get {
                return this.maxExtModuleField;
            }
            set {
                this.maxExtModuleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ColumnHeater {
            get {
                return this.columnHeaterField;
            }
            set {
                this.columnHeaterField = value;
            }
        }
        
        /// <remarks/>
        public virtual InstrumentsInstrument Clone() {
            return ((InstrumentsInstrument)(this.MemberwiseClone()));
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class InstrumentsInstrumentModules {
        
        private System.Collections.Generic.List<InstrumentsInstrumentModulesModule> moduleField = new System.Collections.Generic.List<InstrumentsInstrumentModulesModule>();
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Module")]
        public System.Collections.Generic.List<InstrumentsInstrumentModulesModule> Module {
            get {
                return this.moduleField;
            }
            set {
                this.moduleField = value;
            }
        }
    }
    
    /// <summary>
    /// One module of an instrument type, e.g. Name "Pump" Index 0; the status and manual control
    /// UIs bind by Name and Index.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class InstrumentsInstrumentModulesModule {
        
        private string nameField;
        
        private int indexField;
        
        private string typeField;
        
        private string descriptionField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Index {
            get {
                return this.indexField;
            }
            set {
                this.indexField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        public virtual InstrumentsInstrumentModulesModule Clone() {
            return ((InstrumentsInstrumentModulesModule)(this.MemberwiseClone()));
        }
    }
}
