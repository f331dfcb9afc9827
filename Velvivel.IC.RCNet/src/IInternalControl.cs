/*
 * Direct control commands. DoRequestResponse returns nothing, so any reply must come through the
 * RequestResponseReceived event.
 */
using Velvivel.IC.RCNet.Helper;

namespace Velvivel.IC.RCNet
{
    public interface IInternalControl
    {
        void DoDirectControl(string directControlCmd);

        void DoRequestResponse(string request);

        event RequestResponseReceivedEventHandler RequestResponseReceived;
    }
}
