/*
 * Edits a dose-in-gradient time-table entry through one drop-down of MSB ports. Before binding,
 * the constructor moves the entry's Index to a port backed by a configured type "800"
 * dose-in-gradient device and copies that device's volume into CylinderVolume, so the combo opens
 * on a usable port. Ports are 1-based while device Index strings are 0-based, so both lookups
 * subtract one. On dispose, bindings are cleared from the whole control tree before the base class
 * disposes it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Dosino
{
    public partial class TTDoseInGradientControl : FlexCubeTTBase
    {
        public TTDoseInGradientControl(TimeTableEntryBaseType entry, UltraGrid timeTableUltraGrid, ConfigurationObject configurationObject)
            : base(timeTableUltraGrid)
        {
            InitializeComponent();
            // Runs before the binding source is created, so the combo first shows the corrected
            // Index rather than the stored one.
            entry = DosinoDataSource(configurationObject, entry);
            var bindingSource = CreateBindingSource((BusinessObject)entry);

            ultraComboEditorIndex.DataSource = configurationObject.DoseInMsbPortList;
            ultraComboEditorIndex.DisplayMember = "DisplayText";
            ultraComboEditorIndex.ValueMember = "Value";
            // Writes the chosen port back to the entry's Index as soon as the selection changes.
            ultraComboEditorIndex.DataBindings.Add(new System.Windows.Forms.Binding("Value", bindingSource,
                                "Index", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));

        }

        /// <summary>Release any data bindings</summary>
        /// <param name="control">The starting control</param>
        private static void ClearDataBindings(Control control)
        {
            var enumerator = control.Controls.GetEnumerator();
            while (enumerator.MoveNext())
            {
                // Depth first: children are unbound before their parent.
                ClearDataBindings((Control)enumerator.Current);
            }
            control.DataBindings.Clear();
        }

        private DoseInGradient DosinoDataSource(ConfigurationObject configurationObject, TimeTableEntryBaseType entry)
        {
            // Throws InvalidCastException unless the entry is a DoseInGradient.
            var obj = (DoseInGradient)entry;
            obj.Index = GetIndex(configurationObject, obj.Index);
            // Passes the 0-based device index; when GetIndex returned -1 no matching device
            // exists, so the volume becomes 0.
            obj.CylinderVolume = GetCylinderVolume(configurationObject, obj.Index - 1);
            return obj;
        }

        private int GetCylinderVolume(ConfigurationObject configurationObject, int index)
        {
            foreach (var instrumentMsbDevice in configurationObject.MsbDevices)
            {
                int volume;
                // A match whose Volume does not parse as an integer is skipped and the search goes
                // on.
                if (instrumentMsbDevice.Type == "800" && instrumentMsbDevice.ConfigurationType == InstrumentMsbDevice.MsbDeviceType.DoseInGradient && instrumentMsbDevice.Index == index.ToString() && int.TryParse(instrumentMsbDevice.Volume, out volume))
                    return volume;
            }
            return 0;
        }

        private int GetIndex(ConfigurationObject configurationObject, int msbPort)
        {
            var index = msbPort - 1;
            // For example, port 3 is kept only if a matching device has Index "2".
            if (configurationObject.MsbDevices.Exists(dev =>
                    dev.Type == "800"
                    && dev.Index == index.ToString()
                    && dev.ConfigurationType == InstrumentMsbDevice.MsbDeviceType.DoseInGradient))
                return msbPort;

            // Falls back to the lowest matching device index in ordinal string order; -1 when no
            // such device exists.
            var devs = configurationObject.MsbDevices.FindAll(dev =>
                    dev.Type == "800"
                    && dev.ConfigurationType == InstrumentMsbDevice.MsbDeviceType.DoseInGradient);
            // Text order, not numeric: indexes "2" and "10" sort as "10", "2", so the result is
            // 11.
            devs.Sort((x, y) => String.Compare(x.Index, y.Index, StringComparison.Ordinal));
            return devs.Count > 0 ? int.Parse(devs[0].Index) + 1 : -1;
        }

        /// <summary>Clean up any resources being used</summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Runs before base.Dispose while the child controls are still present to unbind.
                ClearDataBindings(this);
                components?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
