namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="Item")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="Item", IsNullable=false)]
    public partial class SerializerPumpForVolume {
        
        private double timeField;
        
        private bool parallelField;
        
        private int volumeField;
        
        private int flowField;
        
        private bool flowFieldSpecified;
        
        private Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.TTPump.TTSolventChannelEnum solventChannelAField;
        
        private bool solventChannelAFieldSpecified;
        
        private Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.TTPump.TTSolventChannelEnum solventChannelBField;
        
        private bool solventChannelBFieldSpecified;

        private string objectIDField;

        public string ObjectID {
            get {
                return this.objectIDField;
            }
            set {
                this.objectIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public double Time {
            get {
                return this.timeField;
            }
            set {
                this.timeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool Parallel {
            get {
                return this.parallelField;
            }
            set {
                this.parallelField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int Volume {
            get {
                return this.volumeField;
            }
            set {
                this.volumeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int Flow {
            get {
                return this.flowField;
            }
            set {
                this.flowField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FlowSpecified {
            get {
                return this.flowFieldSpecified;
            }
            set {
                this.flowFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.TTPump.TTSolventChannelEnum SolventChannelA {
            get {
                return this.solventChannelAField;
            }
            set {
                this.solventChannelAField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SolventChannelASpecified {
            get {
                return this.solventChannelAFieldSpecified;
            }
            set {
                this.solventChannelAFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.TTPump.TTSolventChannelEnum SolventChannelB {
            get {
                return this.solventChannelBField;
            }
            set {
                this.solventChannelBField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SolventChannelBSpecified {
            get {
                return this.solventChannelBFieldSpecified;
            }
            set {
                this.solventChannelBFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="Item")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="Item", IsNullable=false)]
    public partial class SerializerPumpForTime {
        
        private double timeField;
        
        private bool parallelField;
        
        private double pumpOnTimeField;
        
        private int flowField;
        
        private bool flowFieldSpecified;
        
        private Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.TTPump.TTSolventChannelEnum solventChannelAField;
        
        private bool solventChannelAFieldSpecified;
        
        private Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.TTPump.TTSolventChannelEnum solventChannelBField;
        
        private bool solventChannelBFieldSpecified;

        private string objectIDField;

        public string ObjectID {
            get {
                return this.objectIDField;
            }
            set {
                this.objectIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public double Time {
            get {
                return this.timeField;
            }
            set {
                this.timeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool Parallel {
            get {
                return this.parallelField;
            }
            set {
                this.parallelField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public double PumpOnTime {
            get {
                return this.pumpOnTimeField;
            }
            set {
                this.pumpOnTimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int Flow {
            get {
                return this.flowField;
            }
            set {
                this.flowField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FlowSpecified {
            get {
                return this.flowFieldSpecified;
            }
            set {
                this.flowFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.TTPump.TTSolventChannelEnum SolventChannelA {
            get {
                return this.solventChannelAField;
            }
            set {
                this.solventChannelAField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SolventChannelASpecified {
            get {
                return this.solventChannelAFieldSpecified;
            }
            set {
                this.solventChannelAFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.TTPump.TTSolventChannelEnum SolventChannelB {
            get {
                return this.solventChannelBField;
            }
            set {
                this.solventChannelBField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SolventChannelBSpecified {
            get {
                return this.solventChannelBFieldSpecified;
            }
            set {
                this.solventChannelBFieldSpecified = value;
            }
        }
    }
}
