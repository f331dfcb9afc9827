/*
 * Gives a DC mode parameter set fixed values: a cycle time of 10, a DC potential of 0, automatic
 * range, an empty range string and damping off.
 */
using System;
using Velvivel.IC.Method;
using Velvivel.IC.Control;

namespace Velvivel.IC.Control.VADetector.Components
{
    public class ELCDModeParams : DBELCDModeParamsIF, ELCDDCModeParamsIF
    {
        public int getCycleTime()
        {
            return 10;
        }

        public double getvDcPotential()
        {
            return 0.000;
        }

        public Range getRangeID()
        {
            // Every call builds a new automatic Range with index 0, taking its ID from
            // TID.getID("DGEN_P_AUTO").
            return new Range("RANGE_AUTO", Range.InnerEnum.RANGE_AUTO, TID.getID("DGEN_P_AUTO"), 0);
        }

        public VString getvRanges()
        {
            return new VString(string.Empty);
        }

        public Boolean getvDamping()
        {
            return false;
        }

        /// <summary>
        /// This parameter set is the DC one.
        /// </summary>
        public ELCDMode getElcdMode()
        {
            return ELCDMode.DC;
        }

    }
}
