using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{

    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
    [DesignerCategory("code")]
    public class SerializerConfigBaseType
    {
        private string displayNameField;

        private string serialNumberField;

        private string moduleTypeField;

        private string moduleDisplayTypeField;

        private System.Collections.Generic.List<SerializerDiagTraceProperty> diagTracePropertiesField;

        private string xsdNameField;

        private string schemaVersionField;

        private int schemaSIField;

        private bool schemaSIFieldSpecified;

        public string DisplayName
        {
            get
            {
                return this.displayNameField;
            }
            set
            {
                this.displayNameField = value;
            }
        }

        public string SerialNumber
        {
            get
            {
                return this.serialNumberField;
            }
            set
            {
                this.serialNumberField = value;
            }
        }

        public string ModuleType
        {
            get
            {
                return this.moduleTypeField;
            }
            set
            {
                this.moduleTypeField = value;
            }
        }

        public string ModuleDisplayType
        {
            get
            {
                return this.moduleDisplayTypeField;
            }
            set
            {
                this.moduleDisplayTypeField = value;
            }
        }

        [XmlElement("DiagTraceProperties")]
        public System.Collections.Generic.List<SerializerDiagTraceProperty> DiagTraceProperties
        {
            get
            {
                return this.diagTracePropertiesField;
            }
            set
            {
                this.diagTracePropertiesField = value;
            }
        }

        [XmlAttribute()]
        public string xsdName
        {
            get
            {
                return this.xsdNameField;
            }
            set
            {
                this.xsdNameField = value;
            }
        }

        [XmlAttribute()]
        public string schemaVersion
        {
            get
            {
                return this.schemaVersionField;
            }
            set
            {
                this.schemaVersionField = value;
            }
        }

        [XmlAttribute()]
        public int schemaSI
        {
            get
            {
                return this.schemaSIField;
            }
            set
            {
                this.schemaSIField = value;
            }
        }

        [XmlIgnore()]
        public bool schemaSISpecified
        {
            get
            {
                return this.schemaSIFieldSpecified;
            }
            set
            {
                this.schemaSIFieldSpecified = value;
            }
        }
    }
}
