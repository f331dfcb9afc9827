/*
 * Connection details of a configuration: a connection type, a host name and an IP address, each of
 * the last two with a Specified flag, plus a read-only Address.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public interface IConfigConnectionInfo : IConfigPart, IBusinessObjectWithDefault
    {
        ConnectionTypeEnum ConnectionType { get; set; }

        string Hostname { get; set; }
        bool HostnameSpecified { get; }

        string IPAddress { get; set; }
        bool IPAddressSpecified { get; }

        string Address { get; }
    }
}
