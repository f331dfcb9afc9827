/*
 * Provides a fixed set of named action messages, each bound to a node path, and turns a measure
 * mode plus a start or stop choice into the message text for that mode's node.
 */
using Velvivel.IC.Lumen.Status;

namespace Velvivel.IC.Lumen.Functions
{
    class ActionFunctions : LumenMessage
    {
        private ActionFunctions()
        {
        }

        /// <summary>
        /// Each instance is built with ActionType.None; the start or stop action is only picked
        /// when ToString(StartStopParameter) formats it.
        /// </summary>
        private ActionFunctions(string node)
            : base(node, ActionType.None)
        {
        }

        public static readonly ActionFunctions MeasureMode4L = new ActionFunctions("&Mode.4L");
        public static readonly ActionFunctions MeasureMode100L = new ActionFunctions("&Mode.100L");
        public static readonly ActionFunctions MeasureModeDAD = new ActionFunctions("&Mode.DAD");
        public static readonly ActionFunctions MeasureModeAbs = new ActionFunctions("&Mode.Abs");
        public static readonly ActionFunctions MeasureModeZero = new ActionFunctions("&Mode.Zero");

        public static readonly ActionFunctions VisResetLife = new ActionFunctions("&Diagnosis.Vis.ResetLife");
        public static readonly ActionFunctions UvResetLife = new ActionFunctions("&Diagnosis.Uv.ResetLife");
        public static readonly ActionFunctions Diagnosis = new ActionFunctions("&Diagnosis");

        public static readonly ActionFunctions SetupSave = new ActionFunctions("&Setup.Save");

        public string ToString(StartStopParameter startStop)
        {
            // Any value other than StartStopParameter.Start yields ActionType.Stop.
            var action = startStop == StartStopParameter.Start ? ActionType.Start : ActionType.Stop;
            // A null result from the base formatter becomes an empty string, so callers never get
            // null here.
            return base.ToString(action) ?? string.Empty;
        }

        public static string GetAction(MeasureMode measurementParametersMeasureMode, StartStopParameter measurementParametersStartStopParameter)
        {
            switch (measurementParametersMeasureMode)
            {
                case MeasureMode.Mode4L:
                    return MeasureMode4L.ToString(measurementParametersStartStopParameter);
                case MeasureMode.Mode100L:
                    return MeasureMode100L.ToString(measurementParametersStartStopParameter);
                case MeasureMode.ModeDAD:
                    return MeasureModeDAD.ToString(measurementParametersStartStopParameter);
                case MeasureMode.ModeAbs:
                    return MeasureModeAbs.ToString(measurementParametersStartStopParameter);
                // Modes without a case land here and give an empty string rather than an
                // exception; MeasureModeZero and the diagnosis and setup messages cannot be
                // reached through this method.
                default:
                    return string.Empty;
            }
        }
    }
}
