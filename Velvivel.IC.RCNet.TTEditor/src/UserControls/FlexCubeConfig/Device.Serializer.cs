using System.ComponentModel;
using System.Xml.Serialization;

using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SerializerLCDeviceCapabilityBaseType : SerializerDeviceCapabilityBaseType
    {

        private FirmwarePlatformEnum firmwarePlatformField;

        private string minimumRequiredFirmwareRevisionField;

        private DeviceSeriesEnum deviceSeriesField;

        private bool auxiliaryConnectionSupportedField;

        /// <remarks/>
        public FirmwarePlatformEnum FirmwarePlatform
        {
            get
            {
                return this.firmwarePlatformField;
            }
            set
            {
                this.firmwarePlatformField = value;
            }
        }

        /// <remarks/>
        public string MinimumRequiredFirmwareRevision
        {
            get
            {
                return this.minimumRequiredFirmwareRevisionField;
            }
            set
            {
                this.minimumRequiredFirmwareRevisionField = value;
            }
        }

        /// <remarks/>
        public DeviceSeriesEnum DeviceSeries
        {
            get
            {
                return this.deviceSeriesField;
            }
            set
            {
                this.deviceSeriesField = value;
            }
        }

        /// <remarks/>
        [DefaultValue(false)]
        public bool AuxiliaryConnectionSupported
        {
            get
            {
                return this.auxiliaryConnectionSupportedField;
            }
            set
            {
                this.auxiliaryConnectionSupportedField = value;
            }
        }

        public SerializerLCDeviceCapabilityBaseType()
        {
            this.auxiliaryConnectionSupportedField = false;
        }
    }
}
