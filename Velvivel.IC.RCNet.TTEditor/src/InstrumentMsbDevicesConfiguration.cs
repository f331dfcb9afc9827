namespace Velvivel.IC.RCNet.TTEditor {
    //-----------------------------------------------------------------------------------
    #region InstrumentMsbDevice

    /// <summary>
    /// This class is generated from InstrumentMsbDevice.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class InstrumentMsbDevice : System.ComponentModel.INotifyPropertyChanged {

        /// <summary>
        /// This type is generated from InstrumentMsbDevice.MsbDeviceType.
        /// </summary>
        public enum MsbDeviceType {

            Default = 0,

            /// <remarks/>
            DoseInGradient = 1,

            /// <remarks/>
            Regeneration = 2,
        }

            private MsbDeviceType configurationTypeField;
            private string typeField;
            private string volumeField;
            private string descriptionField;
            private string nameField;
            private string indexField;

        /// <summary>
        /// This constructor is generated from InstrumentMsbDevice.
        /// </summary>
            public InstrumentMsbDevice() {
            }

        /// <summary>
        /// This property is generated from InstrumentMsbDevice.ConfigurationType.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public MsbDeviceType ConfigurationType {
            get {
                return this.configurationTypeField;
            }
            set {
                if (this.configurationTypeField == value) return;

                if (this.configurationTypeField.Equals(value)) return;

                this.configurationTypeField = value;

                this.OnPropertyChanged("ConfigurationType");
            }
        }

        /// <summary>
        /// This property is generated from InstrumentMsbDevice.Type.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                if (this.typeField == value) return;

                if (this.typeField != null && this.typeField.Equals(value)) return;

                this.typeField = value;

                this.OnPropertyChanged("Type");
            }
        }

        /// <summary>
        /// This property is generated from InstrumentMsbDevice.Volume.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Volume {
            get {
                return this.volumeField;
            }
            set {
                if (this.volumeField == value) return;

                if (this.volumeField != null && this.volumeField.Equals(value)) return;

                this.volumeField = value;

                this.OnPropertyChanged("Volume");
            }
        }

        /// <summary>
        /// This property is generated from InstrumentMsbDevice.Description.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                if (this.descriptionField == value) return;

                if (this.descriptionField != null && this.descriptionField.Equals(value)) return;

                this.descriptionField = value;

                this.OnPropertyChanged("Description");
            }
        }

        /// <summary>
        /// This property is generated from InstrumentMsbDevice.Name.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                if (this.nameField == value) return;

                if (this.nameField != null && this.nameField.Equals(value)) return;

                this.nameField = value;

                this.OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// This property is generated from InstrumentMsbDevice.Index.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "integer")]
        public string Index {
            get {
                return this.indexField;
            }
            set {
                if (this.indexField == value) return;

                if (this.indexField != null && this.indexField.Equals(value)) return;

                this.indexField = value;

                this.OnPropertyChanged("Index");
            }
        }

        /// <summary>
        /// This event is generated from InstrumentMsbDevice.PropertyChanged.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This method is generated from InstrumentMsbDevice.OnPropertyChanged.
        /// </summary>
        /// <param name="propertyName">This argument is generated from InstrumentMsbDevice.OnPropertyChanged.propertyName.</param>
        public virtual void OnPropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null) {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// This method is generated from InstrumentMsbDevice.Serialize.
        /// </summary>
        public virtual string Serialize() {

            System.IO.StreamReader streamReader = null;
            System.IO.MemoryStream memoryStream = null;
            try {
                memoryStream = new System.IO.MemoryStream();
                System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
                settings.Indent = true;
                settings.IndentChars = "  ";
                System.Xml.XmlWriter xmlWriter = System.Xml.XmlWriter.Create(memoryStream, settings);
                InstrumentMsbDevice.Serializer.Serialize(xmlWriter, this);
                memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
                streamReader = new System.IO.StreamReader(memoryStream);
                return streamReader.ReadToEnd();
            }
            finally {
                if (streamReader != null) streamReader.Dispose();
                if (memoryStream != null) memoryStream.Dispose();
            }
        }

        /// <summary>
        /// This method is generated from InstrumentMsbDevice.Deserialize.
        /// </summary>
        /// <param name="input">This argument is generated from InstrumentMsbDevice.Deserialize.input.</param>
        /// <param name="obj">This argument is generated from InstrumentMsbDevice.Deserialize.obj.</param>
        /// <param name="exception">This argument is generated from InstrumentMsbDevice.Deserialize.exception.</param>
        public static bool Deserialize(string input, out InstrumentMsbDevice obj, out System.Exception exception) {

            exception = null;
            obj = null;
            try {
                obj = InstrumentMsbDevice.Deserialize(input);
                return true;
            }
            catch (System.Exception ex) {
                exception = ex;
                return false;
            }
        }

        /// <summary>
        /// This method is generated from InstrumentMsbDevice.Deserialize.
        /// </summary>
        /// <param name="input">This argument is generated from InstrumentMsbDevice.Deserialize.input.</param>
        /// <param name="obj">This argument is generated from InstrumentMsbDevice.Deserialize.obj.</param>
        public static bool Deserialize(string input, out InstrumentMsbDevice obj) {

            System.Exception exception;
            return InstrumentMsbDevice.Deserialize(input, out obj, out exception);
        }

        /// <summary>
        /// This method is generated from InstrumentMsbDevice.Deserialize.
        /// </summary>
        /// <param name="input">This argument is generated from InstrumentMsbDevice.Deserialize.input.</param>
        private static InstrumentMsbDevice Deserialize(string input) {

            System.IO.StringReader stringReader = null;
            try {
                stringReader = new System.IO.StringReader(input);
                return ((InstrumentMsbDevice)(InstrumentMsbDevice.Serializer.Deserialize(System.Xml.XmlReader.Create(stringReader))));
            }
            finally {
                if (stringReader != null) stringReader.Dispose();
            }
        }

        /// <summary>
        /// This method is generated from InstrumentMsbDevice.Deserialize.
        /// </summary>
        /// <param name="s">This argument is generated from InstrumentMsbDevice.Deserialize.s.</param>
        public static InstrumentMsbDevice Deserialize(System.IO.Stream s) {
            return ((InstrumentMsbDevice)(InstrumentMsbDevice.Serializer.Deserialize(s)));
        }

        /// <summary>
        /// This method is generated from InstrumentMsbDevice.SaveToFile.
        /// </summary>
        /// <param name="fileName">This argument is generated from InstrumentMsbDevice.SaveToFile.fileName.</param>
        /// <param name="exception">This argument is generated from InstrumentMsbDevice.SaveToFile.exception.</param>
        public virtual bool SaveToFile(string fileName, out System.Exception exception) {

            exception = null;
            try {
                this.SaveToFile(fileName);
                return true;
            }
            catch (System.Exception ex) {
                exception = ex;
                return false;
            }
        }

        /// <summary>
        /// This method is generated from InstrumentMsbDevice.SaveToFile.
        /// </summary>
        /// <param name="fileName">This argument is generated from InstrumentMsbDevice.SaveToFile.fileName.</param>
        public virtual void SaveToFile(string fileName) {

            System.IO.StreamWriter streamWriter = null;
            try {
                string xmlString = this.Serialize();
                System.IO.FileInfo file = new System.IO.FileInfo(fileName);
                streamWriter = file.CreateText();
                streamWriter.WriteLine(xmlString);
                streamWriter.Close();
            }
            finally {
                if (streamWriter != null) streamWriter.Dispose();
            }
        }

        /// <summary>
        /// This method is generated from InstrumentMsbDevice.LoadFromFile.
        /// </summary>
        /// <param name="fileName">This argument is generated from InstrumentMsbDevice.LoadFromFile.fileName.</param>
        /// <param name="obj">This argument is generated from InstrumentMsbDevice.LoadFromFile.obj.</param>
        /// <param name="exception">This argument is generated from InstrumentMsbDevice.LoadFromFile.exception.</param>
        public static bool LoadFromFile(string fileName, out InstrumentMsbDevice obj, out System.Exception exception) {

            exception = null;
            obj = null;
            try {
                obj = InstrumentMsbDevice.LoadFromFile(fileName);
                return true;
            }
            catch (System.Exception ex) {
                exception = ex;
                return false;
            }
        }

        /// <summary>
        /// This method is generated from InstrumentMsbDevice.LoadFromFile.
        /// </summary>
        /// <param name="fileName">This argument is generated from InstrumentMsbDevice.LoadFromFile.fileName.</param>
        private static InstrumentMsbDevice LoadFromFile(string fileName) {

            System.IO.FileStream file = null;
            System.IO.StreamReader sr = null;
            try {
                file = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                sr = new System.IO.StreamReader(file);
                string xmlString = sr.ReadToEnd();
                sr.Close();
                file.Close();
                return InstrumentMsbDevice.Deserialize(xmlString);
            }
            finally {
                if (file != null) file.Dispose();
                if (sr != null) sr.Dispose();
            }
        }

        /// <summary>
        /// This property is generated from InstrumentMsbDevice.Serializer.
        /// </summary>
        private static System.Xml.Serialization.XmlSerializer Serializer {
            get {
                return (InstrumentMsbDevice.serializer ?? (InstrumentMsbDevice.serializer = new System.Xml.Serialization.XmlSerializerFactory().CreateSerializer(typeof(InstrumentMsbDevice))));
            }
        }

        /// <summary>
        /// This field is generated from InstrumentMsbDevice.serializer.
        /// </summary>
        private static System.Xml.Serialization.XmlSerializer serializer;
    }

    #endregion

    //-----------------------------------------------------------------------------------
    #region InstrumentDetector

    /// <summary>
    /// This class is generated from InstrumentDetector.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3056.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class InstrumentDetector : System.ComponentModel.INotifyPropertyChanged {
            private string typeField;
            private string descriptionField;
            private string nameField;
            private string indexField;

        /// <summary>
        /// This constructor is generated from InstrumentDetector.
        /// </summary>
            public InstrumentDetector() {
            }

        /// <summary>
        /// This property is generated from InstrumentDetector.Type.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                if (this.typeField == value) return;

                if (this.typeField != null && this.typeField.Equals(value)) return;

                this.typeField = value;

                this.OnPropertyChanged("Type");
            }
        }

        /// <summary>
        /// This property is generated from InstrumentDetector.Description.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                if (this.descriptionField == value) return;

                if (this.descriptionField != null && this.descriptionField.Equals(value)) return;

                this.descriptionField = value;

                this.OnPropertyChanged("Description");
            }
        }

        /// <summary>
        /// This property is generated from InstrumentDetector.Name.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                if (this.nameField == value) return;

                if (this.nameField != null && this.nameField.Equals(value)) return;

                this.nameField = value;

                this.OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// This property is generated from InstrumentDetector.Index.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "integer")]
        public string Index {
            get {
                return this.indexField;
            }
            set {
                if (this.indexField == value) return;

                if (this.indexField != null && this.indexField.Equals(value)) return;

                this.indexField = value;

                this.OnPropertyChanged("Index");
            }
        }

        /// <summary>
        /// This event is generated from InstrumentDetector.PropertyChanged.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This method is generated from InstrumentDetector.OnPropertyChanged.
        /// </summary>
        /// <param name="propertyName">This argument is generated from InstrumentDetector.OnPropertyChanged.propertyName.</param>
        public virtual void OnPropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null) {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// This method is generated from InstrumentDetector.Serialize.
        /// </summary>
        public virtual string Serialize() {

            System.IO.StreamReader streamReader = null;
            System.IO.MemoryStream memoryStream = null;
            try {
                memoryStream = new System.IO.MemoryStream();
                System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
                settings.Indent = true;
                settings.IndentChars = "  ";
                System.Xml.XmlWriter xmlWriter = System.Xml.XmlWriter.Create(memoryStream, settings);
                InstrumentDetector.Serializer.Serialize(xmlWriter, this);
                memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
                streamReader = new System.IO.StreamReader(memoryStream);
                return streamReader.ReadToEnd();
            }
            finally {
                if (streamReader != null) streamReader.Dispose();
                if (memoryStream != null) memoryStream.Dispose();
            }
        }

        /// <summary>
        /// This method is generated from InstrumentDetector.Deserialize.
        /// </summary>
        /// <param name="input">This argument is generated from InstrumentDetector.Deserialize.input.</param>
        /// <param name="obj">This argument is generated from InstrumentDetector.Deserialize.obj.</param>
        /// <param name="exception">This argument is generated from InstrumentDetector.Deserialize.exception.</param>
        public static bool Deserialize(string input, out InstrumentDetector obj, out System.Exception exception) {

            exception = null;
            obj = null;
            try {
                obj = InstrumentDetector.Deserialize(input);
                return true;
            }
            catch (System.Exception ex) {
                exception = ex;
                return false;
            }
        }

        /// <summary>
        /// This method is generated from InstrumentDetector.Deserialize.
        /// </summary>
        /// <param name="input">This argument is generated from InstrumentDetector.Deserialize.input.</param>
        /// <param name="obj">This argument is generated from InstrumentDetector.Deserialize.obj.</param>
        public static bool Deserialize(string input, out InstrumentDetector obj) {

            System.Exception exception;
            return InstrumentDetector.Deserialize(input, out obj, out exception);
        }

        /// <summary>
        /// This method is generated from InstrumentDetector.Deserialize.
        /// </summary>
        /// <param name="input">This argument is generated from InstrumentDetector.Deserialize.input.</param>
        private static InstrumentDetector Deserialize(string input) {

            System.IO.StringReader stringReader = null;
            try {
                stringReader = new System.IO.StringReader(input);
                return ((InstrumentDetector)(InstrumentDetector.Serializer.Deserialize(System.Xml.XmlReader.Create(stringReader))));
            }
            finally {
                if (stringReader != null) stringReader.Dispose();
            }
        }

        /// <summary>
        /// This method is generated from InstrumentDetector.Deserialize.
        /// </summary>
        /// <param name="s">This argument is generated from InstrumentDetector.Deserialize.s.</param>
        public static InstrumentDetector Deserialize(System.IO.Stream s) {
            return ((InstrumentDetector)(InstrumentDetector.Serializer.Deserialize(s)));
        }

        /// <summary>
        /// This method is generated from InstrumentDetector.SaveToFile.
        /// </summary>
        /// <param name="fileName">This argument is generated from InstrumentDetector.SaveToFile.fileName.</param>
        /// <param name="exception">This argument is generated from InstrumentDetector.SaveToFile.exception.</param>
        public virtual bool SaveToFile(string fileName, out System.Exception exception) {

            exception = null;
            try {
                this.SaveToFile(fileName);
                return true;
            }
            catch (System.Exception ex) {
                exception = ex;
                return false;
            }
        }

        /// <summary>
        /// This method is generated from InstrumentDetector.SaveToFile.
        /// </summary>
        /// <param name="fileName">This argument is generated from InstrumentDetector.SaveToFile.fileName.</param>
        public virtual void SaveToFile(string fileName) {

            System.IO.StreamWriter streamWriter = null;
            try {
                string xmlString = this.Serialize();
                System.IO.FileInfo file = new System.IO.FileInfo(fileName);
                streamWriter = file.CreateText();
                streamWriter.WriteLine(xmlString);
                streamWriter.Close();
            }
            finally {
                if (streamWriter != null) streamWriter.Dispose();
            }
        }

        /// <summary>
        /// This method is generated from InstrumentDetector.LoadFromFile.
        /// </summary>
        /// <param name="fileName">This argument is generated from InstrumentDetector.LoadFromFile.fileName.</param>
        /// <param name="obj">This argument is generated from InstrumentDetector.LoadFromFile.obj.</param>
        /// <param name="exception">This argument is generated from InstrumentDetector.LoadFromFile.exception.</param>
        public static bool LoadFromFile(string fileName, out InstrumentDetector obj, out System.Exception exception) {

            exception = null;
            obj = null;
            try {
                obj = InstrumentDetector.LoadFromFile(fileName);
                return true;
            }
            catch (System.Exception ex) {
                exception = ex;
                return false;
            }
        }

        /// <summary>
        /// This method is generated from InstrumentDetector.LoadFromFile.
        /// </summary>
        /// <param name="fileName">This argument is generated from InstrumentDetector.LoadFromFile.fileName.</param>
        private static InstrumentDetector LoadFromFile(string fileName) {

            System.IO.FileStream file = null;
            System.IO.StreamReader sr = null;
            try {
                file = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                sr = new System.IO.StreamReader(file);
                string xmlString = sr.ReadToEnd();
                sr.Close();
                file.Close();
                return InstrumentDetector.Deserialize(xmlString);
            }
            finally {
                if (file != null) file.Dispose();
                if (sr != null) sr.Dispose();
            }
        }

        /// <summary>
        /// This property is generated from InstrumentDetector.Serializer.
        /// </summary>
        private static System.Xml.Serialization.XmlSerializer Serializer {
            get {
                return (InstrumentDetector.serializer ?? (InstrumentDetector.serializer = new System.Xml.Serialization.XmlSerializerFactory().CreateSerializer(typeof(InstrumentDetector))));
            }
        }

        /// <summary>
        /// This field is generated from InstrumentDetector.serializer.
        /// </summary>
        private static System.Xml.Serialization.XmlSerializer serializer;
    }

    #endregion

    //-------------------------------------------------------------------------------
}
