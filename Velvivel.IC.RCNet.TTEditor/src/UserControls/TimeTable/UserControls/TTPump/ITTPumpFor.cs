/*
 * Pump settings: a flow with read-only unit, format and mask text, and two solvent channels. The
 * flow and each channel have their own settable Specified flag.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.TTPump
{
    public interface ITTPumpFor
    {
        double Flow { get; set; }

        string Flow_Unit { get; }

        string Flow_FormatString { get; }

        string Flow_InputMask { get; }

        bool FlowSpecified { get; set; }

        bool SolventChannelASpecified { get; set; }

        TTSolventChannelEnum SolventChannelA { get; set; }

        bool SolventChannelBSpecified { get; set; }

        TTSolventChannelEnum SolventChannelB { get; set; }
    }
}
