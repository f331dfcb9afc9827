/*
 * Binds the editors laid out in InitializeComponent to the fields of a partial loop injection time
 * table entry, and writes each edit back as soon as a control's value changes. The constructor
 * builds the controls, binds them through a binding source made from the entry, and keeps the
 * entry cast to AliasPartialLoopInjection. The choice of how the injection volume is given turns
 * its text box on or off. Disposal strips every binding from the control tree before it releases
 * the components.
 */
using System.Windows.Forms;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using static Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.Helper;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.PartialLoop;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias
{
    /// <summary>
    ///     User control to enter a tti for partial loop injection as part of an alias sequence.
    /// </summary>
    public partial class TTAliasPartialLoopInjectionControl : FlexCubeTTBase
    {
        public TTAliasPartialLoopInjectionControl(TimeTableEntryBaseType entry, Infragistics.Win.UltraWinGrid.UltraGrid timeTableUltraGrid, ConfigurationObject configurationObject) : base(timeTableUltraGrid)
        {
            // This must run before InitializeDataSource, because the editors that method binds are
            // created here.
            InitializeComponent();
            InitializeDataSource(entry, configurationObject);
            ConfigurationObject = configurationObject;
            DataSource = AliasPartialLoopInjectionDataSource(configurationObject, entry);
        }

        /// <summary>
        /// Holds the constructor's entry, cast to AliasPartialLoopInjection.
        /// </summary>
        private AliasPartialLoopInjection DataSource { get; }

        private void InitializeDataSource(TimeTableEntryBaseType entry, ConfigurationObject configurationObject)
        {
            var bindingSource = CreateBindingSource(entry);

            // Each combo shows the list items' DisplayText and stores their Value, and that Value
            // is what gets bound to the entry property.
            comboBoxSyringeSpeed.DataSource = TTAliasSyringeHelper.GetSyringeSpeedEnumList();
            comboBoxSyringeSpeed.DisplayMember = "DisplayText";
            comboBoxSyringeSpeed.ValueMember = "Value";
            ((Control)comboBoxSyringeSpeed).DataBindings.Add(new Binding("Value", bindingSource, "SyringeSpeed", true, DataSourceUpdateMode.OnPropertyChanged));

            comboBoxInjectionVolumeInput.DataSource = TTAliasInjectionHelper.GetInjectionVolumeInputList();
            comboBoxInjectionVolumeInput.DisplayMember = "DisplayText";
            comboBoxInjectionVolumeInput.ValueMember = "Value";
            ((Control)comboBoxInjectionVolumeInput).DataBindings.Add(new Binding("Value", bindingSource, "VolumeInput", true, DataSourceUpdateMode.OnPropertyChanged));

            ((Control)txtBxRinsingVolume).DataBindings.Add(new Binding("Value", bindingSource, "RinsingVolume", true, DataSourceUpdateMode.OnPropertyChanged));
            ((Control)txtBxInjectionVolume).DataBindings.Add(new Binding("Value", bindingSource, "InjectionVolume", true, DataSourceUpdateMode.OnPropertyChanged));
            // With formatting enabled, F1 shows the needle height with one decimal place, so a
            // value of 12.34 appears as 12.3.
            var needleHeightBinding = new Binding("Value", bindingSource, "NeedleHeight", true, DataSourceUpdateMode.OnPropertyChanged) {FormatString = "F1"};
            ((Control)txtBxNeedleHeight).DataBindings.Add(needleHeightBinding);
            ((Control)chBxAirSegment).DataBindings.Add(new Binding("Checked", bindingSource, "AirSegment", true, DataSourceUpdateMode.OnPropertyChanged));
            ((Control)chBxHeadspacePressure).DataBindings.Add(new Binding("Checked", bindingSource, "HeadSpacePressure", true, DataSourceUpdateMode.OnPropertyChanged));
            ((Control)chBxWashAfterInjection).DataBindings.Add(new Binding("Checked", bindingSource, "WashAfterInjection", true, DataSourceUpdateMode.OnPropertyChanged));
        }

        private AliasPartialLoopInjection AliasPartialLoopInjectionDataSource(ConfigurationObject configurationObject, TimeTableEntryBaseType entry)
        {
            // Throws InvalidCastException when the entry is not an AliasPartialLoopInjection, so
            // callers must pass that type.
            return (AliasPartialLoopInjection)entry;
        }

        private static void ClearDataBindings(Control control)
        {
            // Works depth first, clearing each child's bindings before the control's own, so every
            // nested editor in the group box is covered.
            foreach (Control child in control.Controls)
            {
                ClearDataBindings(child);
            }
            control.DataBindings.Clear();
        }

        private ConfigurationObject ConfigurationObject { get; }

        private void ComboBoxInjectionVolumeInputValueChanged(object sender, System.EventArgs e)
        {
            // Relies on the enum values matching the item positions in the injection volume input
            // list. An index that matches neither case leaves the text box as it was.
            switch ((TTAliasInjectionVolumeInput)comboBoxInjectionVolumeInput.SelectedIndex)
            {
                case TTAliasInjectionVolumeInput.FromSampleData:
                    txtBxInjectionVolume.Enabled = false;
                    break;
                case TTAliasInjectionVolumeInput.InjectionVolume:
                    txtBxInjectionVolume.Enabled = true;
                    break;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Clearing the bindings first detaches every editor from the binding source before
                // the components are disposed.
                ClearDataBindings(this);
                components?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
