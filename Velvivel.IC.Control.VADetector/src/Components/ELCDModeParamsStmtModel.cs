/*
 * Turns the amperometric method parameters into an input model for one measuring mode.
 * getInputModel switches on the mode and calls the DC, PAD or IPAD factory. Each factory wraps a
 * newly built mode-parameter object in a private adapter class. The adapters read their values
 * from that object at call time rather than copying them, and they unwrap numeric wrappers with
 * getNumberValue().intValue() or doubleValue(). getSteps builds a fresh list on every call, so
 * changing a returned list never touches the underlying step parameters.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    using global::Velvivel.IC.Method.Instruments.Modules;
    using System.Collections.Generic;

    /// <summary>
    /// The statement model passed in is handed to the SingleSubDevStmtModel base and also kept
    /// locally.
    /// </summary>
    public class ELCDModeParamsStmtModel : SingleSubDevStmtModel<DBElcdModeParamStmt>, ELCDModeParamsStmtModelIF
    {
        /// <summary>
        /// Holds the same object that was passed to the base constructor.
        /// </summary>
        private DBElcdModeParamStmt mModel;

        public ELCDModeParamsStmtModel(DBElcdModeParamStmt model)
            : base(model)
        {
            this.mModel = model;
        }

        /// <summary>
        /// Any mode other than DC, PAD or IPAD yields null, not an exception.
        /// ELCDetectorModeParamsStmtCtrl.startStmt passes the result straight to the model
        /// transformer.
        /// </summary>
        public InputBaseModelIF getInputModel(AmperometricDetector methodParameters)
        {
            switch (methodParameters.Mode)
            {
                case AmperometricMeasuringMode.DC:
                    return this.getDcInputModel(methodParameters);
                case AmperometricMeasuringMode.PAD:
                    return this.getPadInputModel(methodParameters);
                case AmperometricMeasuringMode.IPAD:
                    return this.getIPadInputModel(methodParameters);
                default:
                    return null;
            }
        }

        private InputBaseModelIF getDcInputModel(AmperometricDetector methodParameters)
        {
            // A new parameter object is built from methodParameters on every call, so repeated
            // calls never share state.
            ELCDDCModeParamsIF dcModeParam = new ELCDDCModeParams(methodParameters);
            DCInputModelIF inputModel = new DCInputModel(this, dcModeParam);
            return inputModel;
        }

        private InputBaseModelIF getPadInputModel(AmperometricDetector methodParameters)
        {
            ELCDPADModeParamsIF padModeParam = new ELCDPADModeParams(methodParameters);
            PADInputModelIF inputModel = new PADInputModel(this, padModeParam);
            return inputModel;
        }

        private InputBaseModelIF getIPadInputModel(AmperometricDetector methodParameters)
        {
            ELCDIPADModeParamsIF ipadModeParam = new ELCDIPADModeParams(methodParameters);
            IPADInputModelIF inputModel = new IPADInputModel(this, ipadModeParam);
            return inputModel;
        }

        #region Anonymous Class Helpers
        /// <summary>
        /// Forwards each getter to the DC parameter object when it is called, so the values always
        /// reflect that object's current state.
        /// </summary>
        private class DCInputModel : DCInputModelIF
        {
            private readonly ELCDModeParamsStmtModel outerInstance;
            private readonly ELCDDCModeParamsIF dcModeParam;

            public DCInputModel(ELCDModeParamsStmtModel outerInstance, ELCDDCModeParamsIF dcModeParam)
            {
                this.outerInstance = outerInstance;
                this.dcModeParam = dcModeParam;
            }

            public Range getRange()
            {
                return dcModeParam.getRangeID();
            }

            public double getVoltage()
            {
                return dcModeParam.getvDcPotential();
            }

            public bool isDamping()
            {
                return dcModeParam.getvDamping();
            }
        }

        /// <summary>
        /// PAD adapter: exposes the measuring duration, the range and a list of per-step wrappers.
        /// </summary>
        private class PADInputModel : PADInputModelIF
        {
            private readonly ELCDModeParamsStmtModel outerInstance;
            private readonly ELCDPADModeParamsIF padModeParam;

            public PADInputModel(ELCDModeParamsStmtModel outerInstance, ELCDPADModeParamsIF padModeParam)
            {
                this.outerInstance = outerInstance;
                this.padModeParam = padModeParam;
            }

            public int getMeasureDuration()
            {
                // The wrapped duration value is converted to int through intValue before it is
                // returned.
                return padModeParam.getvMeasDuration().getNumberValue().intValue();
            }

            public List<PADInputStepModelIF> getSteps()
            {
                // Steps keep the order returned by getPadSteps. If there are no PAD steps, the
                // result is an empty list rather than null.
                List<PADInputStepModelIF> steps = new List<PADInputStepModelIF>();
                foreach (ELCDPADStepIF padStep in padModeParam.getPadSteps())
                {
                    PADInputStepModelIF modelStep = new PADInputStepModel(padStep);
                    steps.Add(modelStep);
                }
                return steps;
            }

            public Range getRange()
            {
                return padModeParam.getRangeID();
            }
        }

        /// <summary>
        /// Both getters are explicit interface implementations, so they can only be called through
        /// a PADInputStepModelIF reference.
        /// </summary>
        private class PADInputStepModel : PADInputStepModelIF
        {
            private readonly ELCDPADStepIF padStep;

            public PADInputStepModel(ELCDPADStepIF padStep)
            {
                this.padStep = padStep;
            }

            int PADInputStepModelIF.getStepDuration()
            {
                return padStep.getvStepDuration().getNumberValue().intValue();
            }

            double PADInputStepModelIF.getStepVoltage()
            {
                return padStep.getvPotential().getNumberValue().doubleValue();
            }
        }

        /// <summary>
        /// IPAD adapter: adds measuring start and end times and steps that carry a start and an end
        /// voltage.
        /// </summary>
        private class IPADInputModel : IPADInputModelIF
        {
            private readonly ELCDModeParamsStmtModel outerInstance;
            private readonly ELCDIPADModeParamsIF ipadModeParam;

            public IPADInputModel(ELCDModeParamsStmtModel outerInstance, ELCDIPADModeParamsIF ipadModeParam)
            {
                this.outerInstance = outerInstance;
                this.ipadModeParam = ipadModeParam;
            }

            /// <summary>
            /// Start and end times are both converted to int through intValue.
            /// </summary>
            public int getMeasureStartTime()
            {
                return ipadModeParam.getvMeasStartTime().getNumberValue().intValue();
            }

            public int getMeasureEndTime()
            {
                return ipadModeParam.getvMeasEndTime().getNumberValue().intValue();
            }

            public List<IPADInputStepModelIF> getSteps()
            {
                List<IPADInputStepModelIF> steps = new List<IPADInputStepModelIF>();
                // Builds a new list on each call, preserving the order of getIpadSteps.
                foreach (ELCDIPADStepIF ipadStep in ipadModeParam.getIpadSteps())
                {
                    IPADInputStepModelIF modelStep = new IPADInputStepModel(ipadStep);
                    steps.Add(modelStep);
                }
                return steps;
            }

            public Range getRange()
            {
                return ipadModeParam.getRangeID();
            }
        }

        /// <summary>
        /// Unlike the PAD step, these getters are public members and can be called on the class
        /// itself.
        /// </summary>
        private class IPADInputStepModel : IPADInputStepModelIF
        {
            private readonly ELCDIPADStepIF ipadStep;

            public IPADInputStepModel(ELCDIPADStepIF ipadStep)
            {
                this.ipadStep = ipadStep;
            }

            public int getStepDuration()
            {
                return ipadStep.getvStepDuration().getNumberValue().intValue();
            }

            public double getStepStartVoltage()
            {
                return ipadStep.getvStartPotential().getNumberValue().doubleValue();
            }

            public double getStepEndVoltage()
            {
                return ipadStep.getvEndPotential().getNumberValue().doubleValue();
            }
        }
        #endregion
    }
}
