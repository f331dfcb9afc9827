#pragma warning disable 1591

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SerializerSpectrumProperties : SerializerSignalProperties {
        
        private UnitEnum xAxisUnitField;
        
        private double xAxisMultiplierField;
        
        private UnitEnum x2AxisUnitField;
        
        private bool x2AxisUnitFieldSpecified;
        
        private double x2AxisMultiplierField;
        
        private bool x2AxisMultiplierFieldSpecified;
        
        private SpectrumTypeEnum spectrumTypeField;
        
        private bool spectrumTypeFieldSpecified;
        
        /// <remarks/>
        public UnitEnum XAxisUnit {
            get {
                return this.xAxisUnitField;
            }
            set {
                this.xAxisUnitField = value;
            }
        }
        
        /// <remarks/>
        public double XAxisMultiplier {
            get {
                return this.xAxisMultiplierField;
            }
            set {
                this.xAxisMultiplierField = value;
            }
        }
        
        /// <remarks/>
        public UnitEnum X2AxisUnit {
            get {
                return this.x2AxisUnitField;
            }
            set {
                this.x2AxisUnitField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool X2AxisUnitSpecified {
            get {
                return this.x2AxisUnitFieldSpecified;
            }
            set {
                this.x2AxisUnitFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public double X2AxisMultiplier {
            get {
                return this.x2AxisMultiplierField;
            }
            set {
                this.x2AxisMultiplierField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool X2AxisMultiplierSpecified {
            get {
                return this.x2AxisMultiplierFieldSpecified;
            }
            set {
                this.x2AxisMultiplierFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public SpectrumTypeEnum SpectrumType {
            get {
                return this.spectrumTypeField;
            }
            set {
                this.spectrumTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SpectrumTypeSpecified {
            get {
                return this.spectrumTypeFieldSpecified;
            }
            set {
                this.spectrumTypeFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SerializerSpectrumProperties))]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
    [System.SerializableAttribute()]
    public class SerializerSignalProperties {
        
        private int rawdataChannelField;
        
        private int traceTypeField;

        private bool traceTypeFieldSpecified;
        
        private string detectorNameField;
        
        private string traceNameField;
        
        private UnitEnum yAxisUnitField;
        
        private double yAxisMultiplierField;
        
        private bool collectTraceField;

        private bool collectTraceFieldSpecified;

        private double sampleIntervalField;

        private bool sampleIntervalFieldSpecified;

        private int signalIndexField;

        private bool signalIndexFieldSpecified;
        
        /// <remarks/>
        public int RawdataChannel {
            get {
                return this.rawdataChannelField;
            }
            set {
                this.rawdataChannelField = value;
            }
        }
        
        /// <remarks/>
        public int TraceType {
            get {
                return this.traceTypeField;
            }
            set {
                this.traceTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TraceTypeSpecified {
            get {
                return this.traceTypeFieldSpecified;
            }
            set {
                this.traceTypeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string DetectorName {
            get {
                return this.detectorNameField;
            }
            set {
                this.detectorNameField = value;
            }
        }
        
        /// <remarks/>
        public string TraceName {
            get {
                return this.traceNameField;
            }
            set {
                this.traceNameField = value;
            }
        }
        
        /// <remarks/>
        public UnitEnum YAxisUnit {
            get {
                return this.yAxisUnitField;
            }
            set {
                this.yAxisUnitField = value;
            }
        }
        
        /// <remarks/>
        public double YAxisMultiplier {
            get {
                return this.yAxisMultiplierField;
            }
            set {
                this.yAxisMultiplierField = value;
            }
        }
        
        /// <remarks/>
        public bool CollectTrace {
            get {
                return this.collectTraceField;
            }
            set {
                this.collectTraceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CollectTraceSpecified {
            get {
                return this.collectTraceFieldSpecified;
            }
            set {
                this.collectTraceFieldSpecified = value;
            }
        }
        
        public double SampleInterval {
            get {
                return this.sampleIntervalField;
            }
            set {
                this.sampleIntervalField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SampleIntervalSpecified {
            get {
                return this.sampleIntervalFieldSpecified;
            }
            set {
                this.sampleIntervalFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int SignalIndex {
            get {
                return this.signalIndexField;
            }
            set {
                this.signalIndexField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SignalIndexSpecified {
            get {
                return this.signalIndexFieldSpecified;
            }
            set {
                this.signalIndexFieldSpecified = value;
            }
        }
    }
}
#pragma warning restore 1591
