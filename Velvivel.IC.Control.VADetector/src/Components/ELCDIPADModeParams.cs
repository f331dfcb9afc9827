/*
 * Exposes the flexible IPAD settings of an amperometric detector's method parameters as ELCD IPAD
 * mode parameters. The step wrappers are built once in the constructor, one per profile line in
 * profile order, while the other getters read the settings at each call.
 */
using System;
using System.Collections.Generic;
using Velvivel.IC.Method.Instruments.Modules;
using static Velvivel.IC.Method.Instruments.Modules.FlexIPADSettings;

namespace Velvivel.IC.Control.VADetector.Components
{
    internal class ELCDIPADModeParams : ELCDIPADModeParamsIF, DBELCDModeParamsIF
    {
        private readonly AmperometricDetector myMethodParameters;
        private readonly List<ELCDIPADStepIF> iPadSteps = new List<ELCDIPADStepIF>();

        public ELCDIPADModeParams(AmperometricDetector methodParameters) 
        {
            myMethodParameters = methodParameters;


            foreach( FlexIPADProfileLine line in myMethodParameters.FlexIPADSettings.Profile)
            {
                iPadSteps.Add(new ELCDIPADStep(line));
            }
        }

        public VNumber getvMeasStartTime()
        {
            return new VNumber(myMethodParameters.FlexIPADSettings.Start);
        }

        public VNumber getvMeasEndTime()
        {
            return new VNumber(myMethodParameters.FlexIPADSettings.End);
        }

        /// <summary>
        /// Returns the internal list itself; its count can differ from getStepCount, which reads
        /// the profile, if the profile changes after construction.
        /// </summary>
        public List<ELCDIPADStepIF> getIpadSteps()
        {
            return iPadSteps;
        }

        public int getStepCount()
        {
            return myMethodParameters.FlexIPADSettings.Profile.Count;
        }

        public Range getRangeID()
        {
            // The range id is the stored range plus 4, e.g. Range 0 gives id 4.
            return Range.getEnumFromID(myMethodParameters.FlexIPADSettings.Range + 4);
        }

        public VString getvRanges()
        {
            return new VString("No Clue");
        }

        public ELCDMode getElcdMode()
        {
            return ELCDMode.IPAD;
        }
    }
}
