/*
 * Edits the WaitTime of a wait entry with a numeric editor next to a label, both inside a group
 * box that fills the control. The constructor lays out the controls, gets a binding source for the
 * entry from the base class and binds the editor's Value to WaitTime. Dispose clears the binding
 * before the base class disposes the controls.
 */
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Events
{
    /// <summary>
    /// Editor of the 'Wait' time table command: edits the WaitTime of the entry.
    /// </summary>
    public class TTWaitControl : FlexCubeTTBase
    {
        private readonly Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
        private readonly Infragistics.Win.Misc.UltraLabel ultraLabelWaitTime = new Infragistics.Win.Misc.UltraLabel();
        private readonly Infragistics.Win.UltraWinEditors.UltraNumericEditor ultraEditorWaitTime = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();

        public TTWaitControl(TimeTableEntryBaseType entry, UltraGrid timeTableUltraGrid)
            : base(timeTableUltraGrid)
        {
            this.ultraLabelWaitTime.Text = "Wait time";
            this.ultraLabelWaitTime.Location = new System.Drawing.Point(31, 32);
            this.ultraLabelWaitTime.Size = new System.Drawing.Size(95, 23);
            // Double lets the editor hold fractional wait times, not only whole numbers.
            this.ultraEditorWaitTime.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.ultraEditorWaitTime.Location = new System.Drawing.Point(130, 32);
            this.ultraEditorWaitTime.Size = new System.Drawing.Size(150, 21);
            this.ultraGroupBox1.Dock = DockStyle.Fill;
            this.ultraGroupBox1.Controls.Add(this.ultraLabelWaitTime);
            this.ultraGroupBox1.Controls.Add(this.ultraEditorWaitTime);
            this.Controls.Add(this.ultraGroupBox1);
            this.Size = new System.Drawing.Size(374, 90);

            BindingSource bs = this.CreateBindingSource(entry);
            // Formatting is enabled so the binding converts between the editor's value and
            // WaitTime, and OnPropertyChanged writes each change back at once.
            this.ultraEditorWaitTime.DataBindings.Add(new Binding("Value", bs, "WaitTime", true, DataSourceUpdateMode.OnPropertyChanged));
        }

        /// <summary>
        /// Clears the bindings before the controls go.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Clearing the binding first stops the editor from reading or writing WaitTime
                // while it is being torn down.
                this.ultraEditorWaitTime.DataBindings.Clear();
            }
            base.Dispose(disposing);
        }
    }
}
