/*
 * Starts measurements in the pH, U, Ipol, Upol, T and conductivity modes, and reads their current
 * and final values. Each Meas call checks its own parameters and then hands the shared ones to
 * Measure. Measure validates drift, stop value, times and temperature, fills the common parameter
 * slots and lets a setup lambda add the mode's own slots before Run sends one command. Reads set
 * the service ID to the device's specific service name. MeasStates has one entry per SCF2_RESULT
 * in the enum's declaration order, so the two must stay in step.
 */
using System;
using Velvivel.IC.OEMInterface.SourceFiles;

namespace Velvivel.IC.OEMInterface
{
    /// <summary>
    /// Measuring calls of a measuring input. Asking the input for a measuring function switches it
    /// to that mode; the readings come from the process of the current mode.
    /// </summary>
    public partial class CVelvivelOEMApplication
    {
        /// <summary>
        /// DeviceState of each SCF2_RESULT, laid out as the changer states: a failed read is a
        /// timeout, running in the start sequence is init, running in the main sequence is busy.
        /// </summary>
        private static readonly DeviceState[] MeasStates =
        {
            DeviceState.MeasStatTimeout,    // SCF2_RESULT_CHECK_COMMAND_STATUS_FAIL
            DeviceState.MeasStatIdle,       // SCF2_RESULT_CHECK_COMMAND_STATUS_NOT_EXECUTED
            DeviceState.MeasStatInit,       // SCF2_RESULT_CHECK_COMMAND_STATUS_RUNNING
            DeviceState.MeasStatBusy,       // SCF2_RESULT_CHECK_COMMAND_STATUS_MEAS_FINISH
            DeviceState.MeasStatHold,       // SCF2_RESULT_CHECK_COMMAND_STATUS_FINISHED
        };

        /// <summary>
        /// The temperature measurement has no manual temperature, but the common parameters write
        /// one; it gets the usual reference temperature.
        /// </summary>
        private const float MeasTTemp = 25.0f;

        public ReturnState MeasPh(int device, float drift, int minTime, int maxTime, float stopMeas, float pHas, float slope, float temp)
        {
            // pHas and slope must lie within plus or minus their limits. They go in float slots 3
            // and 4, after the three float slots that Measure fills.
            if (!In(pHas, -CVelvivelOEMInterfaceConst.MIN_MAX_PHAS, CVelvivelOEMInterfaceConst.MIN_MAX_PHAS)
                || !In(slope, -CVelvivelOEMInterfaceConst.MIN_MAX_SLOPE, CVelvivelOEMInterfaceConst.MIN_MAX_SLOPE))
                return ReturnState.ArgError;
            return Measure(device, FUNCTIONS.MEAS_PH, drift, minTime, maxTime, stopMeas, temp, c =>
            {
                c.setFloatParameter(3, pHas);
                c.setFloatParameter(4, slope);
            });
        }

        public ReturnState MeasU(int device, float drift, int minTime, int maxTime, float stopMeas, float temp)
        {
            // The U mode needs nothing beyond the common parameters, so setup is null.
            return Measure(device, FUNCTIONS.MEAS_U, drift, minTime, maxTime, stopMeas, temp, null);
        }

        public ReturnState MeasIpol(int device, float drift, int minTime, int maxTime, float stopMeas, int ipol, float temp)
        {
            // ipol goes in int slot 2, the first int slot after minTime and maxTime.
            if (!In(ipol, -CVelvivelOEMInterfaceConst.MIN_MAX_IPOL, CVelvivelOEMInterfaceConst.MIN_MAX_IPOL)) return ReturnState.ArgError;
            return Measure(device, FUNCTIONS.MEAS_IPOL, drift, minTime, maxTime, stopMeas, temp, c => c.setIntParameter(2, ipol));
        }

