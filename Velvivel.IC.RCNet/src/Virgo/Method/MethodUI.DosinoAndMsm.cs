/*
 * Keeps the method editor's dosino and MSM data in step with the instrument configuration and the
 * form controls. UpdateDosinoCollection adds a Dosino to configDataObject.Dosinos for each MSB
 * device of type "800" whose index is not yet listed. The Update helpers set Active,
 * PartOfTimeProgram and dose-in gradient flags on methodDataObject. For each of the two MSM
 * panels, Initialize stores the Msm in the msm1 or msm2 field, fills the dosing-device combo
 * through FillDosingDevices and binds the text boxes, combos and check box to that Msm. The
 * SelectedIndexChanged handler restores a lost selection and shows or hides the solution groups.
 */
using System;
using System.Collections.Generic;
using Velvivel.IC.RCNet.Helper;
using Agilent.RapidControl.UI.MethodInterfaces;
using System.Windows;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using System.Xml.XPath;



namespace Velvivel.IC.RCNet.Virgo.Method
{
    using Velvivel.IC.Method.Instruments.MSBDevices;
    using Velvivel.IC.Method.Instruments.Modules;
    using Velvivel.IC.RCNet.Helper;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Linq;
    using System.Windows;
    using System.Xml.Serialization;

    /// <summary>
    /// RC.Net based Method User Interface (UI) module
    ///
    /// Automatic methods editor...
    ///
    /// </summary>
    public partial class MethodUI : WinFormsControlBase, IRCUIMethodModifyState, IRCUIMethodResolution, IRCUIMethodControl
    {
        #region Private methods

        #region Dosino

        /// <summary>
        /// Updates the dosino collection.
        /// </summary>
        private void UpdateDosinoCollection()
        {
            Debug.Log(1, string.Empty);

            // The null-conditional check returns without changes when either Instrument or its
            // MsbDevices list is null.
            if (configDataObject.Instrument?.MsbDevices == null)
                return;

            foreach (var msbDevice in configDataObject.Instrument.MsbDevices)
            {
                // Only MSB devices of type "800" get a dosino entry; every other type is skipped.
                if (msbDevice.Type == "800")
                {
                    // Matching is by Index alone, so an existing dosino for that index is kept as
                    // it is, even if its serial or volume differ, and no index is added twice.
                    var dosino = configDataObject.Dosinos.Find(dos => (dos.Index == msbDevice.Index));
                    if (dosino == null)
                    {
                        // The type passed in is always "800", and firmware reply type and
                        // description come from the static instrument configuration. int.Parse
                        // throws a FormatException if Volume is not an integer string, and nothing
                        // here catches it.
                        dosino = Velvivel.IC.Method.Instruments.MSBDevices.Dosino.CreateNew(
                            0,
                            staticInstrumentConfiguration.FirmwareReplyType,
                            msbDevice.DeviceId,
                            msbDevice.Index,
                            staticInstrumentConfiguration.FullDescription,
                            msbDevice.Serial,
                            "800",
                            int.Parse(msbDevice.Volume));

                        configDataObject.Dosinos.Add(dosino);
                    }
                }
            }
        }
        #endregion


        /// <summary>
        /// The index is a zero-based pump position, while DoseInData.Pumps holds one-based pump
        /// numbers. For example, index 1 matches entries equal to 2. Each matching entry i gets
        /// DoseInGradientData[i].Active copied from Pumps[1].PumpOn. Nothing changes unless the
        /// gradient data and the Pumps list both have more than index entries.
        /// </summary>
        private void UpdateDoseInGradientSettings(int index)
        {
            if ((methodDataObject.DoseIn?.DoseInData?.DoseInGradientData != null) &&
                (methodDataObject.DoseIn.DoseInData.DoseInGradientData.Count > index) &&
                (methodDataObject.Pumps.Count > index))
            {
                // If DoseInData.Pumps is null, the lifted comparison with a null count is false,
                // so the loop body never runs.
                for (int i = 0; i < methodDataObject.DoseIn?.DoseInData.Pumps?.Count; i++)
                {
                    if (methodDataObject.DoseIn.DoseInData.Pumps[i] == index + 1)
                    {
                        methodDataObject.DoseIn.DoseInData.DoseInGradientData[i].Active = methodDataObject.Pumps[index].PumpOn;
                    }
                }
            }
        }

