using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    /// <summary>
    /// LC configuration that adds connection, LAN and firmware information.
    /// </summary>
    public interface ILCConfiguration : IConfiguration, IReportableBusinessObjectRoot
    {
        new ILCDeviceCapability DeviceCapability { get; }


        IConfigConnectionInfo ConnectionInfo { get; }

        /// <summary>
        /// LAN configuration, optional as its Specified flag shows.
        /// </summary>
        LANConfigEnum LANConfig { get; set; }
        bool LANConfigSpecified { get; }

        IAuxiliaryConnectionInfo AuxiliaryConnectionInfo { get; }
        /// <summary>
        /// Tells whether auxiliary connection information is present.
        /// </summary>
        bool AuxiliaryConnectionInfoSpecified { get; }

        string FirmwareRevision { get; set; }


        /// <summary>
        /// Firmware revision of the hosted module. In case of a simple instrument, this is the same as in <see cref="FirmwareRevision"/>.
        /// </summary>
        string FirmwareRevisionOfHostedModule { get; set; }

        /// <summary>
        /// Unlike the other Specified flags here, this one can also be set.
        /// </summary>
        bool FirmwareRevisionOfHostedModuleSpecified { get; set; }


        /// <summary>
        /// Indicates whether or not a 798 External Contact Board is connected to the Module.
        /// It is detected on reconnect and returned here and whenever it is needed.
        /// </summary>
        bool IsExternalContactsBoardInstalled { get; set; }
        /// <summary>
        /// Tells whether the external contacts board flag is present.
        /// </summary>
        bool IsExternalContactsBoardInstalledSpecified { get; }
    }
}
