/*
 * Edits a pump-for-time time-table entry through a numeric editor for the on-time, a unit label
 * and a nested pump-options control. The constructor passes the grid to the base class and, when
 * an entry is given, binds the editor's value two-way and its input mask and the unit text one-way
 * from the entry. Dispose clears every binding in the control tree before releasing components.
 */
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using System.Windows.Forms;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.TTPump
{
    public partial class TTPumpForTime : FlexCubeTTBase
    {
        #region private members
        private const string DEFAULT_HELP_PAGE = "Time_Program_GeneralDescription.htm";
        #endregion

        public TTPumpForTime(TimeTableEntryBaseType entry, Infragistics.Win.UltraWinGrid.UltraGrid imeTableUltraGrid)
            : base(imeTableUltraGrid)
        {
            InitializeComponent();

            // With a null entry nothing is bound, and the controls keep their designer state.
            if (entry != null)
            {
                BindingSource bs = CreateBindingSource(entry);
                // Mask and unit bindings use Never, so edits flow only from the entry to the
                // controls; the value binding writes back on every change.
                ultraNumericEditorDuration.DataBindings.Add(new Binding("MaskInput", bs, "PumpOnTime_InputMask", true, DataSourceUpdateMode.Never));
                ultraNumericEditorDuration.DataBindings.Add(new Binding("Value", bs, "PumpOnTime", true, DataSourceUpdateMode.OnPropertyChanged));
                ultraLabelOnTimeUnit.DataBindings.Add(new Binding("Text", bs, "PumpOnTime_Unit", true, DataSourceUpdateMode.Never));
                // The entry must also implement ITTPumpFor; otherwise this cast throws
                // InvalidCastException.
                ttSelectPumpOptionsControl1.SetData((ITTPumpFor)entry);
            }

            ultraLabelInfo.Text = "Checked Parameters Info";
        }

        private static void ClearDataBindings(Control control)
        {
            foreach (Control child in control.Controls)
            {
                ClearDataBindings(child);
            }

            control.DataBindings.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Bindings are cleared before the components are disposed.
                ClearDataBindings(this);
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
