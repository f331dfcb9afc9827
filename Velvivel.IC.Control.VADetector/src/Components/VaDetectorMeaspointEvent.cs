/*
 * Packs one measuring point into a single event: an Info validity code plus time, potential,
 * current, charge, temperature, test potential and cycle number. Device id and index go to the
 * InfoEvent base, and the class also implements DevEventIF, as the potential event does.
 */
using System;

namespace Velvivel.IC.Control.VADetector.Components
{
    public class VaDetectorMeaspointEvent : InfoEvent, DevEventIF
    {
        /// <summary>
        /// Validity of a measuring point.
        /// </summary>
        public enum Info
        {
            VALID,
            VALID_INTERPOLATED,
            VALUE_IS_INTERPOLATED,
            INVALID_RANGE_INDEX,
            INVALID_VALUE_RANGE_CHANGED,
            INVALID_VALUE_OVERFLOW
        }

        /// <summary>
        /// All eight fields are readonly and assigned only in the constructor, so an instance never
        /// changes after it is built.
        /// </summary>
        private readonly Info info;
        private readonly long measTime;
        private readonly double potential;
        private readonly double current;
        private readonly double charge;
        private readonly double temperature;
        private readonly double testPotential;
        private readonly int cycleNumber;

        /// <summary>
        /// One measuring point: its validity, time, potential, current, charge, temperature, test
        /// potential and the cycle it belongs to.
        /// </summary>
        public VaDetectorMeaspointEvent(string deviceId, int index, Info info, long measTime, double potential, double current,
            double charge, double temperature, double testPotential, int cycleNumber) : base(deviceId, index)
        {
            this.info = info;
            this.measTime = measTime;
            this.potential = potential;
            this.current = current;
            this.charge = charge;
            this.temperature = temperature;
            this.testPotential = testPotential;
            this.cycleNumber = cycleNumber;
        }
    }
}
