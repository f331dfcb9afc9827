/*
 * Parses a dot-separated response into a measure mode and UV and VIS lamp states; a response whose
 * first segment is not "$R", or that has fewer than three segments, is logged and leaves all three
 * at their enum defaults.
 */
using System.Linq;

namespace Velvivel.IC.Lumen.Status
{
    public class Status
    {
        public LampState UVLampState { get; }
        public LampState VISLampState { get; }
        public MeasureMode ModeState { get; }

        /// <summary>
        /// Leaves every property at its enum default, the same values an invalid response yields.
        /// </summary>
        internal Status()
        {

        }

        public Status(string responseString)
        {
            var strings = responseString.Split('.');

            if (strings.Length >= 3 && strings[0] == "$R")
            {
                // Every segment is tested, so a later segment overrides an earlier one, and
                // Contains tolerates trailing characters: "$R.4L.UvOn.VisOff" followed by line
                // breaks gives Mode4L, UV On and VIS Off.
                foreach (var s in strings)
                {
                    // The else-if chain stops at the first match, so a segment holding both a mode
                    // token and a lamp token sets only the mode.
                    if (s.Contains("4L"))
                    {
                        ModeState = MeasureMode.Mode4L;
                    }
                    else if (s.Contains("100L"))
                    {
                        ModeState = MeasureMode.Mode100L;
                    }
                    else if (s.Contains("DAD"))
                    {
                        ModeState = MeasureMode.ModeDAD;
                    }
                    else if (s.Contains("ABS"))
                    {
                        ModeState = MeasureMode.ModeAbs;
                    }
                    else if (s.Contains("UvOn"))
                    {
                        UVLampState = LampState.On;
                    }
                    else if (s.Contains("UvOff"))
                    {
                        UVLampState = LampState.Off;
                    }
                    else if (s.Contains("UvTurnOn"))
                    {
                        UVLampState = LampState.TurnOn;
                    }
                    else if (s.Contains("UvError"))
                    {
                        UVLampState = LampState.Error;
                    }
                    else if (s.Contains("VisOn"))
                    {
                        VISLampState = LampState.On;
                    }
                    else if (s.Contains("VisOff"))
                    {
                        VISLampState = LampState.Off;
                    }
                    else if (s.Contains("VisTurnOn"))
                    {
                        VISLampState = LampState.TurnOn;
                    }
                }
            }
            else
            {
                Utility.Debug.GetInstance().Log(Utility.Debug.LogLevel.Info, "Invalid response received: " + responseString);
            }
        }
    }
}
