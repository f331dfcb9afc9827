/*
 * Builds the editor for one time table entry's StartPosition: a label and a drop-down list inside
 * a group box that fills the control. The list comes from TTInjectorHelper.GetStartPositionList,
 * and the selection is bound to the entry through the BindingSource made from it. The constructor
 * lays out the controls first, then fills and binds the combo box; Dispose removes that binding
 * before the base class disposes the controls.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using static Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.Helper;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Virgo.Injector
{
    /// <summary>
    /// Editor of the 'Injector' time table command: selects the StartPosition of the entry.
    /// </summary>
    public class TTSelectStartPositionControl : FlexCubeTTBase
    {
        private readonly Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
        private readonly Infragistics.Win.Misc.UltraLabel ultraLabelStartPosition = new Infragistics.Win.Misc.UltraLabel();
        private readonly Infragistics.Win.UltraWinEditors.UltraComboEditor ultraComboEditorStartPosition = new Infragistics.Win.UltraWinEditors.UltraComboEditor();

        /// <summary>
        /// configurationObject must not be null, because it tells which StartPosition values exist.
        /// </summary>
        public TTSelectStartPositionControl(TimeTableEntryBaseType entry, UltraGrid timeTableUltraGrid, ConfigurationObject configurationObject)
            : base(timeTableUltraGrid)
        {
            this.ultraLabelStartPosition.Text = "Position";
            // The label spans x 31 to 126 (31 + 95), leaving a 4 pixel gap before the combo box at
            // x 130 on the same row.
            this.ultraLabelStartPosition.Location = new System.Drawing.Point(31, 32);
            this.ultraLabelStartPosition.Size = new System.Drawing.Size(95, 23);
            // DropDownList allows no typed text, so StartPosition can only take a Value from the
            // list.
            this.ultraComboEditorStartPosition.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.ultraComboEditorStartPosition.Location = new System.Drawing.Point(130, 32);
            this.ultraComboEditorStartPosition.Size = new System.Drawing.Size(97, 21);
            this.ultraGroupBox1.Dock = DockStyle.Fill;
            this.ultraGroupBox1.Controls.Add(this.ultraLabelStartPosition);
            this.ultraGroupBox1.Controls.Add(this.ultraComboEditorStartPosition);
            this.Controls.Add(this.ultraGroupBox1);
            this.Size = new System.Drawing.Size(374, 90);

            BindingSource bs = this.CreateBindingSource(entry);
            // The data source and its members are set before the binding is added, so the binding
            // has items to match the entry's value against.
            this.ultraComboEditorStartPosition.DataSource = TTInjectorHelper.GetStartPositionList();
            this.ultraComboEditorStartPosition.DisplayMember = "DisplayText";
            this.ultraComboEditorStartPosition.ValueMember = "Value";
            // OnPropertyChanged writes each new selection to the entry's StartPosition at once,
            // not only when the combo box is validated.
            this.ultraComboEditorStartPosition.DataBindings.Add(new Binding("Value", bs, "StartPosition", true, DataSourceUpdateMode.OnPropertyChanged));
        }

        /// <summary>
        /// Clears the bindings before the controls go.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // This runs only on an explicit Dispose, because a finalizer call must not touch other
            // managed objects.
            if (disposing)
            {
                this.ultraComboEditorStartPosition.DataBindings.Clear();
            }
            base.Dispose(disposing);
        }
    }
}
