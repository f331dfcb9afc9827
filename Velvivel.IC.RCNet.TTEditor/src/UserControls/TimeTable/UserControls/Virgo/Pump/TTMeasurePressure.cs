/*
 * Edits which pump a pressure-measurement timetable entry targets. A drop-down of indices, sized
 * from the configuration's pump count, is bound two-way to the entry's Index property. Dispose
 * clears all bindings in the control tree before releasing components.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using static Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.Helper;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Virgo.Pump
{
    public partial class TTMeasurePressure : FlexCubeTTBase
    {
        public TTMeasurePressure(Velvivel.IC.RCNet.TTEditor.UserControls.Method.TimeTableEntryBaseType entry, UltraGrid timeTableUltraGrid, ConfigurationObject configurationObject)
            : base(timeTableUltraGrid)
        {
            this.InitializeComponent();

            BindingSource bs = this.CreateBindingSource(entry);


            // configurationObject must not be null, since PumpsCount is read here; the list
            // contents come from TTGeneralHelper.GetIndexList.
            this.ultraComboEditorIndex.DataSource = TTGeneralHelper.GetIndexList(configurationObject.PumpsCount);

            this.ultraComboEditorIndex.DisplayMember = "DisplayText";
            this.ultraComboEditorIndex.ValueMember = "Value";
            // Value is matched against each list item's Value field, and every change is written
            // straight to the entry's Index.
            this.ultraComboEditorIndex.DataBindings.Add(new Binding("Value", bs, "Index", true, DataSourceUpdateMode.OnPropertyChanged));
        }

        #region dispose databindings
        /// <summary>
        /// resets all databindings
        /// </summary>
        /// <param name="control">System.Windows.Forms.Control</param>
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
        /// Dispose all bindings 
        /// </summary>
        /// <param name="disposing">bool</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Runs only on explicit disposal; finalizer calls skip the managed cleanup and go
                // straight to the base.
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
