using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Velvivel.IC.Method.Instruments.Modules;
using Velvivel.IC.RCNet.Helper;

namespace Velvivel.IC.RCNet.Virgo.Method
{
    /// <summary>
    /// Dialog form for setting up amperometric FlexIPAD mode: the current range, the measuring
    /// window (start and end in ms) and the potential profile (duration in ms, start and end
    /// potential in V per step).
    /// </summary>
    public class DialogFormAmperometricFlexiPADSettings : DialogFormBase
    {
        private readonly AmperometricDetectorDataObject myAmperometricDetector;

        /// <summary>
        /// The FlexIPAD settings copy taken before the bindings write edits into the settings.
        /// </summary>
        private readonly FlexIPADSettings myOldFlexIPADSettings;

        private readonly ComboBox comboBoxRange = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly TextBox textBoxStart = new TextBox();
        private readonly TextBox textBoxEnd = new TextBox();

        public DialogFormAmperometricFlexiPADSettings(INotifyPropertyChanged dataSource)
        {
            myAmperometricDetector = dataSource as AmperometricDetectorDataObject;
            if (myAmperometricDetector != null)
            {
                myOldFlexIPADSettings = Misc.Clone<FlexIPADSettings>(myAmperometricDetector.FlexIPADSettings);
            }

            Text = "Setup FlexIPAD Mode";
            var settings = myAmperometricDetector?.FlexIPADSettings;
            Controls.Add(AmperometricProfileLayout.Create(this, "Range", comboBoxRange, settings?.Profile, buttonCancel_Click,
                "Start [ms]", textBoxStart, "End [ms]", textBoxEnd));

            // The range codes are 0 to 4; their labels come from the settings themselves.
            var ranges = new Dictionary<string, int>();
            for (var code = 0; code <= 4; code++)
            {
                ranges.Add(new FlexIPADSettings { Range = code }.RangeDescription, code);
            }
            SetSelectionBindingEx(comboBoxRange, "SelectedValue", settings, "Range", ranges);
            SetNumberBinding(textBoxStart, "Text", settings, "Start", "D");
            SetNumberBinding(textBoxEnd, "Text", settings, "End", "D");
        }

        /// <summary>
        /// Bound edits are already in FlexIPADSettings, so Cancel puts a fresh copy of the snapshot
        /// back.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            myAmperometricDetector.FlexIPADSettings = Misc.Clone<FlexIPADSettings>(myOldFlexIPADSettings);
        }
    }
}