        /// <summary>
        /// Sets both flags on the first device whose MsbDevice.Index equals index. A device with
        /// that index must exist, because Find returns null otherwise and the assignment throws.
        /// </summary>
        private void UpdateMsbDeviceActiveStatus(int index)
        {
            methodDataObject.MSBDevices.Find(t => t.MsbDevice.Index == index).Active = true;
            methodDataObject.MSBDevices.Find(t => t.MsbDevice.Index == index).PartOfTimeProgram = true;
        }
        /// <summary>
        /// Marks every MSB device of the given type; if no device has that type, nothing is
        /// changed.
        /// </summary>
        private void UpdateMsbDeviceActiveStatus(string type)
        {
            var msbDevices = methodDataObject.MSBDevices.FindAll(msb => msb.MsbDevice.Type == type);
            foreach (var item in msbDevices)
            {
                item.Active = true;
                item.PartOfTimeProgram = true;
            }
        }

        /// <summary>
        /// Clears PartOfTimeProgram on every module list, the single gradient pump and every MSB
        /// device. GradientPump is used without a null check, so it must be set before this call.
        /// </summary>
        private void UpdateTimeProgramState()
        {
            foreach (var suppressor in methodDataObject.Co2Suppressors)
            {
                suppressor.PartOfTimeProgram = false;
            }
            foreach (var detector in methodDataObject.ConductivityDetectors)
            {
                detector.PartOfTimeProgram = false;
            }
            foreach (var degasser in methodDataObject.Degassers)
            {
                degasser.PartOfTimeProgram = false;
            }
            foreach (var injector in methodDataObject.Injectors)
            {
                injector.PartOfTimeProgram = false;
            }
            foreach (var pump in methodDataObject.PeristalticPumps)
            {
                pump.PartOfTimeProgram = false;
            }
            foreach (var pump in methodDataObject.Pumps)
            {
                pump.PartOfTimeProgram = false;
            }
            methodDataObject.GradientPump.PartOfTimeProgram = false;
            foreach (var msm in methodDataObject.Suppressors)
            {
                msm.PartOfTimeProgram = false ;
            }
            foreach (var msb in methodDataObject.MSBDevices)
            {
                msb.PartOfTimeProgram = false;
            }
        }


        #region MSM 1 Methods

        #region Control event

        /// <summary>
        /// Only the enabled state follows the check box; visibility of this group is set by the
        /// device combo handler and by InitializeMsm1.
        /// </summary>
        private void CheckBoxSolution2ActiveMSM1_CheckStateChanged(object sender, EventArgs e)
        {
            groupBoxSolution2MSM1.Enabled = checkBoxSolution2ActiveMSM1.Checked;
        }

        #endregion Control event

        #region Selection changed event

        /// <summary>
        /// Runs when the MSM 1 dosing-device selection changes, including changes made by this
        /// handler itself.
        /// </summary>
        private void ComboBoxDosingDeviceMSM1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An empty combo has nothing to select or show.
            if (comboBoxDosingDeviceMSM1.Items.Count == 0)
                return;

            // With items present but no selection, the selection is rebuilt from
            // msm1.DosingDevice.
            if (comboBoxDosingDeviceMSM1.Items.Count > 0 && comboBoxDosingDeviceMSM1.SelectedItem == null)
            {
                if (msm1.DosingDevice == null)
                {
                    // No device in the model selects the first entry. Setting SelectedIndex from
                    // -1 to 0 raises this event again, and that second pass updates visibility.
                    comboBoxDosingDeviceMSM1.SelectedIndex = 0;
                    return;
                }
                else
                {
                    // The first entry stays selected if no item's serial number matches.
                    int selectableIndex = 0;

                    for (int idx = 0; idx < comboBoxDosingDeviceMSM1.Items.Count; idx++)
                    {
                        // The cast requires every item to be a KeyValuePair<string, Dosino>;
                        // entries with a null Value are skipped.
                        var selectableItem = (KeyValuePair<string, Dosino>)comboBoxDosingDeviceMSM1.Items[idx];

                        if (selectableItem.Value == null)
                            continue;

                        // Items are matched by serial number, not by reference or index, so a
                        // different Dosino instance with the same serial still counts as the
                        // device.
                        if (selectableItem.Value.SerialNumber != msm1.DosingDevice.SerialNumber)
                            continue;

                        selectableIndex = idx;

                        break;
                    }

                    comboBoxDosingDeviceMSM1.SelectedIndex = selectableIndex;
                }
            }

