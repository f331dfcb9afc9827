/*
 * Dialog for choosing an amperometric detector's cell type, plus the CustomControl pair that both
 * detector dialogs use to remember a control with its error provider. The caller sets CellType, a
 * combo index, and DetectorNumber, shows the form and reads CellType back. Load selects that
 * index; for 0 or 1 this raises the change handler, which enables OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Velvivel.IC.RCNet.Virgo.Method;

namespace Velvivel.IC.RCNet.Virgo
{
    /// <summary>
    /// ErrorProvider may be null; ClearProviders uses a null-conditional call when clearing the
    /// mark.
    /// </summary>
    public class CustomControl
    {
        public CustomControl(System.Windows.Forms.Control control, ErrorProvider errorProvider)
        {
            Control = control;
            ErrorProvider = errorProvider;
        }
        public System.Windows.Forms.Control Control { get; set; }
        public ErrorProvider ErrorProvider { get; set; }
    }
    public partial class VADetectorConfig : Form
    {
        public int CellType
        {
            get;
            set;
        }

        public int DetectorNumber
        {
            get;
            set;
        }

        public ConfigurationObject ConfigurationObject
        {
            get;
            set;
        }

        private readonly Dictionary<int, int> thermostatSelection = new Dictionary<int, int>() { { 20, 1 }, { 25, 2 }, { 30, 3 }, { 35, 4 }, { 40, 5 }, { 45, 6 }, { 50, 7 } };

        private Dictionary<string, CustomControl> customControlsDictionary;

        public VADetectorConfig()
        {
            InitializeComponent();
            ClearProviders();
        }

        private void VADetectorConfig_Load(object sender, EventArgs e)
        {
            // CellType must be -1, 0 or 1 here; other values make the SelectedIndex setter throw
            // ArgumentOutOfRangeException, and -1 leaves OK disabled.
            comboBoxCellType.SelectedIndex = CellType;
            // The resource string is a format with the detector number as its argument.
            Text = string.Format(Properties.Resource.DetectorConfig_DetectorConfig_Title, DetectorNumber);
        }

        /// <summary>
        /// Keeps CellType in step with the combo, so the caller reads the choice back after the
        /// dialog closes. OK starts disabled and is enabled once a cell type is chosen.
        /// </summary>
        private void comboBoxCellType_SelectedIndexChanged(object sender, EventArgs e)
        {
            CellType = ((ComboBox)sender).SelectedIndex;
            buttonOK.Enabled = CellType > -1;
        }

        private void ClearProviders()
        {
            if (customControlsDictionary != null)
            {
                foreach (var customControl in customControlsDictionary.Values)
                {
                    customControl.ErrorProvider?.SetError(customControl.Control, "");
                }
                customControlsDictionary.Clear();
                customControlsDictionary = null;
            }
        }
    }
}
