/*
 * Lets the user pick the UV channel of an absorbance measurement from a drop-down list built from
 * the configuration's MaxUVChannels. The constructor lays out a label and a combo box in a group
 * box that fills the control, and fills the combo from the list that TTGeneralHelper.GetIndexList
 * returns. Only then does it bind the combo's Value to the entry's Channel through the base
 * class's binding source. Dispose clears that binding before the base class disposes the controls.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using static Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.Helper;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Lumen.Detector
{
    /// <summary>
    /// Editor of the 'Measure Absorbance' time table command: selects the Channel of the entry.
    /// </summary>
    public class TTMeasureAbsorbance : FlexCubeTTBase
    {
        private readonly Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
        private readonly Infragistics.Win.Misc.UltraLabel ultraLabelChannel = new Infragistics.Win.Misc.UltraLabel();
        private readonly Infragistics.Win.UltraWinEditors.UltraComboEditor ultraComboEditorChannel = new Infragistics.Win.UltraWinEditors.UltraComboEditor();

        /// <summary>
        /// configurationObject must not be null, because it tells which Channel values exist.
        /// </summary>
        public TTMeasureAbsorbance(TimeTableEntryBaseType entry, UltraGrid timeTableUltraGrid, ConfigurationObject configurationObject)
            : base(timeTableUltraGrid)
        {
            this.ultraLabelChannel.Text = "Channel";
            this.ultraLabelChannel.Location = new System.Drawing.Point(31, 32);
            this.ultraLabelChannel.Size = new System.Drawing.Size(95, 23);
            // DropDownList accepts no typed text, so the editor can only set Channel to a value
            // that the list offers.
            this.ultraComboEditorChannel.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.ultraComboEditorChannel.Location = new System.Drawing.Point(130, 32);
            this.ultraComboEditorChannel.Size = new System.Drawing.Size(97, 21);
            this.ultraGroupBox1.Dock = DockStyle.Fill;
            this.ultraGroupBox1.Controls.Add(this.ultraLabelChannel);
            this.ultraGroupBox1.Controls.Add(this.ultraComboEditorChannel);
            this.Controls.Add(this.ultraGroupBox1);
            this.Size = new System.Drawing.Size(374, 90);

            BindingSource bs = this.CreateBindingSource(entry);
            // The data source, DisplayMember and ValueMember are set before the Value binding is
            // added. The Channel read when the binding is made can therefore be matched against
            // items that already exist. Each item shows its DisplayText and supplies its Value.
            this.ultraComboEditorChannel.DataSource = TTGeneralHelper.GetIndexList(configurationObject.MaxUVChannels);
            this.ultraComboEditorChannel.DisplayMember = "DisplayText";
            this.ultraComboEditorChannel.ValueMember = "Value";
            this.ultraComboEditorChannel.DataBindings.Add(new Binding("Value", bs, "Channel", true, DataSourceUpdateMode.OnPropertyChanged));
        }

        /// <summary>
        /// Clears the bindings before the controls go.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.ultraComboEditorChannel.DataBindings.Clear();
            }
            base.Dispose(disposing);
        }
    }
}
