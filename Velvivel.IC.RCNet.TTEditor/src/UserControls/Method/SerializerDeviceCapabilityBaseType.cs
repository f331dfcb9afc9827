using System.Xml.Serialization;
using System;
using System.Collections.Generic;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SerializerDeviceCapabilityBaseType
    {

        private string moduleTypeField;

        private SerializerXMLResourcesType xMLResourcesField;

        private System.Collections.Generic.List<SerializerSignalProperties> chromTracesField;

        private System.Collections.Generic.List<SerializerSignalProperties> auxTracesField;

        private System.Collections.Generic.List<SerializerSignalProperties> monitorTracesField;

        private System.Collections.Generic.List<SerializerExpectedTracesProperties> expectedTracesField;

        private string moduleShortNameField;

        private int maxTimeTableEntriesField;

        /// <remarks/>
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

        /// <remarks/>
        public SerializerXMLResourcesType XMLResources
        {
            get
            {
                return this.xMLResourcesField;
            }
            set
            {
                this.xMLResourcesField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ChromTraces")]
        public System.Collections.Generic.List<SerializerSignalProperties> ChromTraces
        {
            get
            {
                return this.chromTracesField;
            }
            set
            {
                this.chromTracesField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AuxTraces")]
        public System.Collections.Generic.List<SerializerSignalProperties> AuxTraces
        {
            get
            {
                return this.auxTracesField;
            }
            set
            {
                this.auxTracesField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("MonitorTraces")]
        public System.Collections.Generic.List<SerializerSignalProperties> MonitorTraces
        {
            get
            {
                return this.monitorTracesField;
            }
            set
            {
                this.monitorTracesField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ExpectedTraces")]
        public System.Collections.Generic.List<SerializerExpectedTracesProperties> ExpectedTraces
        {
            get
            {
                return this.expectedTracesField;
            }
            set
            {
                this.expectedTracesField = value;
            }
        }

        /// <remarks/>
        public string ModuleShortName
        {
            get
            {
                return this.moduleShortNameField;
            }
            set
            {
                this.moduleShortNameField = value;
            }
        }

        /// <remarks/>
        public int MaxTimeTableEntries
        {
            get
            {
                return this.maxTimeTableEntriesField;
            }
            set
            {
                this.maxTimeTableEntriesField = value;
            }
        }
    }
}
