#pragma warning disable 1591

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig {
    using System.Xml.Serialization;
    using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SerializerLCConfigBaseType : SerializerConfigBaseType {
        
        private ConnectionInfoType connectionInfoField;
        
        private LANConfigEnum lANConfigField;
        
        private bool lANConfigFieldSpecified;
        
        private AuxiliaryConnectionInfoType auxilaryConnectionInfoField;

        private string firmwareRevisionField;

        private string firmwareRevisionOfHostedModuleField;

        /// <remarks/>
        public ConnectionInfoType ConnectionInfo {
            get {
                return this.connectionInfoField;
            }
            set {
                this.connectionInfoField = value;
            }
        }

		/// <remarks/>
		public LANConfigEnum LANConfig
		{
			get
			{
				return this.lANConfigField;
			}
			set
			{
				this.lANConfigField = value;
			}
		}

		/// <remarks/>
		[XmlIgnore()]
		public bool LANConfigSpecified
		{
			get
			{
				return this.lANConfigFieldSpecified;
			}
			set
			{
				this.lANConfigFieldSpecified = value;
			}
		}

		/// <remarks/>
		public AuxiliaryConnectionInfoType AuxilaryConnectionInfo
		{
			get
			{
				return this.auxilaryConnectionInfoField;
			}
			set
			{
				this.auxilaryConnectionInfoField = value;
			}
		}

		/// <remarks/>
		public string FirmwareRevision
		{
			get
			{
				return this.firmwareRevisionField;
			}
			set
			{
				this.firmwareRevisionField = value;
			}
		}

		/// <remarks/>
		public string FirmwareRevisionOfHostedModule
		{
			get
			{
				return this.firmwareRevisionOfHostedModuleField;
			}
			set
			{
				this.firmwareRevisionOfHostedModuleField = value;
			}
		}
    }
}

#pragma warning restore 1591
