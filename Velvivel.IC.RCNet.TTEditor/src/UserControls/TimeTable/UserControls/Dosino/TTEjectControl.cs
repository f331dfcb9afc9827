/*
 * A Windows Forms control that edits an Eject timetable entry, binding an MSB combo, a port editor
 * and a rate editor to that entry. The constructor passes the entry through DosinoDataSource,
 * which uses GetIndex and GetCylinderVolume to settle the index on a default "800" device, store
 * that device's cylinder volume and fill in a maximum rate when the rate is negative.
 * InitializeDataSource then binds the controls. When the combo value changes, the handler repeats
 * the same steps for the new index and rebuilds every binding. A null DataSource acts as the guard
 * that makes the handler ignore events raised while binding.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using static Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.Helper;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Dosino
{
    /// <summary>
    /// Summary description for TTEjectControl.
    /// </summary>
    public class TTEjectControl : FlexCubeTTBase
    {
        #region Windows Form Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.Misc.UltraLabel ultraLabelDosinoRate;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        /// <summary>
        /// Bound to the entry's Port.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditorDosinoPort;
        private Infragistics.Win.Misc.UltraLabel ultraLabelDosinoPort;
        /// <summary>
        /// Bound to the entry's Rate, which is filled with the maximum when it starts negative.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditorDosinoRate;
        private Infragistics.Win.Misc.UltraLabel ultraLabelDosinoRateUnit;
        private Infragistics.Win.Misc.UltraLabel ultraLabelDosinoIndex;
        /// <summary>
        /// Its ValueChanged event is the only one that rebuilds the bindings.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraComboEditor ultraComboEditorIndex;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="entry"> </param>
        /// <param name="timeTableUltraGrid"> </param>
        /// <param name="configurationObject"></param>
        public TTEjectControl(TimeTableEntryBaseType entry, Infragistics.Win.UltraWinGrid.UltraGrid timeTableUltraGrid, ConfigurationObject configurationObject) : base(timeTableUltraGrid)
        {
            // The editors must exist before InitializeDataSource adds bindings to them.
            InitializeComponent();
            // DataSource must be assigned only after InitializeDataSource has bound to it, because
            // the value-changed handler returns early while DataSource is null, so combo events
            // raised during binding are ignored.
            var dataSource = DosinoDataSource(configurationObject, entry);
            InitializeDataSource(dataSource, configurationObject);
            // ConfigurationObject is get-only and set only here, so the value-changed handler
            // always uses the constructor's configuration.
            ConfigurationObject = configurationObject;
            DataSource = dataSource;
        }

        /// <summary>
        /// Configuration object
        /// </summary>
        private ConfigurationObject ConfigurationObject { get; }

        /// <summary>
        /// Datasource
        /// </summary>
        private Eject DataSource { get; set; }
        #endregion

        #region Dosino

        /// <summary>
        /// Clears bindings depth-first so children drop theirs before their parent.
        /// </summary>
        private static void ClearDataBindings(Control control)
        {
            foreach (Control child in control.Controls)
                ClearDataBindings(child);
            control.DataBindings.Clear();
        }

        private Eject DosinoDataSource(ConfigurationObject configurationObject, TimeTableEntryBaseType entry)
        {
            // The cast throws InvalidCastException when the entry is not an Eject.
            var dataSource = (Eject)entry;
            // GetIndex either keeps the entry's index or falls back to the first qualifying
            // device, so every later step sees a valid index or -1.
            dataSource.Index = GetIndex(configurationObject, dataSource.Index);
            // With no default 800 device, CylinderVolume and Rate are left untouched.
            if (dataSource.Index < 0) return dataSource;
            
            // Converts the one-based entry index back to the zero-based device index, e.g. index 2
            // looks up device "1".
            var volumeCylinder = GetCylinderVolume(configurationObject, dataSource.Index - 1);
            dataSource.CylinderVolume = volumeCylinder;

            // set rate to max if not set.
            if (dataSource.Rate < 0)
            {
                var minRate = 0.0;
                var maxRate = 0.0;
                // Only the return value is used; the min and max rates filled through ref are
                // discarded.
                dataSource.Rate = TTGeneralHelper.GetMaxRate(volumeCylinder,ref minRate, ref maxRate);
            }

            return dataSource;
        }

        private int GetCylinderVolume(ConfigurationObject configurationObject, int index)
        {
            foreach (var instrumentMsbDevice in configurationObject.MsbDevices)
            {
                int volumeCylinder;
                // A device matches only when it has type "800", the Default configuration and the
                // same Index text. If its Volume text does not parse, the loop moves on to the
                // next device instead of returning.
                if (instrumentMsbDevice.Type == "800" && instrumentMsbDevice.ConfigurationType == InstrumentMsbDevice.MsbDeviceType.Default && instrumentMsbDevice.Index == index.ToString() && int.TryParse(instrumentMsbDevice.Volume, out volumeCylinder))
                    return volumeCylinder;
            }
            // Zero is returned when no device matches or its Volume text is not an integer, and
            // that zero is then used for the maximum rate.
            return 0;
        }

        private int GetIndex(ConfigurationObject configurationObject, int msbPort)
        {
            // A device of another type or configuration at this index does not count. For example,
            // index 3 is kept only if a default "800" device has Index "2".
            var msbIndex = msbPort - 1;
            int index;

            // Index on the entry is one-based while the device Index strings are zero-based, so
            // port 3 is matched against device "2".
            if (configurationObject.MsbDevices.Exists(dev => dev.Type == "800" && dev.Index == msbIndex.ToString() && dev.ConfigurationType == InstrumentMsbDevice.MsbDeviceType.Default))
                index = msbPort;
            else
            {
                // try to find MSB
                var msbFirstAvailable = configurationObject.MsbDevices.FindAll(dev => dev.Type == "800" && dev.ConfigurationType == InstrumentMsbDevice.MsbDeviceType.Default);
                // int.Parse below throws FormatException if the first sorted Index is not an
                // integer text.
                msbFirstAvailable.Sort((x, y) => string.Compare(x.Index, y.Index, StringComparison.Ordinal));
                // Falls back to the lowest-sorted default "800" device when the entry's device
                // does not qualify. Sorting is ordinal on strings, so "10" comes before "2". With
                // no such device the list is empty and the index is -1.
                index = msbFirstAvailable.Count > 0 ? int.Parse(msbFirstAvailable[0].Index) + 1 : -1;
            }
            return index;
        }

        private void InitializeDataSource(TimeTableEntryBaseType entry, ConfigurationObject configurationObject)
        {
            // The combo and both text editors share this one binding source over the entry.
            var dataSource = CreateBindingSource(entry);

            // The list items must expose DisplayText and Value properties, because those names are
            // set as the display and value members.
            ultraComboEditorIndex.DataSource = configurationObject.DosinoMsbPortList;
            ultraComboEditorIndex.DisplayMember = "DisplayText";
            ultraComboEditorIndex.ValueMember = "Value";
            // The combo value is bound to Index, so a choice in the list writes the one-based
            // index straight to the entry.
            ultraComboEditorIndex.DataBindings.Add(new Binding("Value", dataSource, "Index", true, DataSourceUpdateMode.OnPropertyChanged));

            // Updates use OnPropertyChanged, so each change in the editor is written to the entry
            // at once rather than on validation.
            ultraTextEditorDosinoPort.DataBindings.Add(new Binding("Value", dataSource, "Port", true, DataSourceUpdateMode.OnPropertyChanged));
            ultraTextEditorDosinoRate.DataBindings.Add(new Binding("Value", dataSource, "Rate", true, DataSourceUpdateMode.OnPropertyChanged));
        }

        private void UltraComboEditorIndex_ValueChanged(object sender, EventArgs e)
        {
            if (DataSource == null)
                return;
            int index;
            // Text holds the displayed DisplayText, so the handler acts only when that text parses
            // as an integer.
            if (!int.TryParse(ultraComboEditorIndex.Text, out index))
                return;
            // Skipping an unchanged index stops the rebinding below from raising ValueChanged
            // again and looping.
            if (DataSource.Index == index)
                return;
            DataSource.Index = index;
            // Resetting the rate to -1 forces the maximum for the newly chosen device's cylinder
            // volume, since the old rate belonged to the previous cylinder.
            DataSource.Rate = -1;
            // The index is checked against the configured devices again and may be replaced by the
            // fallback device. The cylinder volume is refreshed, and because Rate is -1 it becomes
            // the new maximum.
            var dataSource = DosinoDataSource(ConfigurationObject, DataSource);

            // Old bindings must be removed before rebinding, because adding a second binding for
            // the same property throws. DataSource is null while rebinding, so the combo events
            // the rebinding raises are ignored.
            DataSource = null;
            // This clears the whole control tree, so the port and rate bindings are removed along
            // with the combo's and all three are rebuilt.
            ClearDataBindings(this);
            InitializeDataSource(dataSource, ConfigurationObject);
            // Setting DataSource again re-enables the handler for later user changes.
            DataSource = dataSource;
        }

        #endregion

        #region Standard Method from Windows Form
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Bindings and components are released only on explicit disposal. On the finalizer
            // path, managed objects are left alone.
            if (disposing)
            {
                // Bindings are dropped before disposal so no control keeps a reference to the
                // entry.
                ClearDataBindings(this);
                components?.Dispose();
            }
            // The base class disposal runs in both cases, after this control's own cleanup.
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraComboEditorIndex = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ultraLabelDosinoIndex = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabelDosinoRateUnit = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTextEditorDosinoRate = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraTextEditorDosinoPort = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabelDosinoPort = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabelDosinoRate = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboEditorIndex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditorDosinoRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditorDosinoPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.AccessibleName = "ultraGroupBox1";
            this.ultraGroupBox1.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RoundedSolid;
            this.ultraGroupBox1.Controls.Add(this.ultraComboEditorIndex);
            this.ultraGroupBox1.Controls.Add(this.ultraLabelDosinoIndex);
            this.ultraGroupBox1.Controls.Add(this.ultraLabelDosinoRateUnit);
            this.ultraGroupBox1.Controls.Add(this.ultraTextEditorDosinoRate);
            this.ultraGroupBox1.Controls.Add(this.ultraTextEditorDosinoPort);
            this.ultraGroupBox1.Controls.Add(this.ultraLabelDosinoPort);
            this.ultraGroupBox1.Controls.Add(this.ultraLabelDosinoRate);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel1);
            this.ultraGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGroupBox1.Location = new System.Drawing.Point(0, 0);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(401, 146);
            this.ultraGroupBox1.TabIndex = 0;
            // 
            // ultraComboEditorIndex
            // 
            this.ultraComboEditorIndex.AccessibleName = "ultraComboEditorStartPosition";
            this.ultraComboEditorIndex.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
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
            appearance3.TextHAlignAsString = "Left";
            appearance3.TextVAlignAsString = "Middle";
            this.ultraLabelDosinoPort.Appearance = appearance3;
            this.ultraLabelDosinoPort.Location = new System.Drawing.Point(30, 58);
            this.ultraLabelDosinoPort.Name = "ultraLabelDosinoPort";
            this.ultraLabelDosinoPort.Size = new System.Drawing.Size(95, 23);
            this.ultraLabelDosinoPort.TabIndex = 3;
            this.ultraLabelDosinoPort.Text = "Port";
            // 
            // ultraLabelDosinoRate
            // 
            this.ultraLabelDosinoRate.AccessibleName = "ultraLabelDosinoRate";
            appearance4.TextHAlignAsString = "Left";
            appearance4.TextVAlignAsString = "Middle";
            this.ultraLabelDosinoRate.Appearance = appearance4;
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
            this.ultraLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ultraLabel1.Location = new System.Drawing.Point(3, 3);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(124, 14);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "Enter Eject parameters";
            // 
            // TTEjectControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ultraGroupBox1);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "TTEjectControl";
            this.Size = new System.Drawing.Size(401, 146);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraComboEditorIndex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditorDosinoRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditorDosinoPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
