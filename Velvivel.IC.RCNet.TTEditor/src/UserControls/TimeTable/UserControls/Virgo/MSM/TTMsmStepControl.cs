/*
 * Edits one MSM step of a timetable by binding the step's Index, ExecutionCondition and
 * RegenerationTime to a module drop-down, a check box and a text editor. All three bindings share
 * one binding source, which the base class creates from the entry. The check box decides whether
 * the regeneration time can be edited. That state is set once in the constructor and then kept by
 * the CheckedChanged handler wired in InitializeComponent. Key-up events from each editor go to
 * OnBaseKeyUp. Dispose strips the bindings from the whole control tree before disposing the
 * component container.
 */
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using static Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.Helper;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using System.Windows.Forms;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Virgo.MSM
{
  public class TTMsmStepControl : FlexCubeTTBase
  {
    private System.ComponentModel.IContainer components;
    private Infragistics.Win.UltraWinEditors.UltraCheckEditor ultraCheckEditorExecutionCondition;
    private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
    private Infragistics.Win.Misc.UltraLabel ultraLabelTitle;
    private Infragistics.Win.Misc.UltraLabel ultraLabelMinimalRegenerationTimeUnit;
    private Infragistics.Win.Misc.UltraLabel ultraLabelMinimalRegenerationTime;
    private Infragistics.Win.Misc.UltraLabel ultraLabelIndex;
    private Infragistics.Win.UltraWinEditors.UltraComboEditor ultraComboEditorIndex;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditorMinimalRegenerationTime;

    public TTMsmStepControl(TimeTableEntryBaseType entry, UltraGrid timeTableUltraGrid, ConfigurationObject configurationObject) : base(timeTableUltraGrid)
    {
      // InitializeComponent has to run first, because the bindings below attach to editor fields
      // that it creates and that are null until then.
      this.InitializeComponent();
      // One shared source means all three bindings read and write the same entry object.
      BindingSource bindingSource = this.CreateBindingSource((BusinessObject) entry);
      // The module choices come from the configured MSM count, one entry per available module.
      this.ultraComboEditorIndex.DataSource = (object) TTGeneralHelper.GetIndexList(configurationObject.MSMCount);
      // Each list item supplies its text through DisplayText and its stored value through Value,
      // so the Index binding reads and writes Value, not the shown text.
      this.ultraComboEditorIndex.DisplayMember = "DisplayText";
      this.ultraComboEditorIndex.ValueMember = "Value";
      // Each binding uses OnPropertyChanged, so the step data changes as soon as the user edits a
      // field.
      this.ultraComboEditorIndex.DataBindings.Add(new System.Windows.Forms.Binding("Value", (object) bindingSource, "Index", true, DataSourceUpdateMode.OnPropertyChanged));
      this.ultraCheckEditorExecutionCondition.DataBindings.Add(new System.Windows.Forms.Binding("Checked", (object) bindingSource, "ExecutionCondition", true, DataSourceUpdateMode.OnPropertyChanged));
      // The enabled state is read after the check box binding has applied ExecutionCondition;
      // moving it above that binding would use the designer default instead of the step's value.
      this.ultraTextEditorMinimalRegenerationTime.Enabled = this.ultraCheckEditorExecutionCondition.Checked;
      // The regeneration time stays bound even while its editor is disabled, so a stored value is
      // kept rather than cleared when the condition is off.
      this.ultraTextEditorMinimalRegenerationTime.DataBindings.Add(new System.Windows.Forms.Binding("Value", (object) bindingSource, "RegenerationTime", true, DataSourceUpdateMode.OnPropertyChanged));
    }

    /// <summary>
    /// Bindings and components are released only when disposing is true; on the finalizer path only
    /// the base class runs.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // Bindings on all nested controls are cleared before disposal so none of them keeps a
        // reference to the step after the panel closes.
        TTMsmStepControl.ClearDataBindings((System.Windows.Forms.Control) this);
        if (this.components != null)
          this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Recurses through Controls before clearing the control's own DataBindings, so the editors
    /// inside the group box are cleared first, then the group box, then the panel. A control with
    /// no children only clears its own bindings.
    /// </summary>
    private static void ClearDataBindings(System.Windows.Forms.Control control)
    {
      foreach (System.Windows.Forms.Control child in control.Controls)
        TTMsmStepControl.ClearDataBindings(child);
      control.DataBindings.Clear();
    }

    /// <summary>
    /// Puts every editor and label inside one group box that fills the 374 by 144 panel. The
    /// BeginInit and SuspendLayout calls hold off initialization and layout until the matching
    /// EndInit and ResumeLayout calls at the end.
    /// </summary>
    private void InitializeComponent()
    {
      Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
      this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
      this.ultraComboEditorIndex = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
      this.ultraLabelIndex = new Infragistics.Win.Misc.UltraLabel();
      this.ultraLabelMinimalRegenerationTimeUnit = new Infragistics.Win.Misc.UltraLabel();
      this.ultraTextEditorMinimalRegenerationTime = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
      this.ultraCheckEditorExecutionCondition = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
      this.ultraLabelMinimalRegenerationTime = new Infragistics.Win.Misc.UltraLabel();
      this.ultraLabelTitle = new Infragistics.Win.Misc.UltraLabel();
      ((System.ComponentModel.ISupportInitialize) this.ultraGroupBox1).BeginInit();
      this.ultraGroupBox1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize) this.ultraComboEditorIndex).BeginInit();
      ((System.ComponentModel.ISupportInitialize) this.ultraTextEditorMinimalRegenerationTime).BeginInit();
      ((System.ComponentModel.ISupportInitialize) this.ultraCheckEditorExecutionCondition).BeginInit();
      ((System.ComponentModel.ISupportInitialize) this).BeginInit();
      this.SuspendLayout();
      this.ultraGroupBox1.AccessibleName = "ultraGroupBox1";
      this.ultraGroupBox1.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RectangularSolid;
      this.ultraGroupBox1.Controls.Add((System.Windows.Forms.Control) this.ultraComboEditorIndex);
      this.ultraGroupBox1.Controls.Add((System.Windows.Forms.Control) this.ultraLabelIndex);
      this.ultraGroupBox1.Controls.Add((System.Windows.Forms.Control) this.ultraLabelMinimalRegenerationTimeUnit);
      this.ultraGroupBox1.Controls.Add((System.Windows.Forms.Control) this.ultraTextEditorMinimalRegenerationTime);
      this.ultraGroupBox1.Controls.Add((System.Windows.Forms.Control) this.ultraCheckEditorExecutionCondition);
      this.ultraGroupBox1.Controls.Add((System.Windows.Forms.Control) this.ultraLabelMinimalRegenerationTime);
      this.ultraGroupBox1.Controls.Add((System.Windows.Forms.Control) this.ultraLabelTitle);
      this.ultraGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.ultraGroupBox1.Location = new System.Drawing.Point(0, 0);
      this.ultraGroupBox1.Name = "ultraGroupBox1";
      this.ultraGroupBox1.Size = new System.Drawing.Size(374, 144);
      this.ultraGroupBox1.TabIndex = 0;
      this.ultraComboEditorIndex.AccessibleName = "ultraComboEditorStartPosition";
      this.ultraComboEditorIndex.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
      this.ultraComboEditorIndex.Location = new System.Drawing.Point(170, 74);
      this.ultraComboEditorIndex.Name = "ultraComboEditorIndex";
      this.ultraComboEditorIndex.Size = new System.Drawing.Size(97, 21);
      this.ultraComboEditorIndex.TabIndex = 3;
      this.ultraComboEditorIndex.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnBaseKeyUp);
      this.ultraLabelIndex.AccessibleName = "ultraLabelIndex";
      appearance9.TextHAlignAsString = "Left";
      appearance9.TextVAlignAsString = "Middle";
      this.ultraLabelIndex.Appearance = appearance9;
      this.ultraLabelIndex.Location = new System.Drawing.Point(14, 72);
      this.ultraLabelIndex.Name = "ultraLabelIndex";
      this.ultraLabelIndex.Size = new System.Drawing.Size(105, 23);
      this.ultraLabelIndex.TabIndex = 2;
      this.ultraLabelIndex.Text = "MSM";
      this.ultraLabelMinimalRegenerationTimeUnit.AccessibleName = "ultraLabelMinimalRegenerationTimeUnit";
      appearance10.TextHAlignAsString = "Left";
      appearance10.TextVAlignAsString = "Middle";
      this.ultraLabelMinimalRegenerationTimeUnit.Appearance = appearance10;
      this.ultraLabelMinimalRegenerationTimeUnit.Location = new System.Drawing.Point(269, 97);
      this.ultraLabelMinimalRegenerationTimeUnit.Name = "ultraLabelMinimalRegenerationTimeUnit";
      this.ultraLabelMinimalRegenerationTimeUnit.Size = new System.Drawing.Size(27, 23);
      this.ultraLabelMinimalRegenerationTimeUnit.TabIndex = 6;
      this.ultraLabelMinimalRegenerationTimeUnit.Text = "min";
      this.ultraTextEditorMinimalRegenerationTime.Location = new System.Drawing.Point(170, 99);
      this.ultraTextEditorMinimalRegenerationTime.Margin = new System.Windows.Forms.Padding(2);
      this.ultraTextEditorMinimalRegenerationTime.Name = "ultraTextEditorMinimalRegenerationTime";
      this.ultraTextEditorMinimalRegenerationTime.Size = new System.Drawing.Size(97, 21);
      this.ultraTextEditorMinimalRegenerationTime.TabIndex = 5;
      this.ultraTextEditorMinimalRegenerationTime.Text = "0.0";
      this.ultraTextEditorMinimalRegenerationTime.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnBaseKeyUp);
      this.ultraCheckEditorExecutionCondition.AccessibleName = "ultraCheckEditorExecutionCondition";
      this.ultraCheckEditorExecutionCondition.Location = new System.Drawing.Point(14, 32);
      this.ultraCheckEditorExecutionCondition.Name = "ultraCheckEditorExecutionCondition";
      this.ultraCheckEditorExecutionCondition.Size = new System.Drawing.Size(120, 20);
      this.ultraCheckEditorExecutionCondition.TabIndex = 1;
      this.ultraCheckEditorExecutionCondition.Text = "Execution condition";
      this.ultraCheckEditorExecutionCondition.CheckedChanged += new System.EventHandler(this.UltraCheckEditorExecutionCondition_CheckedValueChanged);
      this.ultraCheckEditorExecutionCondition.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnBaseKeyUp);
      this.ultraLabelMinimalRegenerationTime.AccessibleName = "ultraLabelMinimalRegenerationTime";
      appearance13.TextHAlignAsString = "Left";
      appearance13.TextVAlignAsString = "Middle";
      this.ultraLabelMinimalRegenerationTime.Appearance = appearance13;
      this.ultraLabelMinimalRegenerationTime.Location = new System.Drawing.Point(14, 97);
      this.ultraLabelMinimalRegenerationTime.Name = "ultraLabelMinimalRegenerationTime";
      this.ultraLabelMinimalRegenerationTime.Size = new System.Drawing.Size(139, 23);
      this.ultraLabelMinimalRegenerationTime.TabIndex = 4;
      this.ultraLabelMinimalRegenerationTime.Text = "Minimal regeneration time:";
      this.ultraLabelTitle.AccessibleName = "ultraLabelTitle";
      this.ultraLabelTitle.AutoSize = true;
      this.ultraLabelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold);
      this.ultraLabelTitle.Location = new System.Drawing.Point(3, 3);
      this.ultraLabelTitle.Name = "ultraLabelTitle";
      this.ultraLabelTitle.Size = new System.Drawing.Size(57, 14);
      this.ultraLabelTitle.TabIndex = 0;
      this.ultraLabelTitle.Text = "MSM step";
      this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add((System.Windows.Forms.Control) this.ultraGroupBox1);
      this.Name = "TTMsmStepControl";
      this.Size = new System.Drawing.Size(374, 144);
      ((System.ComponentModel.ISupportInitialize) this.ultraGroupBox1).EndInit();
      this.ultraGroupBox1.ResumeLayout(false);
      this.ultraGroupBox1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize) this.ultraComboEditorIndex).EndInit();
      ((System.ComponentModel.ISupportInitialize) this.ultraTextEditorMinimalRegenerationTime).EndInit();
      ((System.ComponentModel.ISupportInitialize) this.ultraCheckEditorExecutionCondition).EndInit();
      ((System.ComponentModel.ISupportInitialize) this).EndInit();
      this.ResumeLayout(false);
    }

    /// <summary>
    /// The minimal regeneration time applies only to conditional execution, so its editor follows
    /// the check box.
    /// </summary>
    private void UltraCheckEditorExecutionCondition_CheckedValueChanged(object sender, System.EventArgs e)
    {
      // Reads Checked from the check box rather than from sender, so the result is the same
      // expression the constructor uses and always matches the box.
      this.ultraTextEditorMinimalRegenerationTime.Enabled = this.ultraCheckEditorExecutionCondition.Checked;
    }
  }
}
