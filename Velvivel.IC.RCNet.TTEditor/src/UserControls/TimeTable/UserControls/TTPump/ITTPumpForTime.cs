/*
 * Describes a timed pump step: an integer on-time and a double flow, each paired with read-only
 * unit, format-string and input-mask text for display and entry.
 */
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Virgo.Pump;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.TTPump
{
    public interface ITTPumpForTime
    {
        int PumpOnTime { get; set; }
        string PumpOnTime_Unit { get; }
        string PumpOnTime_FormatString { get; }
        string PumpOnTime_InputMask { get; }

        double Flow { get; set; }
        string Flow_Unit { get; }
        string Flow_FormatString { get; }
        string Flow_InputMask { get; }
        bool FlowSpecified { get; set; }

        /// <summary>
        /// Each solvent channel value has its own Specified flag, the same way Flow has
        /// FlowSpecified.
        /// </summary>
        bool SolventChannelASpecified { get; set; }
        TTSolventChannelEnum SolventChannelA { get; set; }

        bool SolventChannelBSpecified { get; set; }
        TTSolventChannelEnum SolventChannelB { get; set; }
    }
}
