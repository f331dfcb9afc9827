namespace Velvivel.IC.RCNet {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class Instrument : object, System.ComponentModel.INotifyPropertyChanged {
        
        private System.Collections.Generic.List<InstrumentMsbDevice> msbDevicesField = new System.Collections.Generic.List<InstrumentMsbDevice>();

        private System.Collections.Generic.List<InstrumentExtensionModule> extensionModulesField = new System.Collections.Generic.List<InstrumentExtensionModule>();

        private System.Collections.Generic.List<InstrumentDetector> detectorsField = new System.Collections.Generic.List<InstrumentDetector>();

        private System.Collections.Generic.List<InstrumentColumn> columnsField = new System.Collections.Generic.List<InstrumentColumn>();
        
        private string doseInField;
        
        private string gradientPumpField;
        
        private string regenerationField;
        
        private System.Nullable<bool> stirrerField;
        
        private System.Nullable<int> rackCodeField;
        
        private System.Nullable<bool> uVLampField;
        
        private System.Nullable<bool> vISLampField;
        
        private System.Nullable<int> syringeVolumeField = ((System.Nullable<int>)(500));
        
        private System.Nullable<int> bufferLoopVolumeField = ((System.Nullable<int>)(9999));
        
        private System.Nullable<int> needleVolumeField = ((System.Nullable<int>)(15));
        
        private System.Nullable<int> sampleLoopVolumeField = ((System.Nullable<int>)(100));
        
        private System.Nullable<int> leftRackTypeField = ((System.Nullable<int>)(5));
        
        private System.Nullable<int> rightRackTypeField = ((System.Nullable<int>)(5));
        
        private System.Nullable<int> workPositionField = ((System.Nullable<int>)(125));
        
        private System.Nullable<int> externalPositionRinsingRinseDepthField = ((System.Nullable<int>)(125));
        
        private System.Nullable<int> externalPositionRinsingDisposalDepthField = ((System.Nullable<int>)(50));
        
        private System.Nullable<int> externalPositionDilutionSpecialDepthField = ((System.Nullable<int>)(25));
        
        private System.Nullable<int> externalPositionDilutionStandardDepthField = ((System.Nullable<int>)(50));
        
        private System.Nullable<double> externalPositionRinsingRinseAngleField = ((System.Nullable<double>)(106));
        
        private System.Nullable<double> externalPositionRinsingDisposalAngleField = ((System.Nullable<double>)(109.5));
        
        private System.Nullable<double> externalPositionDilutionSpecialAngleField = ((System.Nullable<double>)(116.6));
        
        private System.Nullable<double> externalPositionDilutionStandardAngleField = ((System.Nullable<double>)(116.6));

        private InstrumentInstrumentEluentPM instrumentEluentPMField = new InstrumentInstrumentEluentPM();
        
        private string firmwareReplyTypeField;
        
        private static System.Xml.Serialization.XmlSerializer serializer;

        public Instrument() {
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("MsbDevice", IsNullable=false)]
        public System.Collections.Generic.List<InstrumentMsbDevice> MsbDevices {
            get {
                return this.msbDevicesField;
            }
            set {
                if ((object.ReferenceEquals(this.msbDevicesField, value) != true)) {
                    this.msbDevicesField = value;
                    this.OnPropertyChanged("MsbDevices");
                }
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("ExtensionModule", IsNullable=false)]
        public System.Collections.Generic.List<InstrumentExtensionModule> ExtensionModules {
            get {
                return this.extensionModulesField;
            }
            set {
                if ((object.ReferenceEquals(this.extensionModulesField, value) != true)) {
                    this.extensionModulesField = value;
                    this.OnPropertyChanged("ExtensionModules");
                }
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Detector", IsNullable=false)]
        public System.Collections.Generic.List<InstrumentDetector> Detectors {
            get {
                return this.detectorsField;
            }
            set {
                if ((object.ReferenceEquals(this.detectorsField, value) != true)) {
                    this.detectorsField = value;
                    this.OnPropertyChanged("Detectors");
                }
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Column", IsNullable=false)]
        public System.Collections.Generic.List<InstrumentColumn> Columns {
            get {
                return this.columnsField;
            }
            set {
                if ((object.ReferenceEquals(this.columnsField, value) != true)) {
                    this.columnsField = value;
                    this.OnPropertyChanged("Columns");
                }
            }
        }
        
        /// <remarks/>
        public string DoseIn {
            get {
                return this.doseInField;
            }
            set {
                if ((string.Equals(this.doseInField, value) != true)) {
                    this.doseInField = value;
                    this.OnPropertyChanged("DoseIn");
                }
            }
        }
        
        /// <remarks/>
        public string GradientPump {
            get {
                return this.gradientPumpField;
            }
            set {
                if ((string.Equals(this.gradientPumpField, value) != true)) {
                    this.gradientPumpField = value;
                    this.OnPropertyChanged("GradientPump");
                }
            }
        }
        
        /// <remarks/>
        public string Regeneration {
            get {
                return this.regenerationField;
            }
            set {
                if ((string.Equals(this.regenerationField, value) != true)) {
                    this.regenerationField = value;
                    this.OnPropertyChanged("Regeneration");
                }
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> Stirrer {
            get {
                return this.stirrerField;
            }
            set {
                if ((this.stirrerField.Equals(value) != true)) {
                    this.stirrerField = value;
                    this.OnPropertyChanged("Stirrer");
                }
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> RackCode {
            get {
                return this.rackCodeField;
            }
            set {
                if ((this.rackCodeField.Equals(value) != true)) {
                    this.rackCodeField = value;
                    this.OnPropertyChanged("RackCode");
                }
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> UVLamp {
            get {
                return this.uVLampField;
            }
            set {
                if ((this.uVLampField.Equals(value) != true)) {
                    this.uVLampField = value;
                    this.OnPropertyChanged("UVLamp");
                }
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> VISLamp {
            get {
                return this.vISLampField;
            }
            set {
                if ((this.vISLampField.Equals(value) != true)) {
                    this.vISLampField = value;
                    this.OnPropertyChanged("VISLamp");
                }
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ComponentModel.DefaultValueAttribute(((int)(500)))]
        public System.Nullable<int> SyringeVolume {
            get {
                return this.syringeVolumeField;
            }
            set {
                if ((this.syringeVolumeField.Equals(value) != true)) {
                    this.syringeVolumeField = value;
                    this.OnPropertyChanged("SyringeVolume");
                }
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ComponentModel.DefaultValueAttribute(((int)(9999)))]
        public System.Nullable<int> BufferLoopVolume {
            get {
                return this.bufferLoopVolumeField;
            }
            set {
                if ((this.bufferLoopVolumeField.Equals(value) != true)) {
                    this.bufferLoopVolumeField = value;
                    this.OnPropertyChanged("BufferLoopVolume");
                }
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ComponentModel.DefaultValueAttribute(((int)(15)))]
        public System.Nullable<int> NeedleVolume {
            get {
                return this.needleVolumeField;
            }
            set {
                if ((this.needleVolumeField.Equals(value) != true)) {
                    this.needleVolumeField = value;
                    this.OnPropertyChanged("NeedleVolume");
                }
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ComponentModel.DefaultValueAttribute(((int)(100)))]
        public System.Nullable<int> SampleLoopVolume {
            get {
                return this.sampleLoopVolumeField;
            }
            set {
                if ((this.sampleLoopVolumeField.Equals(value) != true)) {
                    this.sampleLoopVolumeField = value;
                    this.OnPropertyChanged("SampleLoopVolume");
                }
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ComponentModel.DefaultValueAttribute(((int)(5)))]
        public System.Nullable<int> LeftRackType {
            get {
                return this.leftRackTypeField;
            }
            set {
                if ((this.leftRackTypeField.Equals(value) != true)) {
                    this.leftRackTypeField = value;
                    this.OnPropertyChanged("LeftRackType");
                }
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ComponentModel.DefaultValueAttribute(((int)(5)))]
        public System.Nullable<int> RightRackType {
            get {
                return this.rightRackTypeField;
            }
            set {
                if ((this.rightRackTypeField.Equals(value) != true)) {
                    this.rightRackTypeField = value;
                    this.OnPropertyChanged("RightRackType");
                }
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ComponentModel.DefaultValueAttribute(((int)(125)))]
        public System.Nullable<int> WorkPosition {
            get {
                return this.workPositionField;
            }
            set {
                if ((this.workPositionField.Equals(value) != true)) {
                    this.workPositionField = value;
                    this.OnPropertyChanged("WorkPosition");
                }
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ComponentModel.DefaultValueAttribute(((int)(125)))]
        public System.Nullable<int> ExternalPositionRinsingRinseDepth {
            get {
                return this.externalPositionRinsingRinseDepthField;
            }
            set {
                if ((this.externalPositionRinsingRinseDepthField.Equals(value) != true)) {
                    this.externalPositionRinsingRinseDepthField = value;
                    this.OnPropertyChanged("ExternalPositionRinsingRinseDepth");
                }
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ComponentModel.DefaultValueAttribute(((int)(50)))]
        public System.Nullable<int> ExternalPositionRinsingDisposalDepth {
            get {
                return this.externalPositionRinsingDisposalDepthField;
            }
            set {
                if ((this.externalPositionRinsingDisposalDepthField.Equals(value) != true)) {
                    this.externalPositionRinsingDisposalDepthField = value;
                    this.OnPropertyChanged("ExternalPositionRinsingDisposalDepth");
                }
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ComponentModel.DefaultValueAttribute(((int)(25)))]
        public System.Nullable<int> ExternalPositionDilutionSpecialDepth {
            get {
                return this.externalPositionDilutionSpecialDepthField;
            }
            set {
                if ((this.externalPositionDilutionSpecialDepthField.Equals(value) != true)) {
                    this.externalPositionDilutionSpecialDepthField = value;
                    this.OnPropertyChanged("ExternalPositionDilutionSpecialDepth");
                }
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ComponentModel.DefaultValueAttribute(((int)(50)))]
        public System.Nullable<int> ExternalPositionDilutionStandardDepth {
            get {
                return this.externalPositionDilutionStandardDepthField;
            }
            set {
                if ((this.externalPositionDilutionStandardDepthField.Equals(value) != true)) {
                    this.externalPositionDilutionStandardDepthField = value;
                    this.OnPropertyChanged("ExternalPositionDilutionStandardDepth");
                }
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ComponentModel.DefaultValueAttribute(106D)]
        public System.Nullable<double> ExternalPositionRinsingRinseAngle {
            get {
                return this.externalPositionRinsingRinseAngleField;
            }
            set {
                if ((this.externalPositionRinsingRinseAngleField.Equals(value) != true)) {
                    this.externalPositionRinsingRinseAngleField = value;
                    this.OnPropertyChanged("ExternalPositionRinsingRinseAngle");
                }
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ComponentModel.DefaultValueAttribute(109.5D)]
        public System.Nullable<double> ExternalPositionRinsingDisposalAngle {
            get {
                return this.externalPositionRinsingDisposalAngleField;
            }
            set {
                if ((this.externalPositionRinsingDisposalAngleField.Equals(value) != true)) {
                    this.externalPositionRinsingDisposalAngleField = value;
                    this.OnPropertyChanged("ExternalPositionRinsingDisposalAngle");
                }
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ComponentModel.DefaultValueAttribute(116.6D)]
        public System.Nullable<double> ExternalPositionDilutionSpecialAngle {
            get {
                return this.externalPositionDilutionSpecialAngleField;
            }
            set {
                if ((this.externalPositionDilutionSpecialAngleField.Equals(value) != true)) {
                    this.externalPositionDilutionSpecialAngleField = value;
                    this.OnPropertyChanged("ExternalPositionDilutionSpecialAngle");
                }
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        [System.ComponentModel.DefaultValueAttribute(116.6D)]
        public System.Nullable<double> ExternalPositionDilutionStandardAngle {
            get {
                return this.externalPositionDilutionStandardAngleField;
            }
            set {
                if ((this.externalPositionDilutionStandardAngleField.Equals(value) != true)) {
                    this.externalPositionDilutionStandardAngleField = value;
                    this.OnPropertyChanged("ExternalPositionDilutionStandardAngle");
                }
            }
        }

        /// <remarks/>
        public InstrumentInstrumentEluentPM InstrumentEluentPM {
            get {
                return this.instrumentEluentPMField;
            }
            set {
                if ((object.Equals(this.instrumentEluentPMField, value) != true)) {
                    this.instrumentEluentPMField = value;
                    this.OnPropertyChanged("InstrumentEluentPM");
                }
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string FirmwareReplyType {
            get {
                return this.firmwareReplyTypeField;
            }
            set {
                if ((string.Equals(this.firmwareReplyTypeField, value) != true)) {
                    this.firmwareReplyTypeField = value;
                    this.OnPropertyChanged("FirmwareReplyType");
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
        
        private static System.Xml.Serialization.XmlSerializer Serializer {
            get {
                if ((Instrument.serializer == null)) {
                    Instrument.serializer = new System.Xml.Serialization.XmlSerializerFactory().CreateSerializer(typeof(Instrument));
                }
                return Instrument.serializer;
            }
        }
        
        /// <remarks/>
        public virtual string Serialize() {
            System.IO.StreamReader streamReader = null;
            System.IO.MemoryStream memoryStream = null;
            try {
                  memoryStream = new System.IO.MemoryStream();
                    System.Xml.XmlWriterSettings xmlWriterSettings = new System.Xml.XmlWriterSettings();
                    xmlWriterSettings.Indent = true;
                    xmlWriterSettings.IndentChars = "  ";
                    System.Xml.XmlWriter xmlWriter = System.Xml.XmlWriter.Create(memoryStream, xmlWriterSettings);
                    Serializer.Serialize(xmlWriter, this);
                    memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
                    streamReader = new System.IO.StreamReader(memoryStream);
                    return streamReader.ReadToEnd();
            }
            finally {
                if ((streamReader != null)) {
                    streamReader.Dispose();
                }
                if ((memoryStream != null)) {
                    memoryStream.Dispose();
                }
            }
        }
        
        /// <remarks/>
        public static bool Deserialize(string input, out Instrument obj, out System.Exception exception) {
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
        
        public static bool Deserialize(string input, out Instrument obj) {
            System.Exception exception = null;
            return Deserialize(input, out obj, out exception);
        }
        
        public static Instrument Deserialize(string input) {
            System.IO.StringReader stringReader = null;
            try {
                  stringReader = new System.IO.StringReader(input);
                    return ((Instrument)(Serializer.Deserialize(System.Xml.XmlReader.Create(stringReader))));
            }
            finally {
                if ((stringReader != null)) {
                    stringReader.Dispose();
                }
            }
        }
        
        public static Instrument Deserialize(System.IO.Stream s) {
            return ((Instrument)(Serializer.Deserialize(s)));
        }
        
        /// <remarks/>
        public virtual bool SaveToFile(string fileName, out System.Exception exception) {
            exception = null;
            try {
                SaveToFile(fileName);
                return true;
            }
            catch (System.Exception e) {
                exception = e;
                return false;
            }
        }
        
        public virtual void SaveToFile(string fileName) {
            System.IO.StreamWriter streamWriter = null;
            try {
                string xml = this.Serialize();
                System.IO.FileInfo xmlFile = new System.IO.FileInfo(fileName);
                streamWriter = xmlFile.CreateText();
                streamWriter.WriteLine(xml);
                streamWriter.Close();
            }
            finally {
                if ((streamWriter != null)) {
                    streamWriter.Dispose();
                }
            }
        }
        
        /// <remarks/>
        public static bool LoadFromFile(string fileName, out Instrument obj, out System.Exception exception) {
            exception = null;
            obj = null;
            try {
                obj = LoadFromFile(fileName);
                return true;
            }
            catch (System.Exception e) {
                exception = e;
                return false;
            }
        }
        
        public static bool LoadFromFile(string fileName, out Instrument obj) {
            System.Exception exception = null;
            return LoadFromFile(fileName, out obj, out exception);
        }
        
        public static Instrument LoadFromFile(string fileName) {
            System.IO.FileStream file = null;
            System.IO.StreamReader sr = null;
            try {
                file = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                sr = new System.IO.StreamReader(file);
                string xml = sr.ReadToEnd();
                sr.Close();
                file.Close();
                return Deserialize(xml);
            }
            finally {
                if ((file != null)) {
                    file.Dispose();
                }
                if ((sr != null)) {
                    sr.Dispose();
                }
            }
        }
        
        /// <remarks/>
        public virtual Instrument Clone() {
            return ((Instrument)(this.MemberwiseClone()));
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class InstrumentMsbDevice : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string typeField;
        
        private string serialField;
        
        private string volumeField;
        
        private string descriptionField;

        private string nameField;
        
        private int indexField;
        
        private int deviceIdField;
        
        private static System.Xml.Serialization.XmlSerializer serializer;

        public InstrumentMsbDevice() {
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
        public string Serial {
            get {
                return this.serialField;
            }
            set {
                if ((string.Equals(this.serialField, value) != true)) {
                    this.serialField = value;
                    this.OnPropertyChanged("Serial");
                }
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Volume {
            get {
                return this.volumeField;
            }
            set {
                if ((string.Equals(this.volumeField, value) != true)) {
                    this.volumeField = value;
                    this.OnPropertyChanged("Volume");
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int DeviceId {
            get {
                return this.deviceIdField;
            }
            set {
                if ((this.deviceIdField.Equals(value) != true)) {
                    this.deviceIdField = value;
                    this.OnPropertyChanged("DeviceId");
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
        
        private static System.Xml.Serialization.XmlSerializer Serializer {
            get {
                if ((InstrumentMsbDevice.serializer == null)) {
                    InstrumentMsbDevice.serializer = new System.Xml.Serialization.XmlSerializerFactory().CreateSerializer(typeof(InstrumentMsbDevice));
                }
                return InstrumentMsbDevice.serializer;
            }
        }
        
        /// <remarks/>
        public virtual string Serialize() {
            System.IO.StreamReader streamReader = null;
            System.IO.MemoryStream memoryStream = null;
            try {
                  memoryStream = new System.IO.MemoryStream();
                    System.Xml.XmlWriterSettings xmlWriterSettings = new System.Xml.XmlWriterSettings();
                    xmlWriterSettings.Indent = true;
                    xmlWriterSettings.IndentChars = "  ";
                    System.Xml.XmlWriter xmlWriter = System.Xml.XmlWriter.Create(memoryStream, xmlWriterSettings);
                    Serializer.Serialize(xmlWriter, this);
                    memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
                    streamReader = new System.IO.StreamReader(memoryStream);
                    return streamReader.ReadToEnd();
            }
            finally {
                if ((streamReader != null)) {
                    streamReader.Dispose();
                }
                if ((memoryStream != null)) {
                    memoryStream.Dispose();
                }
            }
        }
        
        /// <remarks/>
        public static bool Deserialize(string input, out InstrumentMsbDevice obj, out System.Exception exception) {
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
        
        public static bool Deserialize(string input, out InstrumentMsbDevice obj) {
            System.Exception exception = null;
            return Deserialize(input, out obj, out exception);
        }
        
        public static InstrumentMsbDevice Deserialize(string input) {
            System.IO.StringReader stringReader = null;
            try {
                  stringReader = new System.IO.StringReader(input);
                    return ((InstrumentMsbDevice)(Serializer.Deserialize(System.Xml.XmlReader.Create(stringReader))));
            }
            finally {
                if ((stringReader != null)) {
                    stringReader.Dispose();
                }
            }
        }
        
        public static InstrumentMsbDevice Deserialize(System.IO.Stream s) {
            return ((InstrumentMsbDevice)(Serializer.Deserialize(s)));
        }
        
        /// <remarks/>
        public virtual bool SaveToFile(string fileName, out System.Exception exception) {
            exception = null;
            try {
                SaveToFile(fileName);
                return true;
            }
            catch (System.Exception e) {
                exception = e;
                return false;
            }
        }
        
        public virtual void SaveToFile(string fileName) {
            System.IO.StreamWriter streamWriter = null;
            try {
                string xml = this.Serialize();
                System.IO.FileInfo xmlFile = new System.IO.FileInfo(fileName);
                streamWriter = xmlFile.CreateText();
                streamWriter.WriteLine(xml);
                streamWriter.Close();
            }
            finally {
                if ((streamWriter != null)) {
                    streamWriter.Dispose();
                }
            }
        }
        
        /// <remarks/>
        public static bool LoadFromFile(string fileName, out InstrumentMsbDevice obj, out System.Exception exception) {
            exception = null;
            obj = null;
            try {
                obj = LoadFromFile(fileName);
                return true;
            }
            catch (System.Exception e) {
                exception = e;
                return false;
            }
        }
        
        public static bool LoadFromFile(string fileName, out InstrumentMsbDevice obj) {
            System.Exception exception = null;
            return LoadFromFile(fileName, out obj, out exception);
        }
        
        public static InstrumentMsbDevice LoadFromFile(string fileName) {
            System.IO.FileStream file = null;
            System.IO.StreamReader sr = null;
            try {
                file = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                sr = new System.IO.StreamReader(file);
                string xml = sr.ReadToEnd();
                sr.Close();
                file.Close();
                return Deserialize(xml);
            }
            finally {
                if ((file != null)) {
                    file.Dispose();
                }
                if ((sr != null)) {
                    sr.Dispose();
                }
            }
        }
        
        /// <remarks/>
        public virtual InstrumentMsbDevice Clone() {
            return ((InstrumentMsbDevice)(this.MemberwiseClone()));
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class InstrumentExtensionModule : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string firmwareReplyTypeField;
        
        private string serialField;
        
        private int indexField;
        
        private static System.Xml.Serialization.XmlSerializer serializer;

        public InstrumentExtensionModule() {
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string FirmwareReplyType {
            get {
                return this.firmwareReplyTypeField;
            }
            set {
                if ((string.Equals(this.firmwareReplyTypeField, value) != true)) {
                    this.firmwareReplyTypeField = value;
                    this.OnPropertyChanged("FirmwareReplyType");
                }
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Serial {
            get {
                return this.serialField;
            }
            set {
                if ((string.Equals(this.serialField, value) != true)) {
                    this.serialField = value;
                    this.OnPropertyChanged("Serial");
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
        
        /// <remarks/>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <remarks/>
        public virtual void OnPropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler h = this.PropertyChanged;
            if ((h != null)) {
                h(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        
        private static System.Xml.Serialization.XmlSerializer Serializer {
            get {
                if ((InstrumentExtensionModule.serializer == null)) {
                    InstrumentExtensionModule.serializer = new System.Xml.Serialization.XmlSerializerFactory().CreateSerializer(typeof(InstrumentExtensionModule));
                }
                return InstrumentExtensionModule.serializer;
            }
        }
        
        /// <remarks/>
        public virtual string Serialize() {
            System.IO.StreamReader streamReader = null;
            System.IO.MemoryStream memoryStream = null;
            try {
                  memoryStream = new System.IO.MemoryStream();
                    System.Xml.XmlWriterSettings xmlWriterSettings = new System.Xml.XmlWriterSettings();
                    xmlWriterSettings.Indent = true;
                    xmlWriterSettings.IndentChars = "  ";
                    System.Xml.XmlWriter xmlWriter = System.Xml.XmlWriter.Create(memoryStream, xmlWriterSettings);
                    Serializer.Serialize(xmlWriter, this);
                    memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
                    streamReader = new System.IO.StreamReader(memoryStream);
                    return streamReader.ReadToEnd();
            }
            finally {
                if ((streamReader != null)) {
                    streamReader.Dispose();
                }
                if ((memoryStream != null)) {
                    memoryStream.Dispose();
                }
            }
        }
        
        /// <remarks/>
        public static bool Deserialize(string input, out InstrumentExtensionModule obj, out System.Exception exception) {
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
        
        public static bool Deserialize(string input, out InstrumentExtensionModule obj) {
            System.Exception exception = null;
            return Deserialize(input, out obj, out exception);
        }
        
        public static InstrumentExtensionModule Deserialize(string input) {
            System.IO.StringReader stringReader = null;
            try {
                  stringReader = new System.IO.StringReader(input);
                    return ((InstrumentExtensionModule)(Serializer.Deserialize(System.Xml.XmlReader.Create(stringReader))));
            }
            finally {
                if ((stringReader != null)) {
                    stringReader.Dispose();
                }
            }
        }
        
        public static InstrumentExtensionModule Deserialize(System.IO.Stream s) {
            return ((InstrumentExtensionModule)(Serializer.Deserialize(s)));
        }
        
        /// <remarks/>
        public virtual bool SaveToFile(string fileName, out System.Exception exception) {
            exception = null;
            try {
                SaveToFile(fileName);
                return true;
            }
            catch (System.Exception e) {
                exception = e;
                return false;
            }
        }
        
        public virtual void SaveToFile(string fileName) {
            System.IO.StreamWriter streamWriter = null;
            try {
                string xml = this.Serialize();
                System.IO.FileInfo xmlFile = new System.IO.FileInfo(fileName);
                streamWriter = xmlFile.CreateText();
                streamWriter.WriteLine(xml);
                streamWriter.Close();
            }
            finally {
                if ((streamWriter != null)) {
                    streamWriter.Dispose();
                }
            }
        }
        
        /// <remarks/>
        public static bool LoadFromFile(string fileName, out InstrumentExtensionModule obj, out System.Exception exception) {
            exception = null;
            obj = null;
            try {
                obj = LoadFromFile(fileName);
                return true;
            }
            catch (System.Exception e) {
                exception = e;
                return false;
            }
        }
        
        public static bool LoadFromFile(string fileName, out InstrumentExtensionModule obj) {
            System.Exception exception = null;
            return LoadFromFile(fileName, out obj, out exception);
        }
        
        public static InstrumentExtensionModule LoadFromFile(string fileName) {
            System.IO.FileStream file = null;
            System.IO.StreamReader sr = null;
            try {
                file = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                sr = new System.IO.StreamReader(file);
                string xml = sr.ReadToEnd();
                sr.Close();
                file.Close();
                return Deserialize(xml);
            }
            finally {
                if ((file != null)) {
                    file.Dispose();
                }
                if ((sr != null)) {
                    sr.Dispose();
                }
            }
        }
        
        /// <remarks/>
        public virtual InstrumentExtensionModule Clone() {
            return ((InstrumentExtensionModule)(this.MemberwiseClone()));
        }
    }
}
