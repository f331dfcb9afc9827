/*
 * Carries no data; MNetMsg.sendToMatchingReceiver delivers it to each live subscriber.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    public class MNetEvent
    {
        public MNetEvent()
        {
        }
    }
}
