/*
 * Edits a peristaltic pump step by binding the entry's Index, Rate and OnOff to a pump drop-down,
 * a rate text editor and an on/off check box through one binding source from the base class. The
 * rate editor is enabled only while the check box is ticked. This is set once after binding and
 * then by the CheckedChanged handler wired in InitializeComponent. Dispose clears the bindings
 * from every nested control before the component container is released.
 */
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using static Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.Helper;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using System.Windows.Forms;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Virgo.PeristalticMsm
{
  public class TTPeristalticMsmControl : FlexCubeTTBase
  {
    private System.ComponentModel.IContainer components;
    private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
    private Infragistics.Win.Misc.UltraLabel ultraLabel1;
    private Infragistics.Win.Misc.UltraLabel ultraLabelRate;
    private Infragistics.Win.Misc.UltraLabel ultraLabelPumpIndex;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditorRate;
    private Infragistics.Win.UltraWinEditors.UltraComboEditor ultraComboEditorIndex;
    private Infragistics.Win.UltraWinEditors.UltraCheckEditor ultraCheckEditorOnOff;

    public TTPeristalticMsmControl(TimeTableEntryBaseType entry, UltraGrid timeTableUltraGrid, ConfigurationObject configurationObject) : base(timeTableUltraGrid)
    {
      // Has to come before any binding, since the editor fields are null until InitializeComponent
      // assigns them.
      this.InitializeComponent();
      BindingSource bindingSource = this.CreateBindingSource((BusinessObject) entry);
      // The pump choices come from the configured pump count, so the list holds exactly one entry
      // per available pump.
      this.ultraComboEditorIndex.DataSource = (object) TTGeneralHelper.GetIndexList(configurationObject.PeristalticPumpsCount);
      // The drop-down shows each item's DisplayText, and the Index binding reads and writes the
      // item's Value.
      this.ultraComboEditorIndex.DisplayMember = "DisplayText";
      this.ultraComboEditorIndex.ValueMember = "Value";
      // OnPropertyChanged writes each edit into the entry at once, without waiting for the editor
      // to lose focus.
      this.ultraComboEditorIndex.DataBindings.Add(new System.Windows.Forms.Binding("Value", (object) bindingSource, "Index", true, DataSourceUpdateMode.OnPropertyChanged));
      // Rate stays bound while its editor is disabled, so switching the pump off keeps the stored
      // rate rather than clearing it.
      this.ultraTextEditorRate.DataBindings.Add(new System.Windows.Forms.Binding("Value", (object) bindingSource, "Rate", true, DataSourceUpdateMode.OnPropertyChanged));
      this.ultraCheckEditorOnOff.DataBindings.Add(new System.Windows.Forms.Binding("Checked", (object) bindingSource, "OnOff", true, DataSourceUpdateMode.OnPropertyChanged));
      // The binding above has already pushed OnOff into the check box, so the rate field starts
      // enabled only when the pump is on; the event handler keeps it in step afterwards.
      this.ultraTextEditorRate.Enabled = this.ultraCheckEditorOnOff.Checked;
    }

    /// <summary>
    /// Walks the control tree depth first, clearing children before the parent.
    /// </summary>
    private static void ClearDataBindings(System.Windows.Forms.Control control)
    {
      foreach (System.Windows.Forms.Control child in control.Controls)
        TTPeristalticMsmControl.ClearDataBindings(child);
      control.DataBindings.Clear();
    }

    /// <summary>
    /// The rate can only be edited while the pump is switched on.
    /// </summary>
    private void UltraCheckEditorOnOff_CheckedChanged(object sender, System.EventArgs e)
    {
      // Uses the box's current Checked state, not the event arguments, matching the constructor's
      // initial assignment.
      this.ultraTextEditorRate.Enabled = this.ultraCheckEditorOnOff.Checked;
    }

    protected override void Dispose(bool disposing)
    {
      // Managed cleanup runs only when disposing is true; when called from a finalizer only the
      // base class is disposed.
      if (disposing)
      {
        // Bindings are removed from every nested control before the container is disposed, so no
        // control keeps a reference to the step's data once the panel is gone.
        TTPeristalticMsmControl.ClearDataBindings((System.Windows.Forms.Control) this);
        if (this.components != null)
          this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Lays out the panel at 374 by 147 with one filling group box. The tab order runs from the
    /// check box (1) to the pump drop-down (3) to the rate editor (5), with the labels in between.
    /// </summary>
    private void InitializeComponent()
    {
      Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
      this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
      this.ultraComboEditorIndex = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
      this.ultraTextEditorRate = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
      this.ultraCheckEditorOnOff = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
      this.ultraLabelPumpIndex = new Infragistics.Win.Misc.UltraLabel();
      this.ultraLabelRate = new Infragistics.Win.Misc.UltraLabel();
      this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
      ((System.ComponentModel.ISupportInitialize) this.ultraGroupBox1).BeginInit();
      this.ultraGroupBox1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize) this.ultraComboEditorIndex).BeginInit();
      ((System.ComponentModel.ISupportInitialize) this.ultraTextEditorRate).BeginInit();
      ((System.ComponentModel.ISupportInitialize) this.ultraCheckEditorOnOff).BeginInit();
      ((System.ComponentModel.ISupportInitialize) this).BeginInit();
      this.SuspendLayout();
      this.ultraGroupBox1.AccessibleName = "ultraGroupBox1";
      this.ultraGroupBox1.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RectangularSolid;
      this.ultraGroupBox1.Controls.Add((System.Windows.Forms.Control) this.ultraComboEditorIndex);
      this.ultraGroupBox1.Controls.Add((System.Windows.Forms.Control) this.ultraTextEditorRate);
      this.ultraGroupBox1.Controls.Add((System.Windows.Forms.Control) this.ultraCheckEditorOnOff);
      this.ultraGroupBox1.Controls.Add((System.Windows.Forms.Control) this.ultraLabelPumpIndex);
      this.ultraGroupBox1.Controls.Add((System.Windows.Forms.Control) this.ultraLabelRate);
      this.ultraGroupBox1.Controls.Add((System.Windows.Forms.Control) this.ultraLabel1);
      this.ultraGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.ultraGroupBox1.Location = new System.Drawing.Point(0, 0);
      this.ultraGroupBox1.Name = "ultraGroupBox1";
      this.ultraGroupBox1.Size = new System.Drawing.Size(374, 147);
      this.ultraGroupBox1.TabIndex = 0;
      this.ultraComboEditorIndex.AccessibleName = "ultraComboEditorStartPosition";
      this.ultraComboEditorIndex.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
      this.ultraComboEditorIndex.Location = new System.Drawing.Point(141, 71);
      this.ultraComboEditorIndex.Name = "ultraComboEditorIndex";
      this.ultraComboEditorIndex.Size = new System.Drawing.Size(97, 21);
      this.ultraComboEditorIndex.TabIndex = 3;
      this.ultraComboEditorIndex.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnBaseKeyUp);
      this.ultraTextEditorRate.Location = new System.Drawing.Point(141, 98);
      this.ultraTextEditorRate.Margin = new System.Windows.Forms.Padding(2);
      this.ultraTextEditorRate.Name = "ultraTextEditorRate";
      this.ultraTextEditorRate.Size = new System.Drawing.Size(97, 21);
      this.ultraTextEditorRate.TabIndex = 5;
      this.ultraTextEditorRate.Text = "1";
      this.ultraTextEditorRate.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnBaseKeyUp);
      this.ultraCheckEditorOnOff.AccessibleName = "ultraCheckEditorOnOff";
      this.ultraCheckEditorOnOff.Location = new System.Drawing.Point(28, 34);
      this.ultraCheckEditorOnOff.Name = "ultraCheckEditorOnOff";
      this.ultraCheckEditorOnOff.Size = new System.Drawing.Size(120, 20);
      this.ultraCheckEditorOnOff.TabIndex = 1;
      this.ultraCheckEditorOnOff.Text = "Pump on";
      this.ultraCheckEditorOnOff.CheckedChanged += new System.EventHandler(this.UltraCheckEditorOnOff_CheckedChanged);
      this.ultraCheckEditorOnOff.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnBaseKeyUp);
      this.ultraLabelPumpIndex.AccessibleName = "ultraLabelIndex";
      appearance11.TextHAlignAsString = "Left";
      appearance11.TextVAlignAsString = "Middle";
      this.ultraLabelPumpIndex.Appearance = appearance11;
      this.ultraLabelPumpIndex.Location = new System.Drawing.Point(28, 69);
      this.ultraLabelPumpIndex.Name = "ultraLabelPumpIndex";
      this.ultraLabelPumpIndex.Size = new System.Drawing.Size(105, 23);
      this.ultraLabelPumpIndex.TabIndex = 2;
      this.ultraLabelPumpIndex.Text = "Pump";
      this.ultraLabelRate.AccessibleName = "ultraLabelRate";
      appearance12.TextHAlignAsString = "Left";
      appearance12.TextVAlignAsString = "Middle";
      this.ultraLabelRate.Appearance = appearance12;
      this.ultraLabelRate.Location = new System.Drawing.Point(28, 98);
      this.ultraLabelRate.Name = "ultraLabelRate";
      this.ultraLabelRate.Size = new System.Drawing.Size(105, 23);
      this.ultraLabelRate.TabIndex = 4;
      this.ultraLabelRate.Text = "Rate";
      this.ultraLabel1.AccessibleName = "ultraLabel1";
      this.ultraLabel1.AutoSize = true;
      this.ultraLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold);
      this.ultraLabel1.Location = new System.Drawing.Point(3, 3);
      this.ultraLabel1.Name = "ultraLabel1";
      this.ultraLabel1.Size = new System.Drawing.Size(170, 14);
      this.ultraLabel1.TabIndex = 0;
      this.ultraLabel1.Text = "Switch pump on for specific rate";
      this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add((System.Windows.Forms.Control) this.ultraGroupBox1);
      this.Name = "TTPeristalticMsmControl";
      this.Size = new System.Drawing.Size(374, 147);
      ((System.ComponentModel.ISupportInitialize) this.ultraGroupBox1).EndInit();
      this.ultraGroupBox1.ResumeLayout(false);
      this.ultraGroupBox1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize) this.ultraComboEditorIndex).EndInit();
      ((System.ComponentModel.ISupportInitialize) this.ultraTextEditorRate).EndInit();
      ((System.ComponentModel.ISupportInitialize) this.ultraCheckEditorOnOff).EndInit();
      ((System.ComponentModel.ISupportInitialize) this).EndInit();
      this.ResumeLayout(false);
    }
  }
}
