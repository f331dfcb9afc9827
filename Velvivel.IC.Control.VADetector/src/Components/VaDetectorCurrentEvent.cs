/*
 * Wraps one current reading in an info event, with device id and index passed to the InfoEvent
 * base.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    /// <summary>
    /// Carries the current measured last.
    /// </summary>
    public class VaDetectorCurrentEvent : InfoEvent
    {
        /// <summary>
        /// Set only in the constructor; nothing in this class reads it.
        /// </summary>
        private readonly double current;

        public VaDetectorCurrentEvent(string deviceId, int index, double current) : base(deviceId, index)
        {
            this.current = current;
        }
    }
}
