/*
 * Declares an event sink taking an AdapterMsgIF and a payload, plus the VaMeasEventType kinds.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    public interface SubscriberIF
    {
        void sendEvent(AdapterMsgIF msgType, object o);
    }

    public enum VaMeasEventType
    {
        MEASDATA,
        STATUS,
        LIVEDATA
    }

    
}
