/*
 * Edits a Fill time-table entry in place. Before binding, the entry's 1-based unit index is
 * checked against the configuration's type "800" Fill or DoseInGradient devices, and its cylinder
 * volume is taken from the matching device. An unset rate then gets the maximum rate that
 * TTGeneralHelper computes for that volume. The entry is bound to a unit combo and to port and
 * rate editors. When the user picks a different unit, the rate is reset, the same entry is
 * normalized again and every binding is rebuilt. DataSource is null during the rebuild so that the
 * combo events it raises are ignored.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using static Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.Helper;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Dosino
{
    public class TTFillControl : FlexCubeTTBase
    {
        #region Constructor

        /// <summary>
        /// The timeTableUltraGrid is only handed to the base class. The entry is normalized before
        /// binding so the editors first show the adjusted index, volume and rate.
        /// </summary>
        public TTFillControl(TimeTableEntryBaseType entry, UltraGrid timeTableUltraGrid,
            ConfigurationObject configurationObject)
            : base(timeTableUltraGrid)
        {
            InitializeComponent();

            var dataSource = DosinoDataSource(configurationObject, entry);

            InitializeDataSource(dataSource, configurationObject);

            // Set after binding; the handler ignores index changes raised during binding while
            // DataSource is still null.
            ConfigurationObject = configurationObject;
            DataSource = dataSource;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Kept so the ValueChanged handler can normalize and rebind against the same device list
        /// and port list.
        /// </summary>
        private ConfigurationObject ConfigurationObject { get; }

        /// <summary>
        /// Always the same Fill instance the editors write into. It is null until construction ends
        /// and again during each rebind, and the handler uses that as its skip signal.
        /// </summary>
        private Fill DataSource { get; set; }

        #endregion

        #region Helper

        /// <summary>
        /// Clears bindings on every child control, depth first, and then on the control itself.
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
        /// Updates the given entry in place and returns the same object cast to Fill, so the cast
        /// throws for any other entry type.
        /// </summary>
        private Fill DosinoDataSource(ConfigurationObject configurationObject, TimeTableEntryBaseType entry)
        {
            var retVal = (Fill) entry;

            // Replaces the entry's unit with a configured Fill or DoseInGradient unit; -1 means
            // none is configured.
            retVal.Index = GetIndex(configurationObject, retVal.Index);
            // With no usable unit, CylinderVolume and Rate are left untouched.
            if (retVal.Index < 0) return retVal;
            // Index is 1-based while device indices in the configuration are 0-based, hence the
            // minus one.
            var maxVolume = GetCylinderVolume(configurationObject, retVal.Index - 1);
            // Example: Index 3 looks up device index "2". If that device's Volume is "20",
            // CylinderVolume becomes 20. If Volume is not an integer, 0 is stored and passed to
            // GetMaxRate.
            retVal.CylinderVolume = maxVolume;
            // A negative rate means "not set"; any set rate, including zero, is kept as entered.
            if (retVal.Rate >= 0) return retVal;
            // Both start at zero only because ref arguments must be definitely assigned.
            double minRate = 0;
            double maxRate = 0;
            // Only the returned rate is used here; the min and max rates filled in by GetMaxRate
            // are discarded.
            retVal.Rate = TTGeneralHelper.GetMaxRate(maxVolume, ref minRate, ref maxRate);

            return retVal;
        }

        /// <summary>
        /// Returns the volume of the first type "800" Fill or DoseInGradient device with this
        /// 0-based index whose Volume parses as an integer. Returns 0 if there is no such device.
        /// </summary>
        private int GetCylinderVolume(ConfigurationObject configurationObject, int index)
        {
            foreach (InstrumentMsbDevice msbDevice in configurationObject.MsbDevices)
            {
                // The index is matched as a string against int.ToString, so a configured index
                // written as "02" never matches 2.
                if (msbDevice.Type != "800" || (msbDevice.ConfigurationType != InstrumentMsbDevice.MsbDeviceType.Default &&
                                                  msbDevice.ConfigurationType != InstrumentMsbDevice.MsbDeviceType.DoseInGradient) ||
                    msbDevice.Index != index.ToString()) continue;
                var retVal = 0;
                // A matching device with a non-numeric Volume does not end the search. A later
                // device with the same index can still supply the volume.
                if (int.TryParse(msbDevice.Volume, out retVal))
                    return retVal;
            }

            return 0;
        }

        /// <summary>
        /// Keeps the 1-based port if a type "800" Fill or DoseInGradient device sits at port minus
        /// one. Otherwise it falls back to the lowest such device, converted back to 1-based.
        /// </summary>
        private int GetIndex(ConfigurationObject configurationObject, int msbPort)
        {
            // Example: port 1 looks for device index "0". If that is missing and devices "3" and
            // "1" exist, the sort puts "1" first and 2 is returned. With no qualifying devices the
            // result is -1.
            var expectedIndex = msbPort - 1;
            bool exists = configurationObject.MsbDevices.Exists(
                dev => dev.Type == "800" && dev.Index == expectedIndex.ToString() &&
                       (dev.ConfigurationType == InstrumentMsbDevice.MsbDeviceType.Default ||
                        dev.ConfigurationType == InstrumentMsbDevice.MsbDeviceType.DoseInGradient));
            if (exists)
                return msbPort;
            var list = configurationObject.MsbDevices.FindAll(dev => dev.Type == "800" &&
                                                                     (dev.ConfigurationType ==
                                                                      InstrumentMsbDevice.MsbDeviceType.Default ||
                                                                      dev.ConfigurationType ==
                                                                      InstrumentMsbDevice.MsbDeviceType.DoseInGradient
                                                                     ));
            // The sort is ordinal on the index strings, so "10" sorts before "2".
            list.Sort((x, y) => string.Compare(x.Index, y.Index, StringComparison.Ordinal));
            // int.Parse throws FormatException when the lowest sorted index string is not an
            // integer.
            return list.Count > 0 ? int.Parse(list[0].Index) + 1 : -1;
        }

        /// <summary>
        /// The combo lists the configuration's MsbPortList, shows DisplayText and stores Value into
        /// the entry's Index. All three bindings use formatting and write back on property change,
        /// so the entry changes while the user edits.
        /// </summary>
        private void InitializeDataSource(TimeTableEntryBaseType entry, ConfigurationObject configurationObject)
        {
            var bindingSource = CreateBindingSource(entry);
            ultraComboEditorIndex.DataSource = configurationObject.MsbPortList;
            ultraComboEditorIndex.DisplayMember = "DisplayText";
            ultraComboEditorIndex.ValueMember = "Value";

            ultraComboEditorIndex.DataBindings.Add(new Binding("Value", bindingSource, "Index", true,
                DataSourceUpdateMode.OnPropertyChanged));
            ultraTextEditorDosinoPort.DataBindings.Add(new Binding("Value", bindingSource, "Port", true,
                DataSourceUpdateMode.OnPropertyChanged));
            ultraTextEditorDosinoRate.DataBindings.Add(new Binding("Value", bindingSource, "Rate", true,
                DataSourceUpdateMode.OnPropertyChanged));
        }

        #endregion

        #region Control callback

        private void UltraComboEditorIndex_ValueChanged(object sender, EventArgs e)
        {
            if (DataSource == null)
                return;
            var index = 0;
            // The displayed text is parsed, not the bound value. When the shown item's text is not
            // an integer, the selection is ignored and the entry keeps its old unit and rate.
            if (!int.TryParse(ultraComboEditorIndex.Text, out index))
                return;
            // Stops when the value is unchanged, so rebinding the combo cannot start the update
            // again.
            if (DataSource.Index == index) return;
            // The chosen index is only provisional: DosinoDataSource replaces it with the lowest
            // configured unit when no matching device sits at index minus one.
            DataSource.Index = index;
            // Clears the rate so that DosinoDataSource fills in the maximum rate for the newly
            // chosen unit's cylinder.
            DataSource.Rate = -1;
            // The same instance as DataSource comes back, now carrying the new unit's volume and
            // maximum rate. The rebind that follows makes the editors show the new values.
            var dataSource = DosinoDataSource(ConfigurationObject, DataSource);

            // Old bindings must be removed first, or Add would bind the same property a second
            // time. DataSource is null while rebinding, so the combo events the rebinding raises
            // are ignored.
            DataSource = null;
            ClearDataBindings(this);
            InitializeDataSource(dataSource, ConfigurationObject);
            DataSource = dataSource;
        }

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Drops the bindings so the editors stop updating the entry after the control is
                // disposed.
                ClearDataBindings(this);
                components?.Dispose();
            }
            // Bindings are cleared before the base class disposes the child editors.
            base.Dispose(disposing);
        }

        #endregion

        #region Designer

        private System.ComponentModel.IContainer components;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.Misc.UltraLabel ultraLabelDosinoRate;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditorDosinoPort;
        private Infragistics.Win.Misc.UltraLabel ultraLabelDosinoPort;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor ultraTextEditorDosinoRate;
        private Infragistics.Win.Misc.UltraLabel ultraLabelDosinoRateUnit;
        private Infragistics.Win.Misc.UltraLabel ultraLabelDosinoIndex;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor ultraComboEditorIndex;

        /// <summary>
        /// ValueChanged is wired here, before the constructor binds anything, so the handler can
        /// fire while DataSource is still null. KeyUp on the combo and both text editors goes to
        /// the base class's OnBaseKeyUp. The "1" texts on the port and rate editors are replaced
        /// once the bindings push the entry's values.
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
            this.ultraGroupBox1.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rounded4;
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
            this.ultraGroupBox1.Size = new System.Drawing.Size(401, 137);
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
            this.ultraLabel1.Size = new System.Drawing.Size(114, 14);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "Enter Fill parameters";
            // 
            // TTFillControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ultraGroupBox1);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "TTFillControl";
            this.Size = new System.Drawing.Size(401, 137);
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
    }
}