        public ReturnState MeasUpol(int device, float drift, int minTime, int maxTime, float stopMeas, int upol, float temp)
        {
            if (!In(upol, -CVelvivelOEMInterfaceConst.MIN_MAX_UPOL, CVelvivelOEMInterfaceConst.MIN_MAX_UPOL)) return ReturnState.ArgError;
            return Measure(device, FUNCTIONS.MEAS_UPOL, drift, minTime, maxTime, stopMeas, temp, c => c.setIntParameter(2, upol));
        }

        public ReturnState MeasT(int device, float drift, int minTime, int maxTime, float stopMeas)
        {
            // MeasTTemp still has to pass the MIN_TEMP to MAX_TEMP check in Measure.
            return Measure(device, FUNCTIONS.MEAS_T, drift, minTime, maxTime, stopMeas, MeasTTemp, null);
        }

        public ReturnState MeasCond(int device, float drift, int minTime, int maxTime, float stopMeas, float temp, float cellConst, float referenceTemp, bool useDinCoeff, float alphaTC)
        {
            // The cell constant, reference temperature and temperature coefficient each have their
            // own range. useDinCoeff becomes int 1 or 0 in slot 2.
            if (!In(cellConst, CVelvivelOEMInterfaceConst.MIN_CELLCONST, CVelvivelOEMInterfaceConst.MAX_CELLCONST)
                || !In(referenceTemp, CVelvivelOEMInterfaceConst.MIN_TEMP, CVelvivelOEMInterfaceConst.MAX_TEMP)
                || !In(alphaTC, CVelvivelOEMInterfaceConst.MIN_ALPHATC, CVelvivelOEMInterfaceConst.MAX_ALPHATC))
                return ReturnState.ArgError;
            return Measure(device, FUNCTIONS.MEAS_COND, drift, minTime, maxTime, stopMeas, temp, c =>
            {
                c.setFloatParameter(3, cellConst);
                c.setFloatParameter(4, referenceTemp);
                c.setIntParameter(2, useDinCoeff ? 1 : 0);
                c.setFloatParameter(5, alphaTC);
            });
        }

        public ReturnState GetCurMeasVal(int device, ref float time, ref float measVal, ref float temp)
        {
            // The three reads run in order and stop at the first state that is not Ok. Values read
            // before the failure are updated, and the later ones keep what was passed in.
            var state = MeasInfo(device, FUNCTIONS.GET_MEASVAL_TIME, ref time);
            if (state == ReturnState.Ok) state = MeasInfo(device, FUNCTIONS.GET_MEASVAL_MEAS, ref measVal);
            if (state == ReturnState.Ok) state = MeasInfo(device, FUNCTIONS.GET_MEASVAL_TEMP, ref temp);
            return state;
        }

        /// <summary>
        /// The device gives TempMeas as ON/OFF or as a number.
        /// </summary>
        public ReturnState GetMeasResults(int device, ref float time, ref bool tempMeasured, ref float tempInit, ref float tempFinal, ref float measInit, ref float measFinal)
        {
            var tempMeas = string.Empty;
            var state = MeasInfo(device, FUNCTIONS.GET_MEASRES_TIME, ref time);
            if (state == ReturnState.Ok)
                state = Execute(device, FUNCTIONS.GET_MEASRES_TEMPMEAS, (d, c) =>
                {
                    c.setServiceID(d.GetSpecificServiceName());
                    return d.runCommand(c, ref tempMeas);
                });
            if (state == ReturnState.Ok)
            {
                int number;
                // Examples: "on", "ON", "1" or "-3" give true; "0", "OFF" or an empty reply give
                // false.
                tempMeasured = string.Equals(tempMeas, "ON", StringComparison.OrdinalIgnoreCase) || (int.TryParse(tempMeas, out number) && number != 0);
                state = MeasInfo(device, FUNCTIONS.GET_MEASRES_TEMPINIT, ref tempInit);
            }
            if (state == ReturnState.Ok) state = MeasInfo(device, FUNCTIONS.GET_MEASRES_TEMPFINAL, ref tempFinal);
            if (state == ReturnState.Ok) state = MeasInfo(device, FUNCTIONS.GET_MEASRES_MEASINIT, ref measInit);
            if (state == ReturnState.Ok) state = MeasInfo(device, FUNCTIONS.GET_MEASRES_MEASFINAL, ref measFinal);
            return state;
        }

