/*
 * Wraps one test potential reading in an info event, with device id and index passed to the
 * InfoEvent base.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    /// <summary>
    /// Carries the test potential measured last.
    /// </summary>
    public class VaDetectorTestPotentialEvent : InfoEvent
    {
        /// <summary>
        /// Set only in the constructor; this class declares no member that reads it.
        /// </summary>
        private readonly double testPotential;

        public VaDetectorTestPotentialEvent(string deviceId, int index, double testPotential) : base(deviceId, index)
        {
            this.testPotential = testPotential;
        }
    }
}
