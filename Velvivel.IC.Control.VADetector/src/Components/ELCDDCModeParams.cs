/*
 * Exposes the DC settings of an amperometric detector's method parameters as ELCD DC mode
 * parameters; every getter reads the settings at call time, so later changes to them show through.
 */
using System;
using Velvivel.IC.Method.Instruments.Modules;

namespace Velvivel.IC.Control.VADetector.Components
{
    internal class ELCDDCModeParams : ELCDDCModeParamsIF, DBELCDModeParamsIF
    {
        private readonly AmperometricDetector myMethodParameters;

        public ELCDDCModeParams(AmperometricDetector methodParameters) 
        {
            myMethodParameters = methodParameters;
        }

        public double getvDcPotential()
        {
            return myMethodParameters.DCSettings.Potential;
        }

        public Range getRangeID()
        {
            // The range id is the stored range minus 1, e.g. Range 3 gives id 2.
            return Range.getEnumFromID(myMethodParameters.DCSettings.Range - 1);
        }

        public VString getvRanges()
        {
            return new VString("No clue");
        }

        public bool getvDamping()
        {
            return myMethodParameters.DCSettings.Damping;
        }

        public ELCDMode getElcdMode()
        {
            return ELCDMode.DC;
        }
    }
}
