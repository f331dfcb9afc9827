using System;
using System.ComponentModel;

using System.Xml.Serialization;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    /// <summary>
    /// <para>Base serialization class for all method types</para>
    /// </summary>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SerializerMethodBaseType {
        
        private string configurationXmlField;

        private SerializerMethodBaseTypeTimetable timetableField;

        private string moduleTypeField;

        private string xsdNameField;

        private string schemaVersionField;

        private int schemaSIField;

        private bool schemaSIFieldSpecified;
        
        /// <remarks/>
        public string ConfigurationXml {
            get {
                return this.configurationXmlField;
            }
            set {
                this.configurationXmlField = value;
            }
        }
        
        /// <remarks/>
        public SerializerMethodBaseTypeTimetable Timetable {
            get {
                return this.timetableField;
            }
            set {
                this.timetableField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ModuleType {
            get {
                return this.moduleTypeField;
            }
            set {
                this.moduleTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string xsdName {
            get {
                return this.xsdNameField;
            }
            set {
                this.xsdNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string schemaVersion {
            get {
                return this.schemaVersionField;
            }
            set {
                this.schemaVersionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int schemaSI {
            get {
                return this.schemaSIField;
            }
            set {
                this.schemaSIField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool schemaSISpecified {
            get {
                return this.schemaSIFieldSpecified;
            }
            set {
                this.schemaSIFieldSpecified = value;
            }
        }
    }
}
