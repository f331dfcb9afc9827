/*
 * A WinForms panel that edits one time-table entry's full-loop injection settings. The constructor
 * first builds the designer layout, then wraps the entry in a binding source from the base class
 * and binds six editors to its properties. Edits are written back on each property change. The
 * editors' key-up events go to the base OnBaseKeyUp. Dispose removes every binding before it
 * disposes the controls.
 */
using System.Windows.Forms;
using System.Drawing;

using Infragistics.Win.UltraWinGrid;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias
{
  public class TTAliasFullLoopInjectionControl : FlexCubeTTBase
  {
    #region Variables
    private System.ComponentModel.IContainer components;
    private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
    private Infragistics.Win.Misc.UltraLabel label1;
    private Infragistics.Win.Misc.UltraLabel ultraLabelNeedleHeight;
    private Infragistics.Win.Misc.UltraLabel ultraLabelRinsingVolume;
    private Infragistics.Win.Misc.UltraLabel ultraLabel1;
    private Infragistics.Win.Misc.UltraLabel ultraLabel2;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor txtBxNeedleHeight;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor txtBxRinsingVolume;
    private Infragistics.Win.Misc.UltraLabel ultraLabel5;
    private Infragistics.Win.Misc.UltraLabel ultraLabel4;
    private Infragistics.Win.Misc.UltraLabel ultraLabel3;
    private Infragistics.Win.UltraWinEditors.UltraCheckEditor chBxWashAfterInjection;
    private Infragistics.Win.UltraWinEditors.UltraCheckEditor chBxHeadspacePressure;
    private Infragistics.Win.UltraWinEditors.UltraCheckEditor chBxAirSegment;
    private Infragistics.Win.UltraWinEditors.UltraComboEditor comboBoxSyringeSpeed;
    private Infragistics.Win.Misc.UltraLabel ultraLabel8;
    #endregion Variables

    #region construction
    public TTAliasFullLoopInjectionControl(Method.TimeTableEntryBaseType entry,
            UltraGrid timeTableUltraGrid)
      : base(timeTableUltraGrid)
    {
      // This must run first: the editor fields stay null until it assigns them, so the bindings
      // below would throw.
      InitializeComponent();
      var datasource = CreateBindingSource((DriverBaseBO.BusinessObject)entry);

      // The list and its display and value members are set before the Value binding, so the list
      // is there when the bound value is first pushed.
      this.comboBoxSyringeSpeed.DataSource = Helper.TTAliasSyringeHelper.GetSyringeSpeedEnumList();
      this.comboBoxSyringeSpeed.DisplayMember = "DisplayText";
      this.comboBoxSyringeSpeed.ValueMember = "Value";
      this.comboBoxSyringeSpeed.DataBindings.Add(new Binding("Value", datasource, "SyringeSpeed", true, DataSourceUpdateMode.OnPropertyChanged));

      this.txtBxRinsingVolume.DataBindings.Add(new Binding("Value", datasource, "RinsingVolume", true, DataSourceUpdateMode.OnPropertyChanged));
      var needleBinding = new Binding("Value", datasource, "NeedleHeight", true, DataSourceUpdateMode.OnPropertyChanged);
      // "F1" shows one decimal, so 12.345 appears as "12.3"; the true argument turns formatting
      // on.
      needleBinding.FormatString = "F1";
      this.txtBxNeedleHeight.DataBindings.Add(needleBinding);
      this.chBxAirSegment.DataBindings.Add(new Binding("Checked", datasource, "AirSegment", true, DataSourceUpdateMode.OnPropertyChanged));
      this.chBxHeadspacePressure.DataBindings.Add(new Binding("Checked", datasource, "HeadSpacePressure", true, DataSourceUpdateMode.OnPropertyChanged));
      this.chBxWashAfterInjection.DataBindings.Add(new Binding("Checked", datasource, "WashAfterInjection", true, DataSourceUpdateMode.OnPropertyChanged));

    }
    #endregion construction

    #region Dispose
    /// <summary>
    /// Recurses depth-first, clearing each child's bindings before its parent's.
    /// </summary>
    private static void ClearDataBindings(Control control)
    {
      foreach (Control con in control.Controls)
      {
        ClearDataBindings(con);
      }
      control.DataBindings.Clear();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // Detaches every editor from the entry's binding source before the controls are torn down.
        ClearDataBindings(this);

        // InitializeComponent never assigns components, so the null check is needed.
        components?.Dispose();
      }
      base.Dispose(disposing);
    }
    #endregion Dispose

    #region InitializeComponent
    /// <summary>
    /// Suspend/ResumeLayout and BeginInit/EndInit bracket the property setup, so layout and
    /// initialization finish once at the end.
    /// </summary>
    private void InitializeComponent()
    {
      Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
      this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
      this.ultraLabel8 = new Infragistics.Win.Misc.UltraLabel();
      this.comboBoxSyringeSpeed = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
      this.txtBxNeedleHeight = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
      this.chBxWashAfterInjection = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
      this.chBxHeadspacePressure = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
      this.chBxAirSegment = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
      this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
      this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
      this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
      this.txtBxRinsingVolume = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
      this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
      this.label1 = new Infragistics.Win.Misc.UltraLabel();
      this.ultraLabelNeedleHeight = new Infragistics.Win.Misc.UltraLabel();
      this.ultraLabelRinsingVolume = new Infragistics.Win.Misc.UltraLabel();
      this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
      ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
      this.ultraGroupBox1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.comboBoxSyringeSpeed)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtBxNeedleHeight)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.chBxWashAfterInjection)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.chBxHeadspacePressure)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.chBxAirSegment)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtBxRinsingVolume)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      this.SuspendLayout();
      // 
      // ultraGroupBox1
      // 
      this.ultraGroupBox1.AccessibleName = "ultraGroupBox1";
      this.ultraGroupBox1.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
      this.ultraGroupBox1.Controls.Add(this.ultraLabel8);
      this.ultraGroupBox1.Controls.Add(this.comboBoxSyringeSpeed);
      this.ultraGroupBox1.Controls.Add(this.txtBxNeedleHeight);
      this.ultraGroupBox1.Controls.Add(this.chBxWashAfterInjection);
      this.ultraGroupBox1.Controls.Add(this.chBxHeadspacePressure);
      this.ultraGroupBox1.Controls.Add(this.chBxAirSegment);
      this.ultraGroupBox1.Controls.Add(this.ultraLabel5);
      this.ultraGroupBox1.Controls.Add(this.ultraLabel4);
      this.ultraGroupBox1.Controls.Add(this.ultraLabel3);
      this.ultraGroupBox1.Controls.Add(this.txtBxRinsingVolume);
      this.ultraGroupBox1.Controls.Add(this.ultraLabel2);
      this.ultraGroupBox1.Controls.Add(this.label1);
      this.ultraGroupBox1.Controls.Add(this.ultraLabelNeedleHeight);
      this.ultraGroupBox1.Controls.Add(this.ultraLabelRinsingVolume);
      this.ultraGroupBox1.Controls.Add(this.ultraLabel1);
      this.ultraGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.ultraGroupBox1.Location = new System.Drawing.Point(0, 0);
      this.ultraGroupBox1.Name = "ultraGroupBox1";
      this.ultraGroupBox1.Size = new System.Drawing.Size(382, 199);
      this.ultraGroupBox1.TabIndex = 2;
      // 
      // ultraLabel8
      // 
      this.ultraLabel8.AccessibleName = "ultraLabelDepth";
      appearance1.TextHAlignAsString = "Left";
      appearance1.TextVAlignAsString = "Middle";
      this.ultraLabel8.Appearance = appearance1;
      this.ultraLabel8.Location = new System.Drawing.Point(333, 37);
      this.ultraLabel8.Name = "ultraLabel8";
      this.ultraLabel8.Size = new System.Drawing.Size(33, 23);
      this.ultraLabel8.TabIndex = 29;
      this.ultraLabel8.Text = "µL";
      // 
      // comboBoxSyringeSpeed
      // 
      this.comboBoxSyringeSpeed.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
      this.comboBoxSyringeSpeed.Location = new System.Drawing.Point(163, 88);
      this.comboBoxSyringeSpeed.Name = "comboBoxSyringeSpeed";
      this.comboBoxSyringeSpeed.Size = new System.Drawing.Size(165, 21);
      this.comboBoxSyringeSpeed.TabIndex = 24;
      this.comboBoxSyringeSpeed.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnBaseKeyUp);
      // 
      // txtBxNeedleHeight
      // 
      this.txtBxNeedleHeight.Location = new System.Drawing.Point(163, 63);
      this.txtBxNeedleHeight.Margin = new System.Windows.Forms.Padding(2);
      this.txtBxNeedleHeight.Name = "txtBxNeedleHeight";
      this.txtBxNeedleHeight.Size = new System.Drawing.Size(165, 21);
      this.txtBxNeedleHeight.TabIndex = 15;
      this.txtBxNeedleHeight.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnBaseKeyUp);
      // 
      // chBxWashAfterInjection
      // 
      this.chBxWashAfterInjection.AutoSize = true;
      this.chBxWashAfterInjection.Location = new System.Drawing.Point(163, 169);
      this.chBxWashAfterInjection.Name = "chBxWashAfterInjection";
      this.chBxWashAfterInjection.Size = new System.Drawing.Size(14, 13);
      this.chBxWashAfterInjection.TabIndex = 23;
      this.chBxWashAfterInjection.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnBaseKeyUp);
      // 
      // chBxHeadspacePressure
      // 
      this.chBxHeadspacePressure.AutoSize = true;
      this.chBxHeadspacePressure.Location = new System.Drawing.Point(163, 145);
      this.chBxHeadspacePressure.Name = "chBxHeadspacePressure";
      this.chBxHeadspacePressure.Size = new System.Drawing.Size(14, 13);
      this.chBxHeadspacePressure.TabIndex = 22;
      this.chBxHeadspacePressure.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnBaseKeyUp);
      // 
      // chBxAirSegment
      // 
      this.chBxAirSegment.AutoSize = true;
      this.chBxAirSegment.Location = new System.Drawing.Point(163, 121);
      this.chBxAirSegment.Name = "chBxAirSegment";
      this.chBxAirSegment.Size = new System.Drawing.Size(14, 13);
      this.chBxAirSegment.TabIndex = 21;
      this.chBxAirSegment.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnBaseKeyUp);
      // 
      // ultraLabel5
      // 
      this.ultraLabel5.AccessibleName = "ultraLabelSyringeSpeed";
      appearance2.TextHAlignAsString = "Left";
      appearance2.TextVAlignAsString = "Middle";
      this.ultraLabel5.Appearance = appearance2;
      this.ultraLabel5.Location = new System.Drawing.Point(30, 162);
      this.ultraLabel5.Name = "ultraLabel5";
      this.ultraLabel5.Size = new System.Drawing.Size(115, 23);
      this.ultraLabel5.TabIndex = 20;
      this.ultraLabel5.Text = "Wash after injection";
      // 
      // ultraLabel4
      // 
      this.ultraLabel4.AccessibleName = "ultraLabelSyringeSpeed";
      appearance3.TextHAlignAsString = "Left";
      appearance3.TextVAlignAsString = "Middle";
      this.ultraLabel4.Appearance = appearance3;
      this.ultraLabel4.Location = new System.Drawing.Point(30, 137);
      this.ultraLabel4.Name = "ultraLabel4";
      this.ultraLabel4.Size = new System.Drawing.Size(137, 23);
      this.ultraLabel4.TabIndex = 19;
      this.ultraLabel4.Text = "Headspace pressure ";
      // 
      // ultraLabel3
      // 
      this.ultraLabel3.AccessibleName = "ultraLabelSyringeSpeed";
      appearance4.TextHAlignAsString = "Left";
      appearance4.TextVAlignAsString = "Middle";
      this.ultraLabel3.Appearance = appearance4;
      this.ultraLabel3.Location = new System.Drawing.Point(30, 112);
      this.ultraLabel3.Name = "ultraLabel3";
      this.ultraLabel3.Size = new System.Drawing.Size(105, 23);
      this.ultraLabel3.TabIndex = 18;
      this.ultraLabel3.Text = "Air segment";
      // 
      // txtBxRinsingVolume
      // 
      this.txtBxRinsingVolume.Location = new System.Drawing.Point(163, 38);
      this.txtBxRinsingVolume.Margin = new System.Windows.Forms.Padding(2);
      this.txtBxRinsingVolume.Name = "txtBxRinsingVolume";
      this.txtBxRinsingVolume.Size = new System.Drawing.Size(165, 21);
      this.txtBxRinsingVolume.TabIndex = 17;
      this.txtBxRinsingVolume.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnBaseKeyUp);
      // 
      // ultraLabel2
      // 
      this.ultraLabel2.AccessibleName = "ultraLabelDepth";
      appearance5.TextHAlignAsString = "Left";
      appearance5.TextVAlignAsString = "Middle";
      this.ultraLabel2.Appearance = appearance5;
      this.ultraLabel2.Location = new System.Drawing.Point(333, 61);
      this.ultraLabel2.Name = "ultraLabel2";
      this.ultraLabel2.Size = new System.Drawing.Size(33, 23);
      this.ultraLabel2.TabIndex = 16;
      this.ultraLabel2.Text = "mm";
      // 
      // label1
      // 
      this.label1.AccessibleName = "";
      appearance6.TextHAlignAsString = "Left";
      appearance6.TextVAlignAsString = "Middle";
      this.label1.Appearance = appearance6;
      this.label1.Location = new System.Drawing.Point(30, 87);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(105, 23);
      this.label1.TabIndex = 7;
      this.label1.Text = "Syringe Speed ";
      // 
      // ultraLabelNeedleHeight
      // 
      this.ultraLabelNeedleHeight.AccessibleName = "ultraLabelNeedleHeight";
      appearance7.TextHAlignAsString = "Left";
      appearance7.TextVAlignAsString = "Middle";
      this.ultraLabelNeedleHeight.Appearance = appearance7;
      this.ultraLabelNeedleHeight.Location = new System.Drawing.Point(30, 62);
      this.ultraLabelNeedleHeight.Name = "ultraLabelNeedleHeight";
      this.ultraLabelNeedleHeight.Size = new System.Drawing.Size(95, 23);
      this.ultraLabelNeedleHeight.TabIndex = 3;
      this.ultraLabelNeedleHeight.Text = "Needle height";
      // 
      // ultraLabelRinsingVolume
      // 
      this.ultraLabelRinsingVolume.AccessibleName = "ultraLabelRinsingVolume";
      appearance8.TextHAlignAsString = "Left";
      appearance8.TextVAlignAsString = "Middle";
      this.ultraLabelRinsingVolume.Appearance = appearance8;
      this.ultraLabelRinsingVolume.Location = new System.Drawing.Point(30, 37);
      this.ultraLabelRinsingVolume.Name = "ultraLabelRinsingVolume";
      this.ultraLabelRinsingVolume.Size = new System.Drawing.Size(105, 23);
      this.ultraLabelRinsingVolume.TabIndex = 1;
      this.ultraLabelRinsingVolume.Text = "Rinsing volume ";
      // 
      // ultraLabel1
      // 
      this.ultraLabel1.AccessibleName = "ultraLabel1";
      this.ultraLabel1.AutoSize = true;
      this.ultraLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
      this.ultraLabel1.Location = new System.Drawing.Point(3, 3);
      this.ultraLabel1.Name = "ultraLabel1";
      this.ultraLabel1.Size = new System.Drawing.Size(186, 14);
      this.ultraLabel1.TabIndex = 0;
      this.ultraLabel1.Text = "Enter full loop injection parameters";
      // 
      // TTAliasFullLoopInjectionControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.ultraGroupBox1);
      this.Name = "TTAliasFullLoopInjectionControl";
      this.Size = new System.Drawing.Size(382, 199);
      ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
      this.ultraGroupBox1.ResumeLayout(false);
      this.ultraGroupBox1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.comboBoxSyringeSpeed)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtBxNeedleHeight)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.chBxWashAfterInjection)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.chBxHeadspacePressure)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.chBxAirSegment)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtBxRinsingVolume)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
      this.ResumeLayout(false);
    }
    #endregion InitializeComponent

  }
}
