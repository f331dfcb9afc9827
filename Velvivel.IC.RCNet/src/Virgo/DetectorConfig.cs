/*
 * Modal dialog for editing a conductivity detector's cell constant and thermostat setting. The
 * caller sets DetectorNumber, ConfigurationObject and starting values, shows the form and reads
 * CellConstant and Thermostat back afterwards. Load swaps out-of-range inputs for defaults and
 * shows them, and the change handlers then write each edit back. Thermostat stores a code from 1
 * to 7, not degrees.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.Virgo.Method;

namespace Velvivel.IC.RCNet.Virgo
{
    public partial class DetectorConfig : Form
    {
        public double CellConstant
        {
            get;
            set;
        }

        public int Thermostat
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

        /// <summary>
        /// Maps spinner degrees to the Thermostat code, e.g. 35 °C is code 4.
        /// </summary>
        private readonly Dictionary<int, int> thermostatSelection = new Dictionary<int, int>() { { 20, 1 }, { 25, 2 }, { 30, 3 }, { 35, 4 }, { 40, 5 }, { 45, 6 }, { 50, 7 } };

        private Dictionary<string, CustomControl> customControlsDictionary;

        public DetectorConfig()
        {
            InitializeComponent();
            ClearProviders();
        }

        private void DetectorConfig_Load(object sender, EventArgs e)
        {
            if (!thermostatSelection.ContainsValue(Thermostat))
            {
                // Code 5 is 40 °C, the spinner's designer default.
                Thermostat = 5;
            }

            numericUpDownThermostat.Value = thermostatSelection.First(item => item.Value == Thermostat).Key;

            // Out-of-range values, including an unset 0, fall back to 16.7.
            if (CellConstant < 13.0 || CellConstant > 21.0)
            {
                CellConstant = 16.7;
            }

            // Setting Text raises TextChanged, which validates the loaded value and enables OK; F1
            // formats with one decimal in the current culture.
            textBoxCellConstant.Text = CellConstant.ToString("F1", CultureInfo.CurrentCulture);
            Text = string.Format(Properties.Resource.DetectorConfig_DetectorConfig_Title, DetectorNumber);
        }

        /// <summary>
        /// Needs ConfigurationObject set before Load, whose Text assignment runs this handler. If
        /// validation passes but parsing fails, CellConstant and OK stay unchanged.
        /// </summary>
        private void textBoxCellConstant_TextChanged(object sender, EventArgs e)
        {
            ErrorProvider errorProvider = null;

            TextBox textBox = sender as TextBox;
            if (textBox != null && ConfigurationObject.ValidateValueFromGUI(textBox, "Detector" +  DetectorNumber + "CellConstant", textBox.Text, TypeValue.Float, out errorProvider, "", ""))
            {
                if (double.TryParse(Misc.ReplaceDecimalPoint(textBox.Text), out double value))
                {
                    CellConstant = value;
                    buttonOK.Enabled = true;
                }
            }
            else
            {
                AddCustomControl((TextBox)sender, errorProvider);
                buttonOK.Enabled = false;
            }
        }

        /// <summary>
        /// E.g. a spinner value of 35 becomes key 35 and Thermostat 4.
        /// </summary>
        private void numericUpDownThermostat_ValueChanged(object sender, EventArgs e)
        {
            var value = sender is NumericUpDown nudSender
                ? nudSender.Value.ToString(CultureInfo.InvariantCulture)
                : null;

            if (value == null)
            {
                throw new InvalidOperationException();
            }

            var key = int.Parse(value);
            Thermostat = thermostatSelection[key];
        }

        /// <summary>
        /// Keeps only the first entry per control name.
        /// </summary>
        private void AddCustomControl(System.Windows.Forms.Control control, ErrorProvider errorProvider)
        {
            if (customControlsDictionary == null)
            {
                customControlsDictionary = new Dictionary<string, CustomControl>();
            }

            if (!customControlsDictionary.ContainsKey(control.Name))
            {
                customControlsDictionary.Add(control.Name, new CustomControl(control, errorProvider));
            }
        }

        /// <summary>
        /// Clears each recorded control's error mark and drops the dictionary; nothing is recorded
        /// yet when the constructor calls it.
        /// </summary>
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
