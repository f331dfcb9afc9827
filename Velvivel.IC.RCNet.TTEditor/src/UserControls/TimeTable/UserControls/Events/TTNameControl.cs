/*
 * Edits the Name of an event set or reset entry with one text box, laid out in a group box docked
 * to fill the 374 by 90 control. After the layout, the editor's Value is bound to the entry's Name
 * through a binding source from the base class. Dispose clears that binding before the base class
 * disposes the controls.
 */
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Events
{
    /// <summary>
    /// Editor of the 'Event Set / Event Reset' time table command: edits the Name of the entry.
    /// </summary>
    public class TTNameControl : FlexCubeTTBase
    {
        private readonly Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
        private readonly Infragistics.Win.Misc.UltraLabel ultraLabelName = new Infragistics.Win.Misc.UltraLabel();
        private readonly Infragistics.Win.UltraWinEditors.UltraTextEditor ultraEditorName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();

        public TTNameControl(TimeTableEntryBaseType entry, UltraGrid timeTableUltraGrid)
            : base(timeTableUltraGrid)
        {
            this.ultraLabelName.Text = "Name";
            this.ultraLabelName.Location = new System.Drawing.Point(31, 32);
            this.ultraLabelName.Size = new System.Drawing.Size(95, 23);
            this.ultraEditorName.Location = new System.Drawing.Point(130, 32);
            this.ultraEditorName.Size = new System.Drawing.Size(150, 21);
            // Docking the group box to Fill makes it take up the whole control, so the label and
            // editor positions count from the group box's corner.
            this.ultraGroupBox1.Dock = DockStyle.Fill;
            this.ultraGroupBox1.Controls.Add(this.ultraLabelName);
            this.ultraGroupBox1.Controls.Add(this.ultraEditorName);
            this.Controls.Add(this.ultraGroupBox1);
            this.Size = new System.Drawing.Size(374, 90);

            BindingSource bs = this.CreateBindingSource(entry);
            this.ultraEditorName.DataBindings.Add(new Binding("Value", bs, "Name", true, DataSourceUpdateMode.OnPropertyChanged));
        }

        /// <summary>
        /// Clears the bindings before the controls go.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // When disposing is false, managed objects are left alone and only the base class
            // runs.
            if (disposing)
            {
                this.ultraEditorName.DataBindings.Clear();
            }
            base.Dispose(disposing);
        }
    }
}
