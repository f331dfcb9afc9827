/*
 * Describes a volume-based pump step: double volume and flow values, each with read-only unit,
 * format-string and input-mask text, plus a FlowSpecified flag for flow.
 */
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Virgo.Pump;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.TTPump
{
    public interface ITTPumpForVolume
    {
        double Volume { get; set; }
        string Volume_Unit { get; }
        string Volume_FormatString { get; }
        string Volume_InputMask { get; }

        double Flow { get; set; }
        string Flow_Unit { get; }
        string Flow_FormatString { get; }
        string Flow_InputMask { get; }
        bool FlowSpecified { get; set; }
    }
}
