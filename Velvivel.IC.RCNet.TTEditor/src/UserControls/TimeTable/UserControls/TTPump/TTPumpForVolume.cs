/*
 * Hosts the editor for one timetable entry's volume and its pump options. The constructor binds
 * the volume editor and the unit label to the entry through a binding source, then hands the same
 * entry to the nested options control. Dispose walks the control tree and drops every binding
 * before releasing components, so no child control keeps the entry reachable after disposal.
 */
using System.Windows.Forms;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls;
using static Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.Helper;
using Infragistics.Win.UltraWinEditors;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.TTPump
{
    public partial class TTPumpForVolume : FlexCubeTTBase
    {
        public TTPumpForVolume(Velvivel.IC.RCNet.TTEditor.UserControls.Method.TimeTableEntryBaseType entry, Infragistics.Win.UltraWinGrid.UltraGrid timeTableUltraGrid)
            : base(timeTableUltraGrid)
        {
            // Must run first, since the controls bound below are created here.
            this.InitializeComponent();

            BindingSource bs = this.CreateBindingSource(entry);
            // DataSourceUpdateMode.Never makes the mask and the unit label read-only views of the
            // entry; only Value writes back, on each change.
            this.ultraNumericEditorVolume.DataBindings.Add(new Binding("MaskInput", bs, "Volume_InputMask", true, DataSourceUpdateMode.Never));
            this.ultraNumericEditorVolume.DataBindings.Add(new Binding("Value", bs, "Volume", true, DataSourceUpdateMode.OnPropertyChanged));
            this.ultraLabelVolumeUnit.DataBindings.Add(new Binding("Text", bs, "Volume_Unit", true, DataSourceUpdateMode.Never));

            this.ultraLabelInfo.Text = "Checked Parameters Info";

            // The cast throws InvalidCastException if the entry does not implement ITTPumpFor.
            this.ttSelectPumpOptionsControl1.SetData((ITTPumpFor)entry);
        }

        #region dispose datbindings

        /// <summary>
        /// clear databindings
        /// </summary>
        /// <param name="control"></param>
        private static void ClearDataBindings(System.Windows.Forms.Control control)
        {
            var enu = control.Controls.GetEnumerator();
            while (enu.MoveNext())
            {
                ClearDataBindings((System.Windows.Forms.Control)enu.Current);
            }
            control.DataBindings.Clear();
        }

        /// <summary>
        /// clear databindings
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Bindings are cleared before components are disposed and before the base class
                // runs.
                ClearDataBindings(this);
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
