/*
 * Groups the enumerations for the detector output options: filter state, configuration mode,
 * measuring mode, range resistor, sense range, range wait and range wait time. The abstract class
 * has only a protected constructor and serves purely as a container for these nested enums.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    public abstract class ELCDOutputParamOptionsIF
    {
        protected ELCDOutputParamOptionsIF()
        {
        }

        public enum FilterState
        {
            OFF = 0,
            ON = 1
        }

        public enum KonfigMode
        {
            MODE_0V = 0,
            MODE_OFF = 1,
            MODE_CC = 2,
            MODE_CV = 3
        }

        public enum MeasMode
        {
            CURRENT_CHARGE = 0,
            VOLTAGE = 1
        }

        /// <summary>
        /// Resistor ranges run from the largest current, 20 mA, down to 200 nA, with explicit
        /// values 0 through 5 in that order.
        /// </summary>
        public enum RangeResistor
        {
            R_20MA = 0,
            R_2MA = 1,
            R_200UA = 2,
            R_20UA = 3,
            R_2UA = 4,
            R_200NA = 5
        }

        /// <summary>
        /// Sense ranges grow by a factor of ten per step, from 1 up to 1000.
        /// </summary>
        public enum RangeSense
        {
            V_1 = 0,
            V_10 = 1,
            V_100 = 2,
            V_1000 = 3
        }

        public enum RangeWait
        {
            WAIT = 0,
            NO_WAIT = 1
        }

        /// <summary>
        /// Wait times are listed in increasing order under the explicit codes 0 to 3. Range table
        /// entries use them for both up and down waits.
        /// </summary>
        public enum RangeWaitTime
        {
            W_0us = 0,
            W_50us = 1,
            W_500us = 2,
            W_2560us = 3
        }
    }
}
