/*
 * Edits one Aspirate time-table entry through Infragistics editors. Construction first normalises
 * the entry with DosinoDataSource: it picks a default "800" MSB device, takes that device's
 * cylinder volume and fills in a default rate. InitializeDataSource then binds the index,
 * volume-input, port, rate and volume editors to the entry. Picking another MSB in the combo
 * resets the entry, normalises it again and rebuilds every binding. DataSource is shared state
 * with two roles: it holds the edited entry, and it is null while bindings are being built, which
 * tells the index handler to ignore the events that binding raises.
 */
using System;
using System.Windows.Forms;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Dosino
{
    /// <summary>
    /// Editor panel for an aspirate step; keys released in any editor are passed to the base class
    /// through OnBaseKeyUp.
    /// </summary>
    public class TTAspirateControl : FlexCubeTTBase
    {
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.Misc.UltraLabel ultraLabelDosinoRate;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditorDosinoPort;
        private Infragistics.Win.Misc.UltraLabel ultraLabelDosinoPort;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor ultraComboEditorDosinoVolumeInput;
        private Infragistics.Win.Misc.UltraLabel ultraLabelDosinoVolumeInput;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditorDosinoVolume;
        private Infragistics.Win.Misc.UltraLabel ultraLabelDosinoVolume;
        private Infragistics.Win.Misc.UltraLabel ultraLabelDosinoVolumeUnit;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditorDosinoRate;
        private Infragistics.Win.Misc.UltraLabel ultraLabelDosinoRateUnit;
        private Infragistics.Win.Misc.UltraLabel ultraLabelDosinoIndex;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor ultraComboEditorIndex;

        /// <summary>
        /// Kept so the index handler can recompute device-dependent defaults and rebuild the combo
        /// lists after construction.
        /// </summary>
        private ConfigurationObject ConfigurationObject { get; }
        public TTAspirateControl(TimeTableEntryBaseType entry, Infragistics.Win.UltraWinGrid.UltraGrid timeTableUltraGrid, ConfigurationObject configurationObject)
            : base(timeTableUltraGrid)
        {
            InitializeComponent();

            // DataSource must be set only after InitializeDataSource, because binding raises
            // ValueChanged and the handler ignores events only while DataSource is null.
            var dataSource = DosinoDataSource(configurationObject, entry);
            InitializeDataSource(dataSource, configurationObject);
            ConfigurationObject = configurationObject;
            DataSource = dataSource;
        }

        /// <summary>
        /// The entry the bindings write into; null doubles as the "rebinding in progress" flag read
        /// by UltraComboEditorIndex_ValueChanged.
        /// </summary>
        private Aspirate DataSource { get; set; }


        /// <summary>
        /// Walks the whole control tree depth-first, clearing children before their parent, so no
        /// editor inside the group box keeps a binding to the old entry.
        /// </summary>
        private static void ClearDataBindings(Control control)
        {
            foreach (Control subControl in control.Controls)
            {
                ClearDataBindings(subControl);
            }

            control.DataBindings.Clear();
        }
        /// <summary>
        /// Mutates and returns the same entry object rather than a copy, so the caller's entry sees
        /// the new index, volume and rate.
        /// </summary>
        private Aspirate DosinoDataSource(ConfigurationObject configurationObject, Method.TimeTableEntryBaseType entry)
        {
            // Throws InvalidCastException when the entry is not an Aspirate; this control handles
            // no other entry type.
            var timeTableEntry = (Aspirate) entry;
            // The index is settled first because both the early return and the volume lookup
            // depend on it.
            timeTableEntry.Index = GetIndex(configurationObject, timeTableEntry.Index);
            // With no default 800 device, CylinderVolume and Rate are left untouched.
            if (timeTableEntry.Index < 0) return timeTableEntry;
            // Index is one-based here, so subtract one to match the zero-based device index.
            var volume = GetCylinderVolume(configurationObject, timeTableEntry.Index - 1);
            timeTableEntry.CylinderVolume = volume;
            // A negative rate means no rate was chosen yet; it is replaced by the maximum rate for
            // this cylinder size. The min and max outputs are not used.
            if (timeTableEntry.Rate < 0)
            {
                var min = 0.0;
                var max = 0.0;
                // Only the returned rate is kept; the min and max passed by ref are discarded.
                timeTableEntry.Rate = Helper.TTGeneralHelper.GetMaxRate(volume, ref min, ref max);
            }
            return timeTableEntry;
        }
        /// <summary>
        /// Returns 0 when no default 800 device has this index or its volume text is not an
        /// integer, so the default rate is then derived from a zero volume.
        /// </summary>
        private int GetCylinderVolume(ConfigurationObject configurationObject, int index)
        {
            foreach (InstrumentMsbDevice msbDevice in configurationObject.MsbDevices)
            {
                // Index is compared as text, so device "2" matches index 2 but "02" would not. A
                // matching device whose volume does not parse is skipped and the search goes on to
                // the next one.
                if (msbDevice.Type != "800" || msbDevice.ConfigurationType != InstrumentMsbDevice.MsbDeviceType.Default || msbDevice.Index != index.ToString()) continue;
                if (int.TryParse(msbDevice.Volume, out int num))
                {
                    return num;
                }
            }
            return 0;
        }
        /// <summary>
        /// Keeps the entry's port if a default 800 device sits behind it, otherwise falls back to
        /// the first such device, returned one-based again; -1 if there is none.
        /// </summary>
        private int GetIndex(ConfigurationObject configurationObject, int msbPort)
        {
            // The entry stores a one-based MSB port while device indexes are zero-based strings,
            // so port 3 is looked up as device "2".
            int index = msbPort - 1;

            // For msbPort 0 or below, the string "-1" or lower matches no device, so the fallback
            // below decides the result.
            if (configurationObject.MsbDevices.Exists(dev =>
                dev.Type == "800" && dev.Index == index.ToString() && dev.ConfigurationType == InstrumentMsbDevice.MsbDeviceType.Default))
            {
                return msbPort;
            }

            var msbDevices =
                configurationObject.MsbDevices.FindAll(dev =>
                    dev.Type == "800" && dev.ConfigurationType == InstrumentMsbDevice.MsbDeviceType.Default);

            msbDevices.Sort((x, y) => string.Compare(x.Index, y.Index, StringComparison.Ordinal));

            // Sort is ordinal on the string index, so "10" comes before "2"; the lowest-sorting
            // default device wins. With no default 800 device the list is empty and -1 is returned.
            return msbDevices.Count > 0 ? int.Parse(msbDevices[0].Index) + 1 : -1;
        }

        /// <summary>
        /// Runs DosinoDataSource a second time. On an entry that is already normalised, the index
        /// is found as is, and the rate is recomputed only if it is still negative. All bindings
        /// use DataSourceUpdateMode.OnPropertyChanged, so the entry changes as soon as an editor
        /// value changes, not on validation.
        /// </summary>
        private void InitializeDataSource(TimeTableEntryBaseType entry, ConfigurationObject configurationObject)
        {
            entry = DosinoDataSource(configurationObject, entry);
            var bindingSource = CreateBindingSource(entry);
            ultraComboEditorIndex.DataSource = configurationObject.DosinoMsbPortList;
            // DisplayText and Value name properties of the list items; the combo's Value, not its
            // text, is bound to Index.
            ultraComboEditorIndex.DisplayMember = "DisplayText";
            ultraComboEditorIndex.ValueMember = "Value";
            ultraComboEditorIndex.DataBindings.Add(new Binding("Value", bindingSource, "Index", true, DataSourceUpdateMode.OnPropertyChanged));

            // Item order here is what UltraComboEditorVolumeInputType_ValueChanged casts
            // SelectedIndex against.
            ultraComboEditorDosinoVolumeInput.DataSource = Helper.TTDosinoHelper.GetVolumeInputList();
            ultraComboEditorDosinoVolumeInput.DisplayMember = "DisplayText";
            ultraComboEditorDosinoVolumeInput.ValueMember = "Value";
            ultraComboEditorDosinoVolumeInput.DataBindings.Add(new Binding("Value", bindingSource, "VolumeInput", true, DataSourceUpdateMode.OnPropertyChanged));

            ultraTextEditorDosinoPort.DataBindings.Add(new Binding("Value", bindingSource, "Port", true, DataSourceUpdateMode.OnPropertyChanged));
            ultraTextEditorDosinoRate.DataBindings.Add(new Binding("Value", bindingSource, "Rate", true, DataSourceUpdateMode.OnPropertyChanged));
            ultraTextEditorDosinoVolume.DataBindings.Add(new Binding("Value", bindingSource, "Volume", true, DataSourceUpdateMode.OnPropertyChanged));
        }

        private void UltraComboEditorIndex_ValueChanged(object sender, EventArgs e)
        {
            if (DataSource == null)
            {
                return;
            }

            // Reads the displayed text rather than Value, so an entry whose text is not an integer
            // is ignored and the old index stays.
            if (!int.TryParse(ultraComboEditorIndex.Text, out var newIndex))
            {
                return;
            }

            // Stops the loop this handler would otherwise start, since rebinding below sets the
            // combo value again and raises ValueChanged.
            if (DataSource.Index == newIndex)
            {
                return;
            }

            // A new MSB gets fresh defaults: port 1, volume input FromMethod, volume 1.0.
            DataSource.Index = newIndex;
            DataSource.Port = 1;
            // Rate is set negative so DosinoDataSource recomputes the maximum rate for the newly
            // chosen unit's cylinder.
            DataSource.Rate = -1.0;
            DataSource.VolumeInput = (int)TTDosinoVolumeInput.FromMethod;
            DataSource.Volume = 1.0;

            // This can also move the index. If newIndex has no default 800 device behind it,
            // GetIndex falls back to the lowest-sorting such device, so choosing port 5 with no
            // device "4" lands on another port.
            var dataSource = DosinoDataSource(ConfigurationObject, DataSource);

            // Bindings must be cleared before InitializeDataSource adds them again, or adding a
            // second binding for the same property throws. DataSource is null while rebinding, so
            // the combo events the rebinding raises are ignored.
            DataSource = null;
            ClearDataBindings(this);
            InitializeDataSource(dataSource, ConfigurationObject);
            DataSource = dataSource;
        }

        /// <summary>
        /// No case exists for FromMethod, and SelectedIndex is -1 when nothing is selected; in both
        /// cases the volume editor keeps its current Enabled state.
        /// </summary>
        private void UltraComboEditorVolumeInputType_ValueChanged(object sender, EventArgs e)
        {
            // Relies on the combo's item order matching the TTDosinoVolumeInput values; only Fill
            // lets the user type a volume.
            switch ((TTDosinoVolumeInput) ultraComboEditorDosinoVolumeInput.SelectedIndex)
            {
                case TTDosinoVolumeInput.Fill:
                    ultraTextEditorDosinoVolume.Enabled = true;
                    break;
                case TTDosinoVolumeInput.MaxVolume:
                case TTDosinoVolumeInput.MaxPercent:
                    ultraTextEditorDosinoVolume.Enabled = false;
                    break;
            }
        }
        /// <summary>
        /// base.Dispose runs whether or not disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Bindings are dropped before the components go away so the bound entry no longer
                // holds on to these editors.
                ClearDataBindings(this);
                // The null-conditional call skips disposal when no container was ever assigned to
                // components.
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. BeginInit and SuspendLayout are paired with EndInit and ResumeLayout
        /// at the end, so all property settings apply as one batch. The initial texts "1" and "0"
        /// are replaced once InitializeDataSource binds the editors. Only the two combos get
        /// ValueChanged handlers; the text editors are wired only to OnBaseKeyUp.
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
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraComboEditorIndex = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ultraLabelDosinoIndex = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabelDosinoRateUnit = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTextEditorDosinoRate = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabelDosinoVolumeUnit = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTextEditorDosinoVolume = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabelDosinoVolume = new Infragistics.Win.Misc.UltraLabel();
            this.ultraComboEditorDosinoVolumeInput = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ultraLabelDosinoVolumeInput = new Infragistics.Win.Misc.UltraLabel();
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
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditorDosinoPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.AccessibleName = "ultraGroupBox1";
            this.ultraGroupBox1.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
            this.ultraGroupBox1.Controls.Add(this.ultraComboEditorIndex);
            this.ultraGroupBox1.Controls.Add(this.ultraLabelDosinoIndex);
            this.ultraGroupBox1.Controls.Add(this.ultraLabelDosinoRateUnit);
            this.ultraGroupBox1.Controls.Add(this.ultraTextEditorDosinoRate);
            this.ultraGroupBox1.Controls.Add(this.ultraLabelDosinoVolumeUnit);
            this.ultraGroupBox1.Controls.Add(this.ultraTextEditorDosinoVolume);
            this.ultraGroupBox1.Controls.Add(this.ultraLabelDosinoVolume);
            this.ultraGroupBox1.Controls.Add(this.ultraComboEditorDosinoVolumeInput);
            this.ultraGroupBox1.Controls.Add(this.ultraLabelDosinoVolumeInput);
            this.ultraGroupBox1.Controls.Add(this.ultraTextEditorDosinoPort);
            this.ultraGroupBox1.Controls.Add(this.ultraLabelDosinoPort);
            this.ultraGroupBox1.Controls.Add(this.ultraLabelDosinoRate);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel1);
            this.ultraGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGroupBox1.Location = new System.Drawing.Point(0, 0);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(401, 196);
            this.ultraGroupBox1.TabIndex = 0;
            // 
            // ultraComboEditorIndex
            // 
            this.ultraComboEditorIndex.AccessibleName = "ultraComboEditorStartPosition";
            this.ultraComboEditorIndex.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.ultraComboEditorIndex.Location = new System.Drawing.Point(163, 35);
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
            // ultraLabelDosinoRateUnit
            // 
            this.ultraLabelDosinoRateUnit.AccessibleName = "ultraLabelDepth";
            appearance2.TextHAlignAsString = "Left";
            appearance2.TextVAlignAsString = "Middle";
            this.ultraLabelDosinoRateUnit.Appearance = appearance2;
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
            appearance3.TextHAlignAsString = "Left";
            appearance3.TextVAlignAsString = "Middle";
            this.ultraLabelDosinoVolumeUnit.Appearance = appearance3;
            this.ultraLabelDosinoVolumeUnit.Location = new System.Drawing.Point(332, 140);
            this.ultraLabelDosinoVolumeUnit.Name = "ultraLabelDosinoVolumeUnit";
            this.ultraLabelDosinoVolumeUnit.Size = new System.Drawing.Size(33, 23);
            this.ultraLabelDosinoVolumeUnit.TabIndex = 12;
            this.ultraLabelDosinoVolumeUnit.Text = "ml";
            // 
            // ultraTextEditorDosinoVolume
            // 
            this.ultraTextEditorDosinoVolume.Location = new System.Drawing.Point(162, 140);
            this.ultraTextEditorDosinoVolume.Margin = new System.Windows.Forms.Padding(2);
            this.ultraTextEditorDosinoVolume.Name = "ultraTextEditorDosinoVolume";
            this.ultraTextEditorDosinoVolume.Size = new System.Drawing.Size(165, 21);
            this.ultraTextEditorDosinoVolume.TabIndex = 11;
            this.ultraTextEditorDosinoVolume.Text = "0";
            this.ultraTextEditorDosinoVolume.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnBaseKeyUp);
            // 
            // ultraLabelDosinoVolume
            // 
            this.ultraLabelDosinoVolume.AccessibleName = "ultraLabelDosinoVolume";
            appearance4.TextHAlignAsString = "Left";
            appearance4.TextVAlignAsString = "Middle";
            this.ultraLabelDosinoVolume.Appearance = appearance4;
            this.ultraLabelDosinoVolume.Location = new System.Drawing.Point(30, 140);
            this.ultraLabelDosinoVolume.Name = "ultraLabelDosinoVolume";
            this.ultraLabelDosinoVolume.Size = new System.Drawing.Size(95, 23);
            this.ultraLabelDosinoVolume.TabIndex = 10;
            this.ultraLabelDosinoVolume.Text = "Volume";
            // 
            // ultraComboEditorDosinoVolumeInput
            // 
            this.ultraComboEditorDosinoVolumeInput.AccessibleName = "ultraComboEditorDosinoVolumeInput";
            this.ultraComboEditorDosinoVolumeInput.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.ultraComboEditorDosinoVolumeInput.Location = new System.Drawing.Point(162, 114);
            this.ultraComboEditorDosinoVolumeInput.Name = "ultraComboEditorDosinoVolumeInput";
            this.ultraComboEditorDosinoVolumeInput.Size = new System.Drawing.Size(165, 21);
            this.ultraComboEditorDosinoVolumeInput.TabIndex = 9;
            this.ultraComboEditorDosinoVolumeInput.ValueChanged += new System.EventHandler(this.UltraComboEditorVolumeInputType_ValueChanged);
            this.ultraComboEditorDosinoVolumeInput.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnBaseKeyUp);
            // 
            // ultraLabelDosinoVolumeInput
            // 
            this.ultraLabelDosinoVolumeInput.AccessibleName = "ultraLabelDosinoVolumeInput";
            appearance5.TextHAlignAsString = "Left";
            appearance5.TextVAlignAsString = "Middle";
            this.ultraLabelDosinoVolumeInput.Appearance = appearance5;
            this.ultraLabelDosinoVolumeInput.Location = new System.Drawing.Point(30, 114);
            this.ultraLabelDosinoVolumeInput.Name = "ultraLabelDosinoVolumeInput";
            this.ultraLabelDosinoVolumeInput.Size = new System.Drawing.Size(105, 23);
            this.ultraLabelDosinoVolumeInput.TabIndex = 8;
            this.ultraLabelDosinoVolumeInput.Text = "Volume Input";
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
            appearance6.TextHAlignAsString = "Left";
            appearance6.TextVAlignAsString = "Middle";
            this.ultraLabelDosinoPort.Appearance = appearance6;
            this.ultraLabelDosinoPort.Location = new System.Drawing.Point(30, 58);
            this.ultraLabelDosinoPort.Name = "ultraLabelDosinoPort";
            this.ultraLabelDosinoPort.Size = new System.Drawing.Size(95, 23);
            this.ultraLabelDosinoPort.TabIndex = 3;
            this.ultraLabelDosinoPort.Text = "Port";
            // 
            // ultraLabelDosinoRate
            // 
            this.ultraLabelDosinoRate.AccessibleName = "ultraLabelDosinoRate";
            appearance7.TextHAlignAsString = "Left";
            appearance7.TextVAlignAsString = "Middle";
            this.ultraLabelDosinoRate.Appearance = appearance7;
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
            this.ultraLabel1.Size = new System.Drawing.Size(141, 14);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "Enter Aspirate parameters";
            // 
            // TTAspirateControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ultraGroupBox1);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "TTAspirateControl";
            this.Size = new System.Drawing.Size(401, 196);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboEditorIndex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditorDosinoRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditorDosinoVolume)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboEditorDosinoVolumeInput)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditorDosinoPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
