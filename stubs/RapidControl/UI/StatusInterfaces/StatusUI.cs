// Stand-in for the host's RapidControl API (Agilent.RapidControl.UI.StatusInterfaces): the events of a status UI and
// the status UI that also sends direct control commands and requests.
using Agilent.RapidControl.Types;

namespace Agilent.RapidControl.UI.StatusInterfaces
{
    public interface IRCUIStatusBaseEvents : IRCIFBase
    {
        event DriverRequestEventHandler DriverRequest;

        event LogEntryEventHandler LogEntry;
    }

    public interface IRCUIStatusControl : IRCUIStatusBase
    {
        event DirectControlEventHandler DirectControl;

        event RequestResponseEventHandler RequestResponse;

        void ReturnedRequestResponse(string xmlResponse);
    }
}
