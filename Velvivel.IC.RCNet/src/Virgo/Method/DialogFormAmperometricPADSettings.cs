using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velvivel.IC.Method.Instruments.Modules;
using Velvivel.IC.RCNet.Helper;

namespace Velvivel.IC.RCNet.Virgo.Method
{
    /// <summary>
    /// Dialog form for setting up amperometric PAD mode: the current range and the potential
    /// profile (one row per step, duration in ms and potential in V).
    /// </summary>
    public class DialogFormAmperometricPADSettings : DialogFormBase
    {
        private readonly AmperometricDetectorDataObject myAmperometricDetector;

        /// <summary>
        /// The PAD settings copy taken before the bindings write edits into the settings.
        /// </summary>
        private readonly PADSettings myOldPADSettings;

        private readonly ComboBox comboBoxRange = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };

        public DialogFormAmperometricPADSettings(INotifyPropertyChanged dataSource)
        {
            myAmperometricDetector = dataSource as AmperometricDetectorDataObject;
            if (myAmperometricDetector != null)
            {
                myOldPADSettings = Misc.Clone<PADSettings>(myAmperometricDetector.PADSettings);
            }

            Text = "Setup PAD Mode";
            var layout = AmperometricProfileLayout.Create(this, "Range", comboBoxRange, myAmperometricDetector?.PADSettings.Profile, buttonCancel_Click);
            Controls.Add(layout);

            SetSelectionBindingEx(comboBoxRange, "SelectedValue", myAmperometricDetector.PADSettings, "Range", PADSettings.GetRangeSelection());
        }

        /// <summary>
        /// Bound edits are already in PADSettings, so Cancel puts a fresh copy of the snapshot back.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            myAmperometricDetector.PADSettings = Misc.Clone<PADSettings>(myOldPADSettings);
        }
    }

    /// <summary>
    /// Layout shared by the PAD and FlexIPAD dialogs: labelled fields on top, the profile grid
    /// below and OK/Cancel at the bottom. OK keeps the edits; Cancel calls the given handler.
    /// </summary>
    internal static class AmperometricProfileLayout
    {
        internal static TableLayoutPanel Create(Form form, string firstLabel, System.Windows.Forms.Control firstField, IBindingList profile, EventHandler cancel, params object[] moreLabelsAndFields)
        {
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            AddRow(table, firstLabel, firstField);
            for (var i = 0; i + 1 < moreLabelsAndFields.Length; i += 2)
            {
                AddRow(table, (string)moreLabelsAndFields[i], (System.Windows.Forms.Control)moreLabelsAndFields[i + 1]);
            }

            var grid = new DataGridView { Dock = DockStyle.Fill, DataSource = profile, MinimumSize = new Size(300, 150) };
            table.Controls.Add(grid);
            table.SetColumnSpan(grid, 2);

            var buttonOK = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var buttonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            buttonCancel.Click += cancel;
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill };
            buttons.Controls.Add(buttonCancel);
            buttons.Controls.Add(buttonOK);
            table.Controls.Add(buttons);
            table.SetColumnSpan(buttons, 2);

            form.AcceptButton = buttonOK;
            form.CancelButton = buttonCancel;
            form.ControlBox = false;
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.ClientSize = new Size(360, 300);
            return table;
        }

        private static void AddRow(TableLayoutPanel table, string label, System.Windows.Forms.Control field)
        {
            table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            field.Dock = DockStyle.Fill;
            table.Controls.Add(field);
        }
    }
}
