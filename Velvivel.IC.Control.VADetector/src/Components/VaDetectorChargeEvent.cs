/*
 * Wraps one charge reading in an info event, with device id and index passed to the InfoEvent
 * base.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    /// <summary>
    /// Carries the charge measured last.
    /// </summary>
    public class VaDetectorChargeEvent : InfoEvent
    {
        /// <summary>
        /// Set only in the constructor; nothing in this class reads it.
        /// </summary>
        private readonly double charge;

        public VaDetectorChargeEvent(string deviceId, int index, double charge) : base(deviceId, index)
        {
            this.charge = charge;
        }
    }
}
