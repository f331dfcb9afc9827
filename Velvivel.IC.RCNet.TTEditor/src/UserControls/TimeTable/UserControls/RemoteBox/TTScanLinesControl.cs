/*
 * Edits one scan-lines timetable entry through data binding. The constructor first presets the
 * entry's Index from the configured MSB devices, then binds the combo, the two text editors and
 * the checkbox to the entry through a binding source from the base class. The timeout editor is
 * enabled only while the checkbox is checked, both on Load and on each change. The input-signal
 * editor works in overwrite mode: typed characters replace existing ones, and Back/Delete turn
 * characters into '*', so these keys never change the text length. Dispose removes all bindings
 * before disposing components.
 */
using System;
using System.Windows.Forms;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.RemoteBox
{
    public partial class TTScanLinesControl : FlexCubeTTBase
    {
        public TTScanLinesControl(Method.TimeTableEntryBaseType entry, Infragistics.Win.UltraWinGrid.UltraGrid timeTableUltraGrid, ConfigurationObject configurationObject )
            : base(timeTableUltraGrid)
        {
            InitializeComponent();
            // Throws InvalidCastException if the entry does not implement ITTScanLines.
            ITTScanLines timeTableEntryBaseType = (ITTScanLines)entry;
            foreach (InstrumentMsbDevice msbDevice in  configurationObject.MsbDevices)
            {
                if (msbDevice.Type == "770")
                {
                   
                    int index;
                    if (int.TryParse(msbDevice.Index, out index))
                    {
                        // Equivalent to index >= 1, so devices with index 0, negative or
                        // unparsable are skipped. Example: Index "2" sets the entry's Index to 3;
                        // Index "0" is passed over and the loop continues. With no match the entry
                        // keeps its Index.
                        if((index+1)>1)
                        {
                            timeTableEntryBaseType.Index = index + 1;
                            // The first matching device wins.
                            break;
                        }
                       
                    }
                }
            }

            // Index is preset before binding so the combo shows the preset value when the binding
            // reads it.
            BindingSource bindingSourceTimeTableCommand = CreateBindingSource((Method.TimeTableEntryBaseType)timeTableEntryBaseType);
            ultraComboEditorIndex.DataSource = configurationObject.RemoteBoxMsbPortList; 
            ultraComboEditorIndex.DisplayMember = "DisplayText";
            ultraComboEditorIndex.ValueMember = "Value";
            // OnPropertyChanged writes each edit to the entry at once instead of waiting for
            // validation.
            ultraComboEditorIndex.DataBindings.Add("Value", bindingSourceTimeTableCommand, "Index", true, DataSourceUpdateMode.OnPropertyChanged);
            ultraTextEditorScanLinesInputSignal.DataBindings.Add("Value", bindingSourceTimeTableCommand, "InputSignal", true, DataSourceUpdateMode.OnPropertyChanged);
            ultraTextEditorScanLinesTimeout.DataBindings.Add("Value", bindingSourceTimeTableCommand, "TimeOut", true, DataSourceUpdateMode.OnPropertyChanged);
            ultraCheckEditorScanLinesUseTimeout.DataBindings.Add("Checked", bindingSourceTimeTableCommand, "UseTimeOut", true, DataSourceUpdateMode.OnPropertyChanged);
          
        }

        /// <summary>
        /// Recurses into children before clearing the control's own bindings, so nested controls at
        /// any depth are unbound.
        /// </summary>
        private static void ClearDataBindings(Control control)
        {
            foreach (Control child in control.Controls)
            {
                ClearDataBindings(child);
            }
            control.DataBindings.Clear();
        }

        private void TTScanLinesControl_Load(object sender, EventArgs e)
        {
            // Brings the timeout editor's enabled state in line with the checkbox value supplied
            // by binding.
            ultraTextEditorScanLinesTimeout.Enabled = ultraCheckEditorScanLinesUseTimeout.Checked;
        }

        private void UltraCheckEditorScanLinesUseTimeout_CheckedChanged(object sender, EventArgs e)
        {
            ultraTextEditorScanLinesTimeout.Enabled = ultraCheckEditorScanLinesUseTimeout.Checked;
        }
        
        private void UltraTextEditorScanLinesInputSignal_KeyPress(object sender, KeyPressEventArgs e)
        {
            Infragistics.Win.UltraWinEditors.UltraTextEditor theEditor = (Infragistics.Win.UltraWinEditors.UltraTextEditor)sender;
            if (null != theEditor)
            {
                char[] chars;
                // True for any key other than '0', '1' or '*'; such keys are discarded.
                bool sensorType = (e.KeyChar.ToString(System.Globalization.CultureInfo.InvariantCulture) == "0" || e.KeyChar.ToString(System.Globalization.CultureInfo.InvariantCulture) == "1" || e.KeyChar.ToString(System.Globalization.CultureInfo.InvariantCulture) == "*") ? false : true;
                // On empty text nothing is written, since characters can only overwrite.
                if (theEditor.Text.Length > 0)
                {
                    int index = theEditor.SelectionStart;
                    chars = theEditor.Text.ToCharArray();
                    // Only the first 8 positions, and only positions inside the existing text, can
                    // be overwritten. Example: text "1*1" with caret at 1 and key '0' gives "101"
                    // and caret 2; caret at 3 leaves the text unchanged.
                    if (!sensorType && index < 8 && index < chars.Length)
                    {
                        chars[index] = e.KeyChar;
                        index++;
                    }
                    theEditor.Text = new string(chars);
                    theEditor.SelectionStart = index;
                }
            }
            // Always marked handled, so the editor never inserts the character itself.
            e.Handled = true;
        }

        /// <summary>
        /// This event is limited to the keys: delete and backspace 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UltraTextEditorScanLinesInputSignal_KeyDown(object sender, KeyEventArgs e)
        {
            Infragistics.Win.UltraWinEditors.UltraTextEditor theEditor = (Infragistics.Win.UltraWinEditors.UltraTextEditor)sender;
            if (null == theEditor)
            {
                return;
            }
            if (e.KeyCode != Keys.Back && e.KeyCode != Keys.Delete)
            {
                return;
            }
            switch (e.KeyCode)
            {
                case Keys.Back:
                    {
                        int index = theEditor.SelectionStart;
                        char[] chars = theEditor.Text.ToCharArray();
                        if (index > 0)
                        {
                            // Backspace masks the character left of the caret and moves left:
                            // "101" with caret 2 becomes "1*1" with caret 1. At caret 0 the key is
                            // not marked handled.
                            chars[index - 1] = '*';
                            index--;
                            theEditor.Text = new string(chars);
                            theEditor.SelectionStart = index;
                            e.Handled = true;
                        }
                    }
                    break;
                case Keys.Delete:
                    {
                        int index = theEditor.SelectionStart;
                        char[] chars = theEditor.Text.ToCharArray();
                        if ((index >= 0) && (index < chars.Length))
                        {
                            // Delete masks the character at the caret and moves right: "101" with
                            // caret 0 becomes "*01" with caret 1. At the end of the text the key
                            // is not marked handled.
                            chars[index] = '*';
                            theEditor.Text = new string(chars);
                            theEditor.SelectionStart = index + 1;
                            e.Handled = true;
                        }
                    }
                    break;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Bindings are removed before the base dispose so the controls drop their links to
                // the binding source.
                ClearDataBindings(this);
                components?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