        /// <summary>
        /// Checks and sets the parameters all measuring modes share (drift, stopMeas and maxTime may
        /// be OFF), lets setup add the mode's own, and starts the measurement.
        /// </summary>
        private ReturnState Measure(int device, FUNCTIONS function, float drift, int minTime, int maxTime, float stopMeas, float temp, Action<CCommand> setup)
        {
            // drift and stopMeas pass either when Off accepts them or when they lie in range, and
            // maxTime may be OFF_VAL_L. minTime and temp must always lie in range. Any failure
            // returns ArgError before Run is called.
            if (!(Off(drift) || In(drift, CVelvivelOEMInterfaceConst.MIN_DRIFT, CVelvivelOEMInterfaceConst.MAX_DRIFT))
                || !(Off(stopMeas) || In(stopMeas, -CVelvivelOEMInterfaceConst.MIN_MAX_STOP_MEAS, CVelvivelOEMInterfaceConst.MIN_MAX_STOP_MEAS))
                || !In(minTime, CVelvivelOEMInterfaceConst.MIN_TIME, CVelvivelOEMInterfaceConst.MAX_TIME)
                || !(maxTime == CVelvivelOEMInterfaceConst.OFF_VAL_L || In(maxTime, CVelvivelOEMInterfaceConst.MIN_TIME, CVelvivelOEMInterfaceConst.MAX_TIME))
                || !In(temp, CVelvivelOEMInterfaceConst.MIN_TEMP, CVelvivelOEMInterfaceConst.MAX_TEMP))
                return ReturnState.ArgError;

            return Run(device, (function, c =>
            {
                // Common layout: floats 0 to 2 hold drift, stopMeas and temp, and ints 0 and 1
                // hold minTime and maxTime. Mode setups start at float 3 and int 2.
                c.setFloatParameter(0, drift);
                c.setFloatParameter(1, stopMeas);
                c.setFloatParameter(2, temp);
                c.setIntParameter(0, minTime);
                c.setIntParameter(1, maxTime);
                // The mode's own parameters are set after the common ones; a null setup adds none.
                setup?.Invoke(c);
            }));
        }

        /// <summary>
        /// Reads a value of the current measuring mode, whose process the command is pointed at.
        /// </summary>
        private ReturnState MeasInfo(int device, FUNCTIONS function, ref float value)
        {
            var result = value;
            var state = Execute(device, function, (d, c) =>
            {
                // The command is addressed to the device's specific service. The float is copied
                // through a local because a lambda cannot capture a ref parameter.
                c.setServiceID(d.GetSpecificServiceName());
                return d.runCommand(c, ref result);
            });
            value = result;
            return state;
        }

        private static FUNCTIONS MeasStatusFunction(SERVICE service)
        {
            // Each of the six measuring services maps to its own status function; any other
            // service gives FUNCTIONS.UNKOWN.
            switch (service)
            {
                case SERVICE.MEAS_PH_SERVICE: return FUNCTIONS.MEAS_PH_STATUS;
                case SERVICE.MEAS_U_SERVICE: return FUNCTIONS.MEAS_U_STATUS;
                case SERVICE.MEAS_IPOL_SERVICE: return FUNCTIONS.MEAS_IPOL_STATUS;
                case SERVICE.MEAS_UPOL_SERVICE: return FUNCTIONS.MEAS_UPOL_STATUS;
                case SERVICE.MEAS_T_SERVICE: return FUNCTIONS.MEAS_T_STATUS;
                case SERVICE.MEAS_COND_SERVICE: return FUNCTIONS.MEAS_COND_STATUS;
                default: return FUNCTIONS.UNKOWN;
            }
        }
    }
}