            // Index 0 is treated as "no device", so the solution groups and the solution-2 check
            // box show only for a later entry. The regeneration group is left unchanged here.
            groupBoxSolution1MSM1.Visible = comboBoxDosingDeviceMSM1.SelectedIndex > 0;
            groupBoxSolution2MSM1.Visible = comboBoxDosingDeviceMSM1.SelectedIndex > 0;
            checkBoxSolution2ActiveMSM1.Visible = comboBoxDosingDeviceMSM1.SelectedIndex > 0;
        }

        #endregion Selection changed event


        private void FillDosingDevicesMSM1()
        {
            try
            {
                // When the Msm has no dosino list, the combo is not rebound and keeps its previous
                // items.
                if (msm1.Dosinos == null)
                {
                    return;
                }

                Dictionary<string, Dosino> dosinos = new Dictionary<string, Dosino>();

                // The null-valued entry lets the combo offer "no device", and it is added before
                // any dosino.
                dosinos.Add("not defined", null);

                foreach (var dosino in msm1.Dosinos)
                {
                    if (string.IsNullOrEmpty(dosino.InstrumentType))
                    {
                        // Labels are one-based, so a dosino with Index 0 becomes "Dosino 1".
                        string keyString = string.Format("Dosino {0}", dosino.Index + 1);

                        // Only the first dosino for each label is kept, which stops Dictionary.Add
                        // from throwing on a repeated index.
                        if (!dosinos.ContainsKey(keyString))
                        {
                            dosinos.Add(keyString, dosino);
                        }
                    }
                    else
                    {
                        string keyString = string.Format("Dosino {0}", dosino.Index + 1);

                        if (!dosinos.ContainsKey(keyString))
                        {
                            dosinos.Add(keyString, dosino);
                        }
                    }
                }

                // Binds the combo's SelectedValue to msm1.DosingDevice, using the dictionary as
                // the list of choices.
                SetSelectionBindingDosino(comboBoxDosingDeviceMSM1, "SelectedValue", msm1, "DosingDevice", dosinos);
            }
            catch (Exception ex)
            {
                // Any exception while filling is logged and not rethrown, so the panel still
                // loads.
                Debug.LogErrorFormat(1, "{0}", ex);
            }
        }

        private void InitializeMsm1(INotifyPropertyChanged dataSource)
        {
            groupBoxDosinoRegenerationMSM1.Visible = false;

            // Any data source that is not an Msm, including null, is replaced by a new default
            // Msm, so msm1 is never null after this line.
            msm1 = dataSource as Msm ?? new Msm();

            groupBoxSolution1MSM1.Visible = false;
            groupBoxSolution2MSM1.Visible = false;
            checkBoxSolution2ActiveMSM1.Visible = false;

            // Visibility here follows whether the model already has a dosing device; afterwards,
            // the combo handler sets it from the selected index.
            groupBoxDosinoRegenerationMSM1.Visible = (msm1.DosingDevice != null);
            groupBoxSolution1MSM1.Visible = (msm1.DosingDevice != null);
            groupBoxSolution2MSM1.Visible = (msm1.DosingDevice != null);
            checkBoxSolution2ActiveMSM1.Visible = (msm1.DosingDevice != null);

            //read dosino devices
            FillDosingDevicesMSM1();

            // The device combo shows the bound device but cannot be changed from this panel.
            comboBoxDosingDeviceMSM1.Enabled = false;

            // The format strings show volume and rate with two decimals and time with one; for
            // example, 1.5 is shown as "1.50" and "1.5".
            SetNumberBinding(textBoxDosingVolumeSolution1MSM1, "Text", msm1, "DosingVolumeSolution1", "F2");
            SetNumberBinding(textBoxDosingTimeSolution1MSM1, "Text", msm1, "DosingTimeSolution1", "F1");
            SetNumberBinding(textBoxDosingRateSolution1MSM1, "Text", msm1, "DosingRateSolution1", "F2");

            SetSelectionBinding<Msm.DosinoPort>(comboBoxDosingPortSolution1MSM1, "SelectedValue", msm1, "DosingPortSolution1");
            // Setting SelectedValue right after binding makes the combo show the model's current
            // port at once.
            comboBoxDosingPortSolution1MSM1.SelectedValue = msm1.DosingPortSolution1;

            SetSelectionBinding<Msm.DosinoPort>(comboBoxFillPortSolution1MSM1, "SelectedValue", msm1, "FillPortSolution1");
            comboBoxFillPortSolution1MSM1.SelectedValue = msm1.FillPortSolution1;

            groupBoxSolution1MSM1.Enabled = true;

            SetBooleanBinding(checkBoxSolution2ActiveMSM1, "Checked", msm1, "Solution2Active");
            checkBoxSolution2ActiveMSM1.Checked = msm1.Solution2Active;

            SetNumberBinding(textBoxDosingVolumeSolution2MSM1, "Text", msm1, "DosingVolumeSolution2", "F2");
            SetNumberBinding(textBoxDosingTimeSolution2MSM1, "Text", msm1, "DosingTimeSolution2", "F1");
            SetNumberBinding(textBoxDosingRateSolution2MSM1, "Text", msm1, "DosingRateSolution2", "F2");

            SetSelectionBinding<Msm.DosinoPort>(comboBoxDosingPortSolution2MSM1, "SelectedValue", msm1, "DosingPortSolution2");
            comboBoxDosingPortSolution2MSM1.SelectedValue = msm1.DosingPortSolution2;

            SetSelectionBinding<Msm.DosinoPort>(comboBoxFillPortSolution2MSM1, "SelectedValue", msm1, "FillPortSolution2");
            comboBoxFillPortSolution2MSM1.SelectedValue = msm1.FillPortSolution2;

            // Solution 2 fields can be edited only while solution 2 is active, which matches the
            // check-box handler.
            groupBoxSolution2MSM1.Enabled = checkBoxSolution2ActiveMSM1.Checked;
        }

