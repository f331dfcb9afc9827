/*
 * Wraps one flexible IPAD profile line as an ELCD IPAD step. Every getter reads the line at call
 * time and converts durations and potentials to VNumber, and the setter writes the cumulated
 * duration back into the line.
 */
using System;
using static Velvivel.IC.Method.Instruments.Modules.FlexIPADSettings;

namespace Velvivel.IC.Control.VADetector.Components
{
    /// <summary>
    /// Interpretations schicht zu den Core Data Object
    /// </summary>
    internal class ELCDIPADStep : ELCDIPADStepIF, ICloneable
    {
        private readonly FlexIPADProfileLine myFlexIPADProfileLine;

        public ELCDIPADStep(FlexIPADProfileLine flexIPADProfileLine)
        {
            myFlexIPADProfileLine = flexIPADProfileLine;
        }

        public int getCumulatedMeasDuration()
        {
            return myFlexIPADProfileLine.DurationSum;
        }

        public VNumber getvStepDuration()
        {
            return new VNumber(myFlexIPADProfileLine.Duration);
        }

        public VNumber getvStartPotential()
        {
            return new VNumber((double)myFlexIPADProfileLine.StartPotential);
        }

        public VNumber getvEndPotential()
        {
            return new VNumber((double)myFlexIPADProfileLine.EndPotential);
        }

        /// <summary>
        /// Writes into the wrapped line, so the new sum is seen by every step that wraps it, clones
        /// included.
        /// </summary>
        public void setCumulatedMeasDuration(int stepStart)
        {
            myFlexIPADProfileLine.DurationSum = stepStart;
        }

        /// <summary>
        /// A shallow copy: the copy wraps the same profile line.
        /// </summary>
        public ELCDIPADStepIF clone()
        {
            return (ELCDIPADStep)MemberwiseClone();
        }

        /// <summary>
        /// Explicit ICloneable implementation that forwards to clone(), so both give the same
        /// shallow copy.
        /// </summary>
        object ICloneable.Clone()
        {
            return clone();
        }

    }
}
