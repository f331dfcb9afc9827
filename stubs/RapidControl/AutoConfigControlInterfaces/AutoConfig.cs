// Stand-in for the host's RapidControl API (Agilent.RapidControl.AutoConfigControlInterfaces): automatic
// configuration, in which a driver reports the devices it finds and takes the settings chosen for them.
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.Types;

namespace Agilent.RapidControl.AutoConfigControlInterfaces
{
    public interface IRCAutoConfigControlIFBaseEvents : IRCIFBase
    {
        event DriverRequestEventHandler driverRequest;
    }

    public interface IRCAutoConfigControlIF
    {
        void GetDeviceInformation(out string[] deviceID, out string[] autoConfigSettings);

        void SetAutoConfigInfo(string xmlAutoConfigInfo);
    }

    public interface IRCPostAutoConfigIF
    {
        bool IsAutoConfigResolutionNeeded(string[] deviceID, string[] autoConfigSettings);
    }

    public interface IRCSilentAutoConfig : IRCAutoConfigControlIF, IRCAutoConfigControlIFBaseEvents
    {
        void SetConnectionInfo(IRCConnectionInfo connectionInfo);
    }
}
