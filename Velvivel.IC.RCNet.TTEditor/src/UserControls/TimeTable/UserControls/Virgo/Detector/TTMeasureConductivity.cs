/*
 * Lets the user pick which conductivity detector a measurement uses, from a drop-down list built
 * from the configuration's ConductivityDetectorsCount. The constructor places a label reading
 * Detector and a combo box in a group box that fills the control, and sets the combo's items from
 * TTGeneralHelper.GetIndexList. It then binds the combo's Value to the entry's Index through the
 * binding source the base class creates. Dispose clears that binding before the base class
 * disposes the controls.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using static Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.Helper;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Virgo.Detector
{
    /// <summary>
    /// Editor of the 'Measure Conductivity' time table command: selects the Index of the entry.
    /// </summary>
    public class TTMeasureConductivity : FlexCubeTTBase
    {
        private readonly Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
        private readonly Infragistics.Win.Misc.UltraLabel ultraLabelIndex = new Infragistics.Win.Misc.UltraLabel();
        private readonly Infragistics.Win.UltraWinEditors.UltraComboEditor ultraComboEditorIndex = new Infragistics.Win.UltraWinEditors.UltraComboEditor();

        /// <summary>
        /// configurationObject must not be null, because it tells which Index values exist.
        /// </summary>
        public TTMeasureConductivity(TimeTableEntryBaseType entry, UltraGrid timeTableUltraGrid, ConfigurationObject configurationObject)
            : base(timeTableUltraGrid)
        {
            // The label reads Detector, while the property bound below is Index.
            this.ultraLabelIndex.Text = "Detector";
            this.ultraLabelIndex.Location = new System.Drawing.Point(31, 32);
            this.ultraLabelIndex.Size = new System.Drawing.Size(95, 23);
            this.ultraComboEditorIndex.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.ultraComboEditorIndex.Location = new System.Drawing.Point(130, 32);
            this.ultraComboEditorIndex.Size = new System.Drawing.Size(97, 21);
            this.ultraGroupBox1.Dock = DockStyle.Fill;
            this.ultraGroupBox1.Controls.Add(this.ultraLabelIndex);
            this.ultraGroupBox1.Controls.Add(this.ultraComboEditorIndex);
            this.Controls.Add(this.ultraGroupBox1);
            this.Size = new System.Drawing.Size(374, 90);

            BindingSource bs = this.CreateBindingSource(entry);
            // Items show DisplayText and hand Value to the binding. The list is set before the
            // binding is added, so the Index read at that point can select an item that already
            // exists.
            this.ultraComboEditorIndex.DataSource = TTGeneralHelper.GetIndexList(configurationObject.ConductivityDetectorsCount);
            this.ultraComboEditorIndex.DisplayMember = "DisplayText";
            this.ultraComboEditorIndex.ValueMember = "Value";
            // With DropDownList and OnPropertyChanged, each pick from the list is written to Index
            // at once.
            this.ultraComboEditorIndex.DataBindings.Add(new Binding("Value", bs, "Index", true, DataSourceUpdateMode.OnPropertyChanged));
        }

        /// <summary>
        /// Clears the bindings before the controls go.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.ultraComboEditorIndex.DataBindings.Clear();
            }
            base.Dispose(disposing);
        }
    }
}