        #endregion MSM 1 Methods

        #region MSM 2 Methods

        #region Control event

        /// <summary>
        /// Same rule as for MSM 1: enabled follows the check box, and visibility is set elsewhere.
        /// </summary>
        private void CheckBoxSolution2ActiveMSM2_CheckStateChanged(object sender, EventArgs e)
        {
            groupBoxSolution2MSM2.Enabled = checkBoxSolution2ActiveMSM2.Checked;
        }

        #endregion Control event

        #region Selection changed event

        /// <summary>
        /// Works like the MSM 1 handler, but uses msm2 and the MSM 2 controls.
        /// </summary>
        private void ComboBoxDosingDeviceMSM2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxDosingDeviceMSM2.Items.Count == 0)
                return;

            if (comboBoxDosingDeviceMSM2.Items.Count > 0 && comboBoxDosingDeviceMSM2.SelectedItem == null)
            {
                if (msm2.DosingDevice == null)
                {
                    // Selecting index 0 raises this event again, and that pass updates visibility.
                    comboBoxDosingDeviceMSM2.SelectedIndex = 0;
                    return;
                }
                else
                {
                    int selectableIndex = 0;

                    for (int idx = 0; idx < comboBoxDosingDeviceMSM2.Items.Count; idx++)
                    {
                        var selectableItem = (KeyValuePair<string, Dosino>)comboBoxDosingDeviceMSM2.Items[idx];

                        if (selectableItem.Value == null)
                            continue;

                        // Items are matched on serial number; if none matches, the first entry
                        // stays selected.
                        if (selectableItem.Value.SerialNumber != msm2.DosingDevice.SerialNumber)
                            continue;

                        selectableIndex = idx;

                        break;
                    }

                    comboBoxDosingDeviceMSM2.SelectedIndex = selectableIndex;
                }
            }

            // Only a selection after the first entry counts as a chosen device.
            groupBoxSolution1MSM2.Visible = comboBoxDosingDeviceMSM2.SelectedIndex > 0;
            groupBoxSolution2MSM2.Visible = comboBoxDosingDeviceMSM2.SelectedIndex > 0;
            checkBoxSolution2ActiveMSM2.Visible = comboBoxDosingDeviceMSM2.SelectedIndex > 0;
        }

        #endregion Selection changed event


        /// <summary>
        /// Builds the same one-based "Dosino n" choice list as for MSM 1, from msm2.Dosinos.
        /// </summary>
        private void FillDosingDevicesMSM2()
        {
            try
            {
                if (msm2.Dosinos == null)
                {
                    return;
                }

                Dictionary<string, Dosino> dosinos = new Dictionary<string, Dosino>();

                // The null "not defined" entry is added first, so it is available as the "no
                // device" choice.
                dosinos.Add("not defined", null);

                foreach (var dosino in msm2.Dosinos)
                {
                    if (string.IsNullOrEmpty(dosino.InstrumentType))
                    {
                        string keyString = string.Format("Dosino {0}", dosino.Index + 1);

                        if (!dosinos.ContainsKey(keyString))
                        {
                            dosinos.Add(keyString, dosino);
                        }
                    }
                    else
                    {
                        string keyString = string.Format("Dosino {0}", dosino.Index + 1);

                        // Later dosinos with an already used label are dropped.
                        if (!dosinos.ContainsKey(keyString))
                        {
                            dosinos.Add(keyString, dosino);
                        }
                    }
                }

                SetSelectionBindingDosino(comboBoxDosingDeviceMSM2, "SelectedValue", msm2, "DosingDevice", dosinos);
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown.
                Debug.LogErrorFormat(1, "{0}", ex);
            }
        }

        private void InitializeMsm2(INotifyPropertyChanged dataSource)
        {
            groupBoxDosinoRegenerationMSM2.Visible = false;

            // A data source that is not an Msm gives a new default Msm.
            msm2 = dataSource as Msm ?? new Msm();

            groupBoxSolution1MSM2.Visible = false;
            groupBoxSolution2MSM2.Visible = false;
            checkBoxSolution2ActiveMSM2.Visible = false;

            // Initial visibility depends on whether msm2 already has a dosing device.
            groupBoxDosinoRegenerationMSM2.Visible = (msm2.DosingDevice != null);
            groupBoxSolution1MSM2.Visible = (msm2.DosingDevice != null);
            groupBoxSolution2MSM2.Visible = (msm2.DosingDevice != null);
            checkBoxSolution2ActiveMSM2.Visible = (msm2.DosingDevice != null);

            //read dosino devices
            FillDosingDevicesMSM2();

            // The MSM 2 device combo is also shown read-only.
            comboBoxDosingDeviceMSM2.Enabled = false;
            SetNumberBinding(textBoxDosingVolumeSolution1MSM2, "Text", msm2, "DosingVolumeSolution1", "F2");
            SetNumberBinding(textBoxDosingTimeSolution1MSM2, "Text", msm2, "DosingTimeSolution1", "F1");
            SetNumberBinding(textBoxDosingRateSolution1MSM2, "Text", msm2, "DosingRateSolution1", "F2");

            SetSelectionBinding<Msm.DosinoPort>(comboBoxDosingPortSolution1MSM2, "SelectedValue", msm2, "DosingPortSolution1");
            // Assigning SelectedValue after binding shows the current port straight away.
            comboBoxDosingPortSolution1MSM2.SelectedValue = msm2.DosingPortSolution1;

            SetSelectionBinding<Msm.DosinoPort>(comboBoxFillPortSolution1MSM2, "SelectedValue", msm2, "FillPortSolution1");
            comboBoxFillPortSolution1MSM2.SelectedValue = msm2.FillPortSolution1;

            groupBoxSolution1MSM2.Enabled = true;

            SetBooleanBinding(checkBoxSolution2ActiveMSM2, "Checked", msm2, "Solution2Active");
            checkBoxSolution2ActiveMSM2.Checked = msm2.Solution2Active;

            SetNumberBinding(textBoxDosingVolumeSolution2MSM2, "Text", msm2, "DosingVolumeSolution2", "F2");
            SetNumberBinding(textBoxDosingTimeSolution2MSM2, "Text", msm2, "DosingTimeSolution2", "F1");
            SetNumberBinding(textBoxDosingRateSolution2MSM2, "Text", msm2, "DosingRateSolution2", "F2");

            SetSelectionBinding<Msm.DosinoPort>(comboBoxDosingPortSolution2MSM2, "SelectedValue", msm2, "DosingPortSolution2");
            comboBoxDosingPortSolution2MSM2.SelectedValue = msm2.DosingPortSolution2;

            SetSelectionBinding<Msm.DosinoPort>(comboBoxFillPortSolution2MSM2, "SelectedValue", msm2, "FillPortSolution2");
            comboBoxFillPortSolution2MSM2.SelectedValue = msm2.FillPortSolution2;

            // The solution 2 group starts enabled only if solution 2 is active.
            groupBoxSolution2MSM2.Enabled = checkBoxSolution2ActiveMSM2.Checked;
        }

        #endregion MSM 2 Methods

        #endregion Private methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are released, and only when called with disposing true.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base class is always asked to dispose, whatever the value of disposing.
            base.Dispose(disposing);
        }
    }
}
