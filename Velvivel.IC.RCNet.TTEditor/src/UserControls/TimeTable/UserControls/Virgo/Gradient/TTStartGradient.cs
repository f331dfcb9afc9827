using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Virgo.Gradient
{
    /// <summary>
    /// A hidden user control for the 'Start Gradient' time table command, which has no parameters of its
    /// own.
    /// </summary>
    public class TTStartGradient : FlexCubeTTBase
    {
        public TTStartGradient(TimeTableEntryBaseType entry, UltraGrid timeTableUltraGrid, ConfigurationObject configurationObject)
            : base(timeTableUltraGrid)
        {
            // Shrinks the control to a single window-coloured pixel, like the other commands
            // without fields.
            Height = 1;
            Width = 1;
            BorderStyle = BorderStyle.None;
            BackColor = System.Drawing.SystemColors.Window;
        }
    }
}
