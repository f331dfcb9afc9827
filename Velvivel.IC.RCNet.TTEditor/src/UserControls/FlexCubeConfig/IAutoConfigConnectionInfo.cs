using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig
{
    /// <summary>
    /// Methods and properties of the "main" AutoConfig data of the FlexCube
    /// </summary>
    public interface IAutoConfigConnectionInfo : IBusinessObject
    {
        /// <summary>
        /// Selected connection types used for communication.
        /// </summary>
        ConnectionTypeEnum ConnectionType { get; set; }

        /// <summary>
        /// Selected Hostname to communicate with the module. If a hostname was
        /// not provided during Auto Configuration, any value outside the 
        /// entry constraints is accepted.
        /// </summary>
        string Hostname { get; set; }

        /// <summary>
        /// Determines whether Hostname is specified.
        /// </summary>
        bool HostnameSpecified { get; }

        /// <summary>
        /// Selected IP Address to communicate with the module. If an IP address was
        /// not provided during Auto Configuration, any value outside the 
        /// entry constraints is accepted.
        /// </summary>
        string IPAddress { get; set; }

        /// <summary>
        /// Determines whether IPAddress is specified.
        /// </summary>
        bool IPAddressSpecified { get; }
    }
}
