/*
 * Determines the machine epsilon for float and double once, at construction. Each calculation
 * halves a value starting at 1 until adding it to 1 no longer changes 1, then doubles the last
 * value back. For double this stops at 2^-53 and returns 2^-52, about 2.22e-16. checkEqual
 * compares two doubles against that double epsilon as an absolute tolerance.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    /// <summary>
    /// Calculates EPSILONV for 32bit float and 64bit double type 
    /// </summary>
    public class EpsilonValue
    {
        private readonly float epsilonFlt32;
        private readonly double epsilonFlt64;
        private int ZER = 0;
        private int ONE = 1;
        private int TWO = 2;

        public EpsilonValue()
        {
            epsilonFlt32 = CalcEpsFlt32();
            epsilonFlt64 = CalcEpsFlt64();
        }

        /// <summary>
        /// Returns its argument plus one, so iLoopCount counts the halvings.
        /// </summary>
        private int DummyFun(int i) // force rounding of a float to 32..
        {
            double d = i;
            ++i;
            double e = i;
            d = e;
            return i;
        }

        private float CalcEpsFlt32()
        {
            int iLoopCount = ZER;
            float retVal = ONE;
            float eps = TWO;

            // The loop ends at the first retVal that is too small to change 1 when added to it.
            while (!(eps == ONE))
            {
                retVal /= TWO;    // iterate to zero
                iLoopCount = DummyFun(iLoopCount);
                eps = ONE + retVal;   //  1.0f + epsFlt32
            }

            // That retVal is one halving too small, so doubling gives the smallest value that
            // still changes 1.
            return retVal * TWO;   // last iteration is 0.. 
        }

        private double CalcEpsFlt64()
        {
            int iLoopCount = ZER;
            double retVal = ONE;
            double eps = TWO;

            while (!(eps == ONE))
            {
                retVal /= TWO;    // iterate to zero
                iLoopCount = DummyFun(iLoopCount);
                eps = ONE + retVal;   // 1.0 +epsFlt64
            }
            return retVal * TWO;    // last it is 0..
        }

        public float getEpsilonFlt32()
        {
            return epsilonFlt32;
        }

        public double getEpsilonFlt64()
        {
            return epsilonFlt64;
        }

        /// <summary>
        /// Returns 0 when the absolute difference is at most the double epsilon, 1 when d0 is
        /// larger, and -1 otherwise. The tolerance does not scale with magnitude, so 1000.0
        /// compared with 1000.0 plus about 1e-13 returns 1, not 0.
        /// </summary>
        public int checkEqual(double d0, double d1)
        {
            double dif = System.Math.Abs(d0 - d1);
            bool equal = dif <= epsilonFlt64;
            if (equal)
            {
                return 0;
            }
            else if (d0 > d1)
            {
                return 1;
            }
            else
                return -1;
        }
    }
}
