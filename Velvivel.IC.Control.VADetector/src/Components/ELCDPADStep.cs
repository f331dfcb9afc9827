/*
 * Wraps one PAD profile line as an ELCD PAD step: the getters read the line at each call and
 * convert its values to VNumber, and the setter writes the cumulated duration back into it.
 */
using System;
using static Velvivel.IC.Method.Instruments.Modules.PADSettings;

namespace Velvivel.IC.Control.VADetector.Components
{
    /// <summary>
    /// Interpretations schicht zu den Core Data Object
    /// </summary>
    internal class ELCDPADStep : ELCDPADStepIF, ICloneable
    {
        private readonly PADProfileLine myPADProfileLine;

        public ELCDPADStep(PADProfileLine padProfileLine)
        {
            myPADProfileLine = padProfileLine;
        }

        public int getCumulatedMeasDuration()
        {
            return myPADProfileLine.DurationSum;
        }

        public VNumber getvStepDuration()
        {
            return new VNumber(myPADProfileLine.Duration);
        }

        public VNumber getvPotential()
        {
            return new VNumber((double)myPADProfileLine.Potential);
        }

        /// <summary>
        /// Changes the wrapped line itself, so every step wrapping it, clones included, sees the
        /// new sum.
        /// </summary>
        public void setCumulatedMeasDuration(int stepStart)
        {
            myPADProfileLine.DurationSum = stepStart;
        }

        /// <summary>
        /// A shallow copy: the copy wraps the same profile line.
        /// </summary>
        public ELCDPADStepIF clone()
        {
            return (ELCDPADStep)MemberwiseClone();
        }

        /// <summary>
        /// Forwards to clone(), so ICloneable callers get the same shallow copy.
        /// </summary>
        object ICloneable.Clone()
        {
            return clone();
        }

    }
}
