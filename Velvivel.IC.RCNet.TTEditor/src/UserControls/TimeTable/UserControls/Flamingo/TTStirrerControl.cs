using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Flamingo
{
    /// <summary>Class that defines the stirrer entry</summary>
    public partial class TTStirrerControl : FlexCubeTTBase
    {

        /// <summary>Constructor</summary>
        /// <param name="entry">The containing time table entry</param>
        /// <param name="timeTableUltraGrid">Reference to the parent ultra grid so that the store can be called</param>
        public TTStirrerControl(TimeTableEntryBaseType entry, UltraGrid timeTableUltraGrid)
            : base(timeTableUltraGrid)
        {
            // Creates the editors, which must exist before the bindings below are added to them.
            InitializeComponent();
            var bindingSource = CreateBindingSource((DriverBaseBO.BusinessObject)entry);
            // OnPropertyChanged writes each edit into the entry at once rather than on validation.
            ultraTextEditorRate.DataBindings.Add(new Binding("Value", bindingSource, "Rate", true, DataSourceUpdateMode.OnPropertyChanged));
            ultraCheckEditorOnOff.DataBindings.Add(new Binding("Checked", bindingSource, "OnOff", true, DataSourceUpdateMode.OnPropertyChanged));

            // Matches the rate editor to the on/off state at start, because CheckedChanged only
            // handles later toggles.
            ultraTextEditorRate.Enabled = ultraCheckEditorOnOff.Checked;
        }

        /// <summary>Called when the OnOff property changes</summary>
        private void UltraCheckEditorOnOff_CheckedChanged(object sender, EventArgs e)
        {
            // Rate is editable only while the stirrer is on. Disabling leaves the bound rate value
            // in the entry.
            ultraTextEditorRate.Enabled = ultraCheckEditorOnOff.Checked;
        }

        /// <summary>Release any data bindings</summary>
        /// <param name="control">The starting control</param>
        private static void ClearDataBindings(Control control)
        {
            var enumerator = control.Controls.GetEnumerator();
            while (enumerator.MoveNext())
            {
                ClearDataBindings((Control)enumerator.Current);
            }
            control.DataBindings.Clear();
        }

        /// <summary>Clean up any resources being used</summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false</param>
        protected override void Dispose(
            bool disposing)
        {
            if (disposing)
            {
                // Detaches every editor, nested ones included, from the entry before the controls
                // are disposed.
                ClearDataBindings(this);
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
