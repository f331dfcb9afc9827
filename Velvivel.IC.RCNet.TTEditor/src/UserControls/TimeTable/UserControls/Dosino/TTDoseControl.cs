/*
 * Edits one Dose timetable step in a WinForms panel of Infragistics editors, all bound to a single
 * binding source over the entry. Before binding, DosinoDataSource rewrites the entry against the
 * configured default "800" MSB devices: GetIndex fixes its Index, GetCylinderVolume supplies the
 * cylinder volume, and a negative FillingRate is replaced by the cylinder's maximum rate. Picking
 * another MSB in the index combo resets the step's parameters, runs the same normalization, then
 * clears and rebuilds every binding. The DataSource property doubles as a flag: while it is null,
 * index-combo events are ignored. Choosing a volume input mode enables or locks the volume editor.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Dosino
{
  public class TTDoseControl: FlexCubeTTBase
  {
    private IContainer components;
    private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
    private Infragistics.Win.Misc.UltraLabel ultraLabelDosinoRate;
    private Infragistics.Win.Misc.UltraLabel ultraLabel1;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditorDosinoPort;
    private Infragistics.Win.Misc.UltraLabel ultraLabelDosinoPort;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditorDosinoFillingRate;
    private Infragistics.Win.Misc.UltraLabel ultraLabelDosinoFillingRate;
    private Infragistics.Win.UltraWinEditors.UltraComboEditor ultraComboEditorDosinoVolumeInput;
    private Infragistics.Win.Misc.UltraLabel ultraLabelDosinoVolumeInput;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditorDosinoVolume;
    private Infragistics.Win.Misc.UltraLabel ultraLabelDosinoVolume;
    private Infragistics.Win.Misc.UltraLabel ultraLabelDosinoVolumeUnit;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditorDosinoRate;
    private Infragistics.Win.Misc.UltraLabel ultraLabelDosinoFillingRateUnit;
    private Infragistics.Win.Misc.UltraLabel ultraLabelDosinoRateUnit;
    private Infragistics.Win.Misc.UltraLabel ultraLabelDosinoIndex;
    private Infragistics.Win.UltraWinEditors.UltraComboEditor ultraComboEditorIndex;

    /// <summary>
    /// InitializeComponent must run first because it creates the editors that InitializeDataSource
    /// binds to.
    /// </summary>
    public TTDoseControl(TimeTableEntryBaseType entry, UltraGrid timeTableUltraGrid, ConfigurationObject configurationObject)
      : base(timeTableUltraGrid)
    {
      this.InitializeComponent();

      // The entry is normalized before binding, so the editors first show the adjusted Index and
      // FillingRate, not the stored values.
      var dataSource = this.DosinoDataSource(configurationObject, entry);
      
      this.InitializeDataSource(dataSource, configurationObject);

      // Set after binding; the handler ignores index changes raised during binding while
      // DataSource is still null.
      this.ConfigurationObject = configurationObject;
      this.DataSource = dataSource;
    }

    /// <summary>
    /// Get-only, so it can be set only in the constructor; the index handler reuses it to normalize
    /// the entry again.
    /// </summary>
    private ConfigurationObject ConfigurationObject { get; }
    /// <summary>
    /// Non-null only once bindings are in place; the index handler relies on this to tell user
    /// changes from changes raised by binding.
    /// </summary>
    private Dose DataSource { get; set; }

    /// <summary>
    /// Depth-first, so child bindings are cleared before the control's own.
    /// </summary>
    private static void ClearDataBindings(Control control)
    {
      var enumerator = control.Controls.GetEnumerator();
      while (enumerator.MoveNext())
      {
        TTDoseControl.ClearDataBindings((Control) enumerator.Current);
      }
      control.DataBindings.Clear();
    }
    
    /// <summary>
    /// Rewrites the entry in place: validates Index against configured devices, stores the cylinder
    /// volume and, when FillingRate is negative, replaces it with the cylinder's maximum rate.
    /// </summary>
    private Dose DosinoDataSource(ConfigurationObject configurationObject, TimeTableEntryBaseType entry)
    {
      // The double cast compiles whatever entry's static type is; it throws at run time unless
      // entry is a Dose.
      var dose = (Dose)(object)entry;

      // GetIndex takes the one-based Index and checks the device one below it, e.g. a stored Index
      // of 1 is kept when a default 800 device has Index "0".
      dose.Index = this.GetIndex(configurationObject, dose.Index);
      // With no default 800 device, CylinderVolume and FillingRate are left untouched.
      if (dose.Index < 0)
        return dose;

      // Index is one-based while device indices are zero-based, e.g. Index 3 reads the volume of
      // device "2".
      var cylinderVolume = this.GetCylinderVolume(configurationObject, dose.Index - 1);

      dose.CylinderVolume = cylinderVolume;

      // A zero or positive FillingRate is kept as it is; only a negative value, such as the -1 the
      // index handler writes, is recomputed.
      if (dose.FillingRate < 0)
      {
        // Both bounds go in by ref; their values after the call are not read here, only the
        // returned rate is stored.
        double minRate = 0;
        double maxRate = 0;

        dose.FillingRate = Helper.TTGeneralHelper.GetMaxRate(cylinderVolume, ref minRate, ref maxRate);
      }

      return dose;
    }

    /// <summary>
    /// Expects a zero-based index. Returns the first matching default 800 device whose Volume
    /// parses as an integer, or 0 when none does.
    /// </summary>
    private int GetCylinderVolume(ConfigurationObject configurationObject, int index)
    {
      // Index is matched as a string, so "02" would not match "2". The second filter drops
      // non-numeric volumes, so the int.Parse below cannot throw.
      foreach (var msbDevice in configurationObject.MsbDevices.Where(msbDevice => msbDevice.Type == "800" && msbDevice.ConfigurationType == InstrumentMsbDevice.MsbDeviceType.Default && msbDevice.Index == index.ToString()).Where(msbDevice => int.TryParse(msbDevice.Volume, out _)))
      {
        return int.Parse(msbDevice.Volume);
      }

      return 0;
    }

    /// <summary>
    /// Index is one-based while device indices are zero-based strings. If no default "800" device
    /// sits at msbPort - 1, the lowest one is chosen, e.g. devices "2" and "5" give index 3.
    /// </summary>
    private int GetIndex(ConfigurationObject configurationObject, int msbPort)
    {
      var msbIndex = msbPort - 1;
      int index;

      // The stored port wins when a default 800 device sits at msbPort - 1, e.g. msbPort 2 is kept
      // if device "1" exists.
      if (configurationObject.MsbDevices.Exists(dev => dev.Type == "800" && dev.Index == msbIndex.ToString() && dev.ConfigurationType == InstrumentMsbDevice.MsbDeviceType.Default))
      {
        index = msbPort;
      }
      else
      {
        // find the lowest index
        var msbDevices = configurationObject.MsbDevices.FindAll(dev => dev.Type == "800" && dev.ConfigurationType == InstrumentMsbDevice.MsbDeviceType.Default);

        // Ordinal string order, so "10" sorts before "9".
        msbDevices.Sort((x, y) => string.Compare(x.Index, y.Index, StringComparison.Ordinal));

        // -1 when no default "800" device exists, since the list is then empty.
        index = msbDevices.Count > 0 ? int.Parse(msbDevices[0].Index) + 1 : -1;
      }

      return index;
    }

    /// <summary>
    /// The constructor and the index handler both pass a Dose, which is cast to BusinessObject. All
    /// six bindings share the one binding source created from it.
    /// </summary>
    private void InitializeDataSource(TimeTableEntryBaseType entry, ConfigurationObject configurationObject)
    {
      
      var bs = this.CreateBindingSource((BusinessObject)entry);

      // The bound Index is matched against each item's Value, while the index handler reads the
      // combo's Text, which shows DisplayText.
      this.ultraComboEditorIndex.DataSource = configurationObject.DosinoMsbPortList;
      this.ultraComboEditorIndex.DisplayMember = "DisplayText";
      this.ultraComboEditorIndex.ValueMember = "Value";
      // Formatting on and OnPropertyChanged write each edit into the entry at once rather than
      // when the editor loses focus.
      this.ultraComboEditorIndex.DataBindings.Add("Value", bs, "Index", true, DataSourceUpdateMode.OnPropertyChanged);

      this.ultraComboEditorDosinoVolumeInput.DataSource = Helper.TTDosinoHelper.GetVolumeInputList();
      this.ultraComboEditorDosinoVolumeInput.DisplayMember = "DisplayText";
      this.ultraComboEditorDosinoVolumeInput.ValueMember = "Value";
      this.ultraComboEditorDosinoVolumeInput.DataBindings.Add("Value", bs, "VolumeInput", true, DataSourceUpdateMode.OnPropertyChanged);
    

      this.ultraTextEditorDosinoPort.DataBindings.Add("Value", bs, "Port", true, DataSourceUpdateMode.OnPropertyChanged);
      this.ultraTextEditorDosinoFillingRate.DataBindings.Add("Value", bs, "FillingRate", true, DataSourceUpdateMode.OnPropertyChanged);
      this.ultraTextEditorDosinoRate.DataBindings.Add("Value", bs, "Rate", true, DataSourceUpdateMode.OnPropertyChanged);
      this.ultraTextEditorDosinoVolume.DataBindings.Add("Value", bs, "Volume", true, DataSourceUpdateMode.OnPropertyChanged);
    }

    private void UltraComboEditorIndex_ValueChanged(object sender, EventArgs e)
    {
      if (this.DataSource == null)
        return;

      // Text is parsed rather than Value, so an item whose display text is not an integer leaves
      // the step unchanged.
      if (!int.TryParse(this.ultraComboEditorIndex.Text, out var index))
        return;

      // Rebinding below sets Value again and re-raises this event; this guard stops that second
      // call from resetting the step a second time.
      if (this.DataSource.Index == index)
        return;

      // Switching unit resets every parameter; FillingRate -1 makes DosinoDataSource refill it
      // with the new cylinder's maximum rate.
      this.DataSource.Index = index;
      this.DataSource.Port = 1;
      this.DataSource.Rate = 1;
      this.DataSource.FillingRate = -1;
      this.DataSource.VolumeInput = (int)TTDosinoVolumeInput.FromMethod;
      this.DataSource.Volume = 1;
      // DosinoDataSource changes and returns the same Dose object, so dataSource and
      // this.DataSource are one instance; a port that is in the list keeps its Index.
      var dataSource = this.DosinoDataSource(this.ConfigurationObject, this.DataSource);

      // Bindings still point at the old binding source, so they must be cleared before
      // InitializeDataSource adds new ones, or Add fails on duplicate properties. DataSource is
      // null while rebinding, so the combo events the rebinding raises are ignored.
      this.DataSource = null;
      TTDoseControl.ClearDataBindings(this);
      this.InitializeDataSource(dataSource, this.ConfigurationObject);
      this.DataSource = dataSource;
    }

    private void UltraComboEditorVolumeInputType_ValueChanged(object sender, EventArgs e)
    {
      // Maps by list position, so the order of GetVolumeInputList must match the
      // TTDosinoVolumeInput values.
      var volumeInput = (TTDosinoVolumeInput) this.ultraComboEditorDosinoVolumeInput.SelectedIndex;

      // Values with no case here, such as FromMethod, leave the volume editor's Enabled state
      // unchanged from the last mode.
      switch (volumeInput)
      {
        case TTDosinoVolumeInput.Volume:
          this.ultraTextEditorDosinoVolume.Enabled = true;
          break;
        // Both stop modes fix the volume by the run itself, so the field is locked.
        case TTDosinoVolumeInput.FillingStop:
        case TTDosinoVolumeInput.DosingStop:
          this.ultraTextEditorDosinoVolume.Enabled = false;
          break;
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // Bindings are cleared before components are disposed so no binding writes into a disposed
        // source.
        ClearDataBindings(this);
        this.components?.Dispose();
      }

      base.Dispose(disposing);
    }

    /// <summary>
    /// Lays out a docked group box of label and editor pairs. Every editor sends KeyUp to
    /// OnBaseKeyUp, and only the two combos have ValueChanged handlers. The default texts "1" and
    /// "0" are replaced once InitializeDataSource binds the entry.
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
      Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
      this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
      this.ultraComboEditorIndex = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
      this.ultraLabelDosinoIndex = new Infragistics.Win.Misc.UltraLabel();
      this.ultraLabelDosinoFillingRateUnit = new Infragistics.Win.Misc.UltraLabel();
      this.ultraLabelDosinoRateUnit = new Infragistics.Win.Misc.UltraLabel();
      this.ultraTextEditorDosinoRate = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
      this.ultraLabelDosinoVolumeUnit = new Infragistics.Win.Misc.UltraLabel();
      this.ultraTextEditorDosinoVolume = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
      this.ultraLabelDosinoVolume = new Infragistics.Win.Misc.UltraLabel();
      this.ultraComboEditorDosinoVolumeInput = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
      this.ultraLabelDosinoVolumeInput = new Infragistics.Win.Misc.UltraLabel();
      this.ultraTextEditorDosinoFillingRate = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
      this.ultraLabelDosinoFillingRate = new Infragistics.Win.Misc.UltraLabel();
      this.ultraTextEditorDosinoPort = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
      this.ultraLabelDosinoPort = new Infragistics.Win.Misc.UltraLabel();
      this.ultraLabelDosinoRate = new Infragistics.Win.Misc.UltraLabel();
      this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
      ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
      this.ultraGroupBox1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.ultraComboEditorIndex)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditorDosinoRate)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditorDosinoVolume)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ultraComboEditorDosinoVolumeInput)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditorDosinoFillingRate)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditorDosinoPort)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      this.SuspendLayout();
      // 
      // ultraGroupBox1
      // 
      this.ultraGroupBox1.AccessibleName = "ultraGroupBox1";
      this.ultraGroupBox1.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangle;
      this.ultraGroupBox1.Controls.Add(this.ultraComboEditorIndex);
      this.ultraGroupBox1.Controls.Add(this.ultraLabelDosinoIndex);
      this.ultraGroupBox1.Controls.Add(this.ultraLabelDosinoFillingRateUnit);
      this.ultraGroupBox1.Controls.Add(this.ultraLabelDosinoRateUnit);
      this.ultraGroupBox1.Controls.Add(this.ultraTextEditorDosinoRate);
      this.ultraGroupBox1.Controls.Add(this.ultraLabelDosinoVolumeUnit);
      this.ultraGroupBox1.Controls.Add(this.ultraTextEditorDosinoVolume);
      this.ultraGroupBox1.Controls.Add(this.ultraLabelDosinoVolume);
      this.ultraGroupBox1.Controls.Add(this.ultraComboEditorDosinoVolumeInput);
      this.ultraGroupBox1.Controls.Add(this.ultraLabelDosinoVolumeInput);
      this.ultraGroupBox1.Controls.Add(this.ultraTextEditorDosinoFillingRate);
      this.ultraGroupBox1.Controls.Add(this.ultraLabelDosinoFillingRate);
      this.ultraGroupBox1.Controls.Add(this.ultraTextEditorDosinoPort);
      this.ultraGroupBox1.Controls.Add(this.ultraLabelDosinoPort);
      this.ultraGroupBox1.Controls.Add(this.ultraLabelDosinoRate);
      this.ultraGroupBox1.Controls.Add(this.ultraLabel1);
      this.ultraGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.ultraGroupBox1.Location = new System.Drawing.Point(0, 0);
      this.ultraGroupBox1.Name = "ultraGroupBox1";
      this.ultraGroupBox1.Size = new System.Drawing.Size(401, 219);
      this.ultraGroupBox1.TabIndex = 0;
      // 
      // ultraComboEditorIndex
      // 
      this.ultraComboEditorIndex.AccessibleName = "ultraComboEditorStartPosition";
      this.ultraComboEditorIndex.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
      this.ultraComboEditorIndex.Location = new System.Drawing.Point(162, 35);
      this.ultraComboEditorIndex.Name = "ultraComboEditorIndex";
      this.ultraComboEditorIndex.Size = new System.Drawing.Size(165, 21);
      this.ultraComboEditorIndex.TabIndex = 2;
      this.ultraComboEditorIndex.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnBaseKeyUp);
      this.ultraComboEditorIndex.ValueChanged += new System.EventHandler(this.UltraComboEditorIndex_ValueChanged);
      // 
      // ultraLabelDosinoIndex
      // 
      this.ultraLabelDosinoIndex.AccessibleName = "ultraLabelDosinoIndex";
      appearance1.TextHAlignAsString = "Left";
      appearance1.TextVAlignAsString = "Middle";
      this.ultraLabelDosinoIndex.Appearance = appearance1;
      this.ultraLabelDosinoIndex.Location = new System.Drawing.Point(30, 33);
      this.ultraLabelDosinoIndex.Name = "ultraLabelDosinoIndex";
      this.ultraLabelDosinoIndex.Size = new System.Drawing.Size(95, 23);
      this.ultraLabelDosinoIndex.TabIndex = 1;
      this.ultraLabelDosinoIndex.Text = "MSB";
      // 
      // ultraLabelDosinoFillingRateUnit
      // 
      this.ultraLabelDosinoFillingRateUnit.AccessibleName = "ultraLabelDepth";
      appearance2.TextHAlignAsString = "Left";
      appearance2.TextVAlignAsString = "Middle";
      this.ultraLabelDosinoFillingRateUnit.Appearance = appearance2;
      this.ultraLabelDosinoFillingRateUnit.Location = new System.Drawing.Point(332, 112);
      this.ultraLabelDosinoFillingRateUnit.Name = "ultraLabelDosinoFillingRateUnit";
      this.ultraLabelDosinoFillingRateUnit.Size = new System.Drawing.Size(40, 23);
      this.ultraLabelDosinoFillingRateUnit.TabIndex = 10;
      this.ultraLabelDosinoFillingRateUnit.Text = "ml/min";
      // 
      // ultraLabelDosinoRateUnit
      // 
      this.ultraLabelDosinoRateUnit.AccessibleName = "ultraLabelDepth";
      appearance3.TextHAlignAsString = "Left";
      appearance3.TextVAlignAsString = "Middle";
      this.ultraLabelDosinoRateUnit.Appearance = appearance3;
      this.ultraLabelDosinoRateUnit.Location = new System.Drawing.Point(332, 87);
      this.ultraLabelDosinoRateUnit.Name = "ultraLabelDosinoRateUnit";
      this.ultraLabelDosinoRateUnit.Size = new System.Drawing.Size(40, 23);
      this.ultraLabelDosinoRateUnit.TabIndex = 7;
      this.ultraLabelDosinoRateUnit.Text = "ml/min";
      // 
      // ultraTextEditorDosinoRate
      // 
      this.ultraTextEditorDosinoRate.Location = new System.Drawing.Point(163, 87);
      this.ultraTextEditorDosinoRate.Margin = new System.Windows.Forms.Padding(2);
      this.ultraTextEditorDosinoRate.Name = "ultraTextEditorDosinoRate";
      this.ultraTextEditorDosinoRate.Size = new System.Drawing.Size(165, 21);
      this.ultraTextEditorDosinoRate.TabIndex = 6;
      this.ultraTextEditorDosinoRate.Text = "1";
      this.ultraTextEditorDosinoRate.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnBaseKeyUp);
      // 
      // ultraLabelDosinoVolumeUnit
      // 
      this.ultraLabelDosinoVolumeUnit.AccessibleName = "ultraLabelDosinoVolumeUnit";
      appearance4.TextHAlignAsString = "Left";
      appearance4.TextVAlignAsString = "Middle";
      this.ultraLabelDosinoVolumeUnit.Appearance = appearance4;
      this.ultraLabelDosinoVolumeUnit.Location = new System.Drawing.Point(332, 164);
      this.ultraLabelDosinoVolumeUnit.Name = "ultraLabelDosinoVolumeUnit";
      this.ultraLabelDosinoVolumeUnit.Size = new System.Drawing.Size(33, 23);
      this.ultraLabelDosinoVolumeUnit.TabIndex = 15;
      this.ultraLabelDosinoVolumeUnit.Text = "ml";
      // 
      // ultraTextEditorDosinoVolume
      // 
      this.ultraTextEditorDosinoVolume.Location = new System.Drawing.Point(162, 164);
      this.ultraTextEditorDosinoVolume.Margin = new System.Windows.Forms.Padding(2);
      this.ultraTextEditorDosinoVolume.Name = "ultraTextEditorDosinoVolume";
      this.ultraTextEditorDosinoVolume.Size = new System.Drawing.Size(165, 21);
      this.ultraTextEditorDosinoVolume.TabIndex = 14;
      this.ultraTextEditorDosinoVolume.Text = "0";
      this.ultraTextEditorDosinoVolume.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnBaseKeyUp);
      // 
      // ultraLabelDosinoVolume
      // 
      this.ultraLabelDosinoVolume.AccessibleName = "ultraLabelDosinoVolume";
      appearance5.TextHAlignAsString = "Left";
      appearance5.TextVAlignAsString = "Middle";
      this.ultraLabelDosinoVolume.Appearance = appearance5;
      this.ultraLabelDosinoVolume.Location = new System.Drawing.Point(30, 164);
      this.ultraLabelDosinoVolume.Name = "ultraLabelDosinoVolume";
      this.ultraLabelDosinoVolume.Size = new System.Drawing.Size(95, 23);
      this.ultraLabelDosinoVolume.TabIndex = 13;
      this.ultraLabelDosinoVolume.Text = "Volume";
      // 
      // ultraComboEditorDosinoVolumeInput
      // 
      this.ultraComboEditorDosinoVolumeInput.AccessibleName = "ultraComboEditorDosinoVolumeInput";
      this.ultraComboEditorDosinoVolumeInput.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
      this.ultraComboEditorDosinoVolumeInput.Location = new System.Drawing.Point(162, 138);
      this.ultraComboEditorDosinoVolumeInput.Name = "ultraComboEditorDosinoVolumeInput";
      this.ultraComboEditorDosinoVolumeInput.Size = new System.Drawing.Size(165, 21);
      this.ultraComboEditorDosinoVolumeInput.TabIndex = 12;
      this.ultraComboEditorDosinoVolumeInput.ValueChanged += new System.EventHandler(this.UltraComboEditorVolumeInputType_ValueChanged);
      this.ultraComboEditorDosinoVolumeInput.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnBaseKeyUp);
      // 
      // ultraLabelDosinoVolumeInput
      // 
      this.ultraLabelDosinoVolumeInput.AccessibleName = "ultraLabelDosinoVolumeInput";
      appearance6.TextHAlignAsString = "Left";
      appearance6.TextVAlignAsString = "Middle";
      this.ultraLabelDosinoVolumeInput.Appearance = appearance6;
      this.ultraLabelDosinoVolumeInput.Location = new System.Drawing.Point(30, 138);
      this.ultraLabelDosinoVolumeInput.Name = "ultraLabelDosinoVolumeInput";
      this.ultraLabelDosinoVolumeInput.Size = new System.Drawing.Size(105, 23);
      this.ultraLabelDosinoVolumeInput.TabIndex = 11;
      this.ultraLabelDosinoVolumeInput.Text = "Volume Input";
      // 
      // ultraTextEditorDosinoFillingRate
      // 
      this.ultraTextEditorDosinoFillingRate.Location = new System.Drawing.Point(163, 112);
      this.ultraTextEditorDosinoFillingRate.Margin = new System.Windows.Forms.Padding(2);
      this.ultraTextEditorDosinoFillingRate.Name = "ultraTextEditorDosinoFillingRate";
      this.ultraTextEditorDosinoFillingRate.Size = new System.Drawing.Size(165, 21);
      this.ultraTextEditorDosinoFillingRate.TabIndex = 9;
      this.ultraTextEditorDosinoFillingRate.Text = "1";
      this.ultraTextEditorDosinoFillingRate.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnBaseKeyUp);
      // 
      // ultraLabelDosinoFillingRate
      // 
      this.ultraLabelDosinoFillingRate.AccessibleName = "ultraLabelDosinoFillingrRate";
      appearance7.TextHAlignAsString = "Left";
      appearance7.TextVAlignAsString = "Middle";
      this.ultraLabelDosinoFillingRate.Appearance = appearance7;
      this.ultraLabelDosinoFillingRate.Location = new System.Drawing.Point(30, 113);
      this.ultraLabelDosinoFillingRate.Name = "ultraLabelDosinoFillingRate";
      this.ultraLabelDosinoFillingRate.Size = new System.Drawing.Size(95, 23);
      this.ultraLabelDosinoFillingRate.TabIndex = 8;
      this.ultraLabelDosinoFillingRate.Text = "Filling rate";
      // 
      // ultraTextEditorDosinoPort
      // 
      this.ultraTextEditorDosinoPort.Location = new System.Drawing.Point(163, 60);
      this.ultraTextEditorDosinoPort.Margin = new System.Windows.Forms.Padding(2);
      this.ultraTextEditorDosinoPort.Name = "ultraTextEditorDosinoPort";
      this.ultraTextEditorDosinoPort.Size = new System.Drawing.Size(165, 21);
      this.ultraTextEditorDosinoPort.TabIndex = 4;
      this.ultraTextEditorDosinoPort.Text = "1";
      this.ultraTextEditorDosinoPort.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnBaseKeyUp);
      // 
      // ultraLabelDosinoPort
      // 
      this.ultraLabelDosinoPort.AccessibleName = "ultraLabelDosinoPort";
      appearance8.TextHAlignAsString = "Left";
      appearance8.TextVAlignAsString = "Middle";
      this.ultraLabelDosinoPort.Appearance = appearance8;
      this.ultraLabelDosinoPort.Location = new System.Drawing.Point(30, 58);
      this.ultraLabelDosinoPort.Name = "ultraLabelDosinoPort";
      this.ultraLabelDosinoPort.Size = new System.Drawing.Size(95, 23);
      this.ultraLabelDosinoPort.TabIndex = 3;
      this.ultraLabelDosinoPort.Text = "Port";
      // 
      // ultraLabelDosinoRate
      // 
      this.ultraLabelDosinoRate.AccessibleName = "ultraLabelDosinoRate";
      appearance9.TextHAlignAsString = "Left";
      appearance9.TextVAlignAsString = "Middle";
      this.ultraLabelDosinoRate.Appearance = appearance9;
      this.ultraLabelDosinoRate.Location = new System.Drawing.Point(30, 84);
      this.ultraLabelDosinoRate.Name = "ultraLabelDosinoRate";
      this.ultraLabelDosinoRate.Size = new System.Drawing.Size(105, 23);
      this.ultraLabelDosinoRate.TabIndex = 5;
      this.ultraLabelDosinoRate.Text = "Rate";
      // 
      // ultraLabel1
      // 
      this.ultraLabel1.AccessibleName = "ultraLabel1";
      this.ultraLabel1.AutoSize = true;
      this.ultraLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
      this.ultraLabel1.Location = new System.Drawing.Point(3, 3);
      this.ultraLabel1.Name = "ultraLabel1";
      this.ultraLabel1.Size = new System.Drawing.Size(125, 14);
      this.ultraLabel1.TabIndex = 0;
      this.ultraLabel1.Text = "Enter Dose parameters";
      // 
      // TTDoseControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.ultraGroupBox1);
      this.Margin = new System.Windows.Forms.Padding(2);
      this.Name = "TTDoseControl";
      this.Size = new System.Drawing.Size(401, 219);
      ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
      this.ultraGroupBox1.ResumeLayout(false);
      this.ultraGroupBox1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.ultraComboEditorIndex)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditorDosinoRate)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditorDosinoVolume)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ultraComboEditorDosinoVolumeInput)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditorDosinoFillingRate)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditorDosinoPort)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
      this.ResumeLayout(false);

    }
  }
}
