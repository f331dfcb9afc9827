/*
 * Looks up a protocol by device id, and getProtocol returns null for any id.
 */
using Velvivel.IC.Control.VADetector.Components;

namespace Velvivel.IC.Control.VADetector.Components
{
    public abstract class ProtocolContainerIF<T>
    {
        public USBServiceSystemIF getProtocol(string deviceId)
        {
            return null;
        }
    }
}
