/*
 * Exposes the PAD settings of an amperometric detector's method parameters as ELCD PAD mode
 * parameters. The step wrappers are built once in the constructor, one per profile line in profile
 * order; the other getters read the settings at each call.
 */
using System.Collections.Generic;
using Velvivel.IC.Method.Instruments.Modules;
using static Velvivel.IC.Method.Instruments.Modules.PADSettings;

namespace Velvivel.IC.Control.VADetector.Components
{
    internal class ELCDPADModeParams : ELCDPADModeParamsIF, DBELCDModeParamsIF
    {
        private readonly AmperometricDetector myMethodParameters;
        private readonly List<ELCDPADStepIF> padSteps = new List<ELCDPADStepIF>();

        public ELCDPADModeParams(AmperometricDetector methodParameters) 
        {
            myMethodParameters = methodParameters;


            foreach( PADProfileLine line in myMethodParameters.PADSettings.Profile)
            {
                padSteps.Add(new ELCDPADStep(line));
            }
        }

        public VNumber getvMeasDuration()
        {
            return new VNumber(myMethodParameters.PADSettings.Duration);
        }

        /// <summary>
        /// Returns the internal list itself, built at construction; getStepCount reads the profile
        /// instead.
        /// </summary>
        public List<ELCDPADStepIF> getPadSteps()
        {
            return padSteps;
        }

        public int getStepCount()
        {
            return myMethodParameters.PADSettings.Profile.Count;
        }

        public Range getRangeID()
        {
            // The range id is the stored range plus 2, e.g. Range 1 gives id 3.
            return Range.getEnumFromID(myMethodParameters.PADSettings.Range + 2);
        }

        public VString getvRanges()
        {
            return new VString("No Clue");
        }

        public ELCDMode getElcdMode()
        {
            return ELCDMode.PAD;
        }
    }
}
