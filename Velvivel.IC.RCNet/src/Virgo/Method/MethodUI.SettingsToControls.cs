/*
 * This part of MethodUI moves method settings between a MethodDataObject and the WinForms and
 * Infragistics controls, and works out whether the user has edited them. The Set...MethodSettings
 * helpers write each module's stored values into controls as current-culture text, check states
 * and combo indexes. Some of them also fill in missing regeneration and dose-in data from the
 * instrument configuration XML, or rewrite fields of methodDataObject. MethodChanged is the shared
 * change handler: it validates the sender, compares the controls with methodDataObject, folds in
 * RegenerationValuesChanged, then updates isDirty through SetDirty and isMethodValid through
 * SetMethodValid. The count helpers add up named modules across the base configuration and its
 * extension modules.
 */
using Agilent.RapidControl.UI.MethodInterfaces;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Velvivel.IC.Method;
using Velvivel.IC.RCNet.Generic;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.Virgo.DoseIn;
using Velvivel.IC.RCNet.Virgo.Gradient;
using Velvivel.IC.RCNet.Virgo.Regeneration;
using System;
using System.Drawing.Design;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace Velvivel.IC.RCNet.Virgo.Method
{
    public partial class MethodUI : WinFormsControlBase, IRCUIMethodModifyState, IRCUIMethodResolution, IRCUIMethodControl
    {
        #region EventHandling

        /// <summary>
        /// Shared handler for control edits. Each tolerance test reports a change only above its
        /// threshold: 0.0001 for flows, temperature coefficients and the column heater temperature,
        /// 0.001 for pressures, and 0.01 for post and recording time. Integer fields must match
        /// exactly. For example, flow text 1.00005 against a stored 1.0 differs by 0.00005, so it
        /// counts as unchanged. Eluent percentages are compared as strings against the stored
        /// value's ToString. Text "50.0" against a stored 50 therefore counts as a change, while an
        /// empty box is skipped.
        /// </summary>
        private void MethodChanged(object sender, EventArgs e)
        {
            Debug.Log(1, string.Format(@"sender={0}", sender));
            // When suppressChangeEvent is set, nothing below runs: no validation, no comparison
            // and no SetDirty. Control still falls through to SetMethodValid(true) and
            // EnableDisableControls.
            if (!suppressChangeEvent)
            {
                // A TextBox sender is validated first. A sender that fails validation marks the
                // method invalid and returns before the comparison, so the dirty flag keeps its
                // previous value.
                var numericControl = sender as TextBox;
                // Only text inputs are validated. Check boxes, combo boxes and other senders go
                // straight to the comparison.
                if (null != numericControl)
                {
                    if (!ValidateValue(numericControl, numericControl.Text))
                    {
                        SetMethodValid(false);
                        return;
                    }
                }
                else
                {
                    // This is reached only when the sender is not a TextBox, so each sender gets
                    // at most one validation call.
                    var ultraTextEditor = sender as UltraTextEditor;
                    if (null != ultraTextEditor)
                    {
                        if (!ValidateValue(ultraTextEditor, ultraTextEditor.Text))
                        {
                            SetMethodValid(false);
                            return;
                        }
                    }
                }

                // Every field is parsed with double.Parse or int.Parse using the current culture,
                // because the setters write the text with CultureInfo.CurrentCulture. The two
                // sides stay round-trippable only while both use the same culture. The parsing is
                // only reached once the sender passed ValidateValue. Text that still fails to
                // parse in another field throws here.
                bool change = ((checkBoxPump1On.Checked != methodDataObject.Pumps[0].PumpOn) ||
                                (checkBoxPump2On.Checked != methodDataObject.Pumps[1].PumpOn) ||
                                (checkBoxPump3On.Checked != methodDataObject.Pumps[2].PumpOn) ||
                                (checkBoxPump4On.Checked != methodDataObject.Pumps[3].PumpOn) ||
                                (Math.Abs(double.Parse(textBoxPump1Flow.Text) - methodDataObject.Pumps[0].PumpFlow) > 0.0001) ||
                                (Math.Abs(double.Parse(textBoxPump2Flow.Text) - methodDataObject.Pumps[1].PumpFlow) > 0.0001) ||
                                (Math.Abs(double.Parse(textBoxPump3Flow.Text) - methodDataObject.Pumps[2].PumpFlow) > 0.0001) ||
                                (Math.Abs(double.Parse(textBoxPump4Flow.Text) - methodDataObject.Pumps[3].PumpFlow) > 0.0001) ||
                                (Math.Abs(double.Parse(textBoxPump1PMin.Text) - methodDataObject.Pumps[0].PumpPMinMPa) > 0.001) ||
                                (Math.Abs(double.Parse(textBoxPump2PMin.Text) - methodDataObject.Pumps[1].PumpPMinMPa) > 0.001) ||
                                (Math.Abs(double.Parse(textBoxPump3PMin.Text) - methodDataObject.Pumps[2].PumpPMinMPa) > 0.001) ||
                                (Math.Abs(double.Parse(textBoxPump4PMin.Text) - methodDataObject.Pumps[3].PumpPMinMPa) > 0.001) ||
                                (Math.Abs(double.Parse(textBoxPump1PMax.Text) - methodDataObject.Pumps[0].PumpPMaxMPa) > 0.001) ||
                                (Math.Abs(double.Parse(textBoxPump2PMax.Text) - methodDataObject.Pumps[1].PumpPMaxMPa) > 0.001) ||
                                (Math.Abs(double.Parse(textBoxPump3PMax.Text) - methodDataObject.Pumps[2].PumpPMaxMPa) > 0.001) ||
                                (Math.Abs(double.Parse(textBoxPump4PMax.Text) - methodDataObject.Pumps[3].PumpPMaxMPa) > 0.001) ||
                                (int.Parse(textBoxPump1StartTime.Text) != methodDataObject.Pumps[0].PumpStartTime) ||
                                (int.Parse(textBoxPump2StartTime.Text) != methodDataObject.Pumps[1].PumpStartTime) ||
                                (int.Parse(textBoxPump3StartTime.Text) != methodDataObject.Pumps[2].PumpStartTime) ||
                                (int.Parse(textBoxPump4StartTime.Text) != methodDataObject.Pumps[3].PumpStartTime) ||
                                (checkBoxGradientPumpOn.Checked != methodDataObject.GradientPump.Active) ||
                                (Math.Abs(double.Parse(textBoxGradientPumpFlow.Text) - methodDataObject.GradientPump.PumpFlow) > 0.0001) ||
                                (Math.Abs(double.Parse(textBoxGradientPumpPMin.Text) - methodDataObject.GradientPump.PumpPMinMPa) > 0.001) ||
                                (Math.Abs(double.Parse(textBoxGradientPumpPMax.Text) - methodDataObject.GradientPump.PumpPMaxMPa) > 0.001) ||
                                (int.Parse(textBoxGradientPumpStartTime.Text) != methodDataObject.GradientPump.PumpStartTime) ||
                                (!string.IsNullOrEmpty(textBoxEluentAPercentage.Text) && (textBoxEluentAPercentage.Text != methodDataObject.GradientPump.GradientData.Gradient.EluentAStartPercentage.ToString())) ||
                                (!string.IsNullOrEmpty(textBoxEluentBPercentage.Text) && (textBoxEluentBPercentage.Text != methodDataObject.GradientPump.GradientData.Gradient.EluentBStartPercentage.ToString())) ||
                                (!string.IsNullOrEmpty(textBoxEluentCPercentage.Text) && (textBoxEluentCPercentage.Text != methodDataObject.GradientPump.GradientData.Gradient.EluentCStartPercentage.ToString())) ||
                                (!string.IsNullOrEmpty(textBoxEluentDPercentage.Text) && (textBoxEluentDPercentage.Text != methodDataObject.GradientPump.GradientData.Gradient.EluentDStartPercentage.ToString())) ||
                                (int.Parse(ultraTextEditorMSM1Interval.Text) != methodDataObject.Suppressors[0].MSMAutoStepInterval) ||
                                (int.Parse(ultraTextEditorMSM2Interval.Text) != methodDataObject.Suppressors[1].MSMAutoStepInterval) ||
                                (ultraCheckEditorMSM1AutoStep.Checked != methodDataObject.Suppressors[0].MSMAutoStep) ||
                                (ultraCheckEditorMSM2AutoStep.Checked != methodDataObject.Suppressors[1].MSMAutoStep) ||
                                (comboBoxInjector1Position.SelectedIndex != methodDataObject.Injectors[0].InjectorPosition) ||
                                (comboBoxInjector2Position.SelectedIndex != methodDataObject.Injectors[1].InjectorPosition) ||
                                (comboBoxInjector3Position.SelectedIndex != methodDataObject.Injectors[2].InjectorPosition) ||
                                (comboBoxInjector4Position.SelectedIndex != methodDataObject.Injectors[3].InjectorPosition) ||
                                (checkBoxMCS1On.Checked != methodDataObject.Co2Suppressors[0].MCSOn) ||
                                (checkBoxMCS2On.Checked != methodDataObject.Co2Suppressors[1].MCSOn) ||
                                (checkBoxMCS3On.Checked != methodDataObject.Co2Suppressors[2].MCSOn) ||
                                (checkBoxMCS4On.Checked != methodDataObject.Co2Suppressors[3].MCSOn) ||
                                (checkBoxDegasser1On.Checked != methodDataObject.Degassers[0].DegasserOn) ||
                                (checkBoxDegasser2On.Checked != methodDataObject.Degassers[1].DegasserOn) ||
                                (checkBoxDegasser3On.Checked != methodDataObject.Degassers[2].DegasserOn) ||
                                (checkBoxDegasser4On.Checked != methodDataObject.Degassers[3].DegasserOn) ||
                                (checkBoxPerPump1On.Checked != methodDataObject.PeristalticPumps[0].PerPumpOn) ||
                                (checkBoxPerPump2On.Checked != methodDataObject.PeristalticPumps[1].PerPumpOn) ||
                                (checkBoxPerPump3On.Checked != methodDataObject.PeristalticPumps[2].PerPumpOn) ||
                                (checkBoxPerPump4On.Checked != methodDataObject.PeristalticPumps[3].PerPumpOn) ||
                                (Math.Abs(int.Parse(textBoxPerPump1Rate.Text) - methodDataObject.PeristalticPumps[0].PerPumpRate) > 0) ||
                                (Math.Abs(int.Parse(textBoxPerPump2Rate.Text) - methodDataObject.PeristalticPumps[1].PerPumpRate) > 0) ||
                                (Math.Abs(int.Parse(textBoxPerPump3Rate.Text) - methodDataObject.PeristalticPumps[2].PerPumpRate) > 0) ||
                                (Math.Abs(int.Parse(textBoxPerPump4Rate.Text) - methodDataObject.PeristalticPumps[3].PerPumpRate) > 0) ||
                                (Math.Abs(double.Parse(textBoxCondDetector1TempCoeeficient.Text) - methodDataObject.ConductivityDetectors[0].ConductivityDetectorTempCoefficient) > 0.0001) ||
                                (Math.Abs(double.Parse(textBoxCondDetector2TempCoeeficient.Text) - methodDataObject.ConductivityDetectors[1].ConductivityDetectorTempCoefficient) > 0.0001) ||
                                (comboBoxCondDetector1Polarity.SelectedIndex != methodDataObject.ConductivityDetectors[0].Polarity) ||
                                (comboBoxCondDetector2Polarity.SelectedIndex != methodDataObject.ConductivityDetectors[1].Polarity) ||
                                (checkBoxColumnHeaterOn.Checked != methodDataObject.Thermostat.ColumnHeaterOn) ||
                                (checkBoxColumnHeaterWaitForStableTemp.Checked != methodDataObject.Thermostat.ColumnHeaterWaitForStableTemp) ||
                                (Math.Abs(double.Parse(textBoxColumnHeaterTemp.Text) - methodDataObject.Thermostat.ColumnHeaterTemp) > 0.0001) ||
                                timeTableUI1.Dirty ||
                                (Math.Abs(double.Parse(textBoxPostTime.Text) - methodDataObject.PostTime) > 0.01) ||
                                (Math.Abs(double.Parse(textBoxRecordingTime.Text) - methodDataObject.RecordingTime) > 0.01) ||
                                (comboBoxCellState.SelectedIndex != methodDataObject.AmperometricDetector.AmperometricCellState) ||
                                (comboBoxMeasuringMode.SelectedIndex != methodDataObject.AmperometricDetector.AmperometricDetectorMeasuringMode) ||
                                (checkBoxMonitorTemperatureStability.Checked != methodDataObject.AmperometricDetector.AmperometricDetectorWaitForStableTemp) ||
                                (Math.Abs(int.Parse(textBoxCellTemperature.Text) - methodDataObject.AmperometricDetector.AmperometricDetectorTemp) > 0));

                // The regeneration check runs last and receives the result so far. It can only
                // raise that result when its group boxes are visible. A true result from here is
                // kept.
                change = RegenerationValuesChanged(change);
                // A false result clears the dirty state. Typing a value back to its stored value
                // therefore makes the method clean again, unless another field differs or
                // timeTableUI1 reports its own edits as Dirty.
                SetDirty(change);
            }
            // This runs both after a successful comparison and when suppressChangeEvent is set. In
            // the suppressed case the method is marked valid and the dirty state is left
            // untouched. Only the early returns above leave it invalid.
            SetMethodValid(true);
            // This runs on every call, including the suppressed path, so control enabling follows
            // the latest check states even when comparison is skipped.
            EnableDisableControls();
        }

        /// <summary>
        /// Compares the regeneration controls of up to two MSM modules with the stored regeneration
        /// data. Only visible group boxes are read, so hidden fields never count as changes. Once
        /// the flag is true, no further group is parsed. For example, if MethodChanged already
        /// passed true, the first block's OR keeps it true and every later block is skipped by its
        /// !changed test.
        /// </summary>
        private bool RegenerationValuesChanged(bool changed)
        {
            // Without regeneration data or MSM modules, the incoming change flag is returned as
            // is.
            if (methodDataObject.Regeneration?.RegenerationData?.MsmModules == null ||
                methodDataObject.Regeneration?.RegenerationData?.MsmModules.Count == 0)
            {
                return changed;
            }

            //SolutionF1
            if (groupBoxSolution1MSM1.Visible)
            {
                // Ports are stored one-based while the combo boxes are zero-based. That is why
                // each comparison subtracts 1. For example, stored port 3 must match SelectedIndex
                // 2.
                Velvivel.IC.Method.Instruments.Modules.Msm msm1 = methodDataObject.Regeneration.RegenerationData.MsmModules[0];

                // This ORs with the flag passed in from MethodChanged. Later blocks run only while
                // the flag is still false.
                changed = changed ||
                            (Math.Abs(double.Parse(textBoxDosingVolumeSolution1MSM1.Text) - msm1.DosingVolumeSolution1) > 0.001) ||
                            (Math.Abs(double.Parse(textBoxDosingTimeSolution1MSM1.Text) - msm1.DosingTimeSolution1) > 0.001) ||
                            (Math.Abs(double.Parse(textBoxDosingRateSolution1MSM1.Text) - msm1.DosingRateSolution1) > 0.001) ||
                            (comboBoxDosingPortSolution1MSM1.SelectedIndex - ((int)msm1.DosingPortSolution1 - 1) != 0) ||
                            (comboBoxFillPortSolution1MSM1.SelectedIndex - ((int)msm1.FillPortSolution1 - 1) != 0);
            }

            //SolutionF2
            if (groupBoxSolution2MSM1.Visible && !changed)
            {
                // Module 0 is read again here. Because this block runs only while changed is
                // false, the plain assignment cannot lose an earlier true.
                Velvivel.IC.Method.Instruments.Modules.Msm msm1 = methodDataObject.Regeneration.RegenerationData.MsmModules[0];

                // Unlike the solution 1 group, solution 2 also compares its Active check box, so
                // toggling it alone marks the method changed.
                changed = (checkBoxSolution2ActiveMSM1.Checked != msm1.Solution2Active) ||
                            (Math.Abs(double.Parse(textBoxDosingVolumeSolution2MSM1.Text) - msm1.DosingVolumeSolution2) > 0.001) ||
                            (Math.Abs(double.Parse(textBoxDosingTimeSolution2MSM1.Text) - msm1.DosingTimeSolution2) > 0.001) ||
                            (Math.Abs(double.Parse(textBoxDosingRateSolution2MSM1.Text) - msm1.DosingRateSolution2) > 0.001) ||
                            (comboBoxDosingPortSolution2MSM1.SelectedIndex - ((int)msm1.DosingPortSolution2 - 1) != 0) ||
                            (comboBoxFillPortSolution2MSM1.SelectedIndex - ((int)msm1.FillPortSolution2 - 1) != 0);
            }
            // A single MSM module ends the check here, so the MSM2 group boxes are never read and
            // MsmModules[1] is never indexed. The ?. chain yields null when data is missing, and
            // the comparison with null is false.
            if (methodDataObject.Regeneration?.RegenerationData?.MsmModules.Count < 2)
            {
                // With exactly one module, the result of the MSM1 blocks is final.
                return changed;
            }

            //SolutionF1
            if (groupBoxSolution1MSM2.Visible && !changed)
            {
                // The second module is taken by list position 1. SetMSMMethodSettings instead
                // chooses the controls by each module's Index property.
                Velvivel.IC.Method.Instruments.Modules.Msm msm2 = methodDataObject.Regeneration.RegenerationData.MsmModules[1];

                // Solution 1 for MSM2 mirrors the MSM1 block: three tolerance tests at 0.001 and
                // two port indexes shifted by 1.
                changed = (Math.Abs(double.Parse(textBoxDosingVolumeSolution1MSM2.Text) - msm2.DosingVolumeSolution1) > 0.001) ||
                            (Math.Abs(double.Parse(textBoxDosingTimeSolution1MSM2.Text) - msm2.DosingTimeSolution1) > 0.001) ||
                            (Math.Abs(double.Parse(textBoxDosingRateSolution1MSM2.Text) - msm2.DosingRateSolution1) > 0.001) ||
                            (comboBoxDosingPortSolution1MSM2.SelectedIndex - ((int)msm2.DosingPortSolution1 - 1) != 0) ||
                            (comboBoxFillPortSolution1MSM2.SelectedIndex - ((int)msm2.FillPortSolution1 - 1) != 0);
            }

            //SolutionF2
            if (groupBoxSolution2MSM2.Visible && !changed)
            {
                Velvivel.IC.Method.Instruments.Modules.Msm msm2 = methodDataObject.Regeneration.RegenerationData.MsmModules[1];

                // Same comparison as the MSM1 solution 2 block, including the Active check box.
                changed = (checkBoxSolution2ActiveMSM2.Checked != msm2.Solution2Active) ||
                            (Math.Abs(double.Parse(textBoxDosingVolumeSolution2MSM2.Text) - msm2.DosingVolumeSolution2) > 0.001) ||
                            (Math.Abs(double.Parse(textBoxDosingTimeSolution2MSM2.Text) - msm2.DosingTimeSolution2) > 0.001) ||
                            (Math.Abs(double.Parse(textBoxDosingRateSolution2MSM2.Text) - msm2.DosingRateSolution2) > 0.001) ||
                            (comboBoxDosingPortSolution2MSM2.SelectedIndex - ((int)msm2.DosingPortSolution2 - 1) != 0) ||
                            (comboBoxFillPortSolution2MSM2.SelectedIndex - ((int)msm2.FillPortSolution2 - 1) != 0);
            }
            // The flag is either the value passed in or the first group difference found.
            return changed;
        }

        #endregion EventHandling

        #region Device

        /// <summary>
        /// Counts modules named "Suppressor" in the base instrument plus every extension module.
        /// Each extension is resolved by its firmware reply type. A type that resolves to null
        /// makes the loop throw.
        /// </summary>
        private int MSMCount()
        {
            // FindAll matches names exactly, so "suppressor" or "Suppressor2" would not be
            // counted.
            int msmCount = staticInstrumentConfiguration.Modules.Module.FindAll(
                mod => mod.Name == "Suppressor").Count;
            // Each extension module adds the suppressors of the instrument type its firmware reply
            // type resolves to. For example, one base suppressor plus an extension instrument with
            // one suppressor gives 2.
            foreach (var exm in configDataObject.Instrument.ExtensionModules)
            {
                InstrumentsInstrument instrument =
                    InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(exm.FirmwareReplyType);
                msmCount += instrument.Modules.Module.FindAll(
                    mod => mod.Name == "Suppressor").Count;
            }
            return msmCount;
        }

        /// <summary>
        /// This uses the same counting scheme as MSMCount, for modules named "PerPump".
        /// </summary>
        private int PeristalticPumpsCount()
        {
            // The base instrument's peristaltic pumps are counted by exact name match.
            int count = staticInstrumentConfiguration.Modules.Module.FindAll(
                mod => mod.Name == "PerPump").Count;
            foreach (var exm in configDataObject.Instrument.ExtensionModules)
            {
                // Extension modules are resolved the same way as in MSMCount, so an unresolved
                // type fails here too.
                InstrumentsInstrument instrument =
                    InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(exm.FirmwareReplyType);
                count += instrument.Modules.Module.FindAll(
                    mod => mod.Name == "PerPump").Count;
            }
            return count;
        }


        /// <summary>
        /// Any profile setting edit only ever raises the dirty state. Nothing here clears it.
        /// </summary>
        private void ProfileSettingChanged(object sender, EventArgs e)
        {
            // The check avoids calling SetDirty when already dirty. SetDirty would ignore the
            // repeat anyway, so the event still fires at most once per transition.
            if (!isDirty)
            {
                SetDirty(true);
            }
        }

        /// <summary>
        /// Counts pumps marked IsPartOfGradient in the gradient pump XML of the instrument
        /// configuration. It returns 0 for an empty string or a null parse result.
        /// </summary>
        private int GradientPumpsCount()
        {
            int gradPumpsCount = 0;

            if (string.IsNullOrEmpty(configDataObject.Instrument.GradientPump))
            {
                return gradPumpsCount;
            }
            // The XML is parsed on every call. Nothing here caches it.
            GradientPumpData gradientPump = GradientPumpData.FromXml(configDataObject.Instrument.GradientPump);
            if (gradientPump is null)
            {
                return gradPumpsCount;
            }
            // Unlike GradientPumpsCountFromMethod, entries are not null-checked here, so a null
            // pump in AllPumps would throw.
            foreach (var pump in gradientPump.Gradient.AllPumps)
            {
                if (pump.IsPartOfGradient)
                {
                    gradPumpsCount++;
                }
            }
            return gradPumpsCount;
        }

        /// <summary>
        /// Counts pumps marked IsPartOfGradient in the gradient stored in the method, skipping null
        /// entries. It returns 0 when there is no gradient.
        /// </summary>
        private int GradientPumpsCountFromMethod()
        {
            int gradPumpsCount = 0;

            // This guard covers a null GradientData or Gradient. GradientPump itself is
            // dereferenced without a check.
            if (methodDataObject.GradientPump.GradientData?.Gradient != null)
            {
                foreach (Velvivel.IC.Method.Instruments.Modules.Pump pump in methodDataObject.GradientPump.GradientData?.Gradient.AllPumps)
                {
                    if (pump != null && pump.IsPartOfGradient)
                    {
                        gradPumpsCount++;
                    }
                }
            }

            return gradPumpsCount;
        }

        /// <summary>
        /// Counts modules named "Pump" in the base instrument and all extension modules.
        /// </summary>
        private int PumpsCount()
        {
            // Same scheme as MSMCount with the exact name "Pump". Gradient pumps are counted
            // separately by GradientPumpsCount.
            int pumpCount = staticInstrumentConfiguration.Modules.Module.FindAll(
                mod => mod.Name == "Pump").Count;
            foreach (var exm in configDataObject.Instrument.ExtensionModules)
            {
                var instrument = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(exm.FirmwareReplyType);
                pumpCount += instrument.Modules.Module.FindAll(
                    mod => mod.Name == "Pump").Count;
            }

            return pumpCount;
        }

        #endregion Device

        #region SetMethodSettingsOnControls

        /// <summary>
        /// Besides filling the time fields, this also writes into the field methodDataObject rather
        /// than the argument. It resets the MSB device list to one inactive entry per configured
        /// device.
        /// </summary>
        private void SetBasicMethodSettings(MethodDataObject method)
        {
            // Current-culture formatting pairs with the current-culture double.Parse in
            // MethodChanged, so an unedited field round-trips without showing as a change.
            textBoxRecordingTime.Text = method.RecordingTime.ToString(CultureInfo.CurrentCulture);
            textBoxPostTime.Text = method.PostTime.ToString(CultureInfo.CurrentCulture);
            // Firmware type and device ID always come from the active configuration, overwriting
            // whatever the loaded method held.
            methodDataObject.FirmwareReplyType = staticInstrumentConfiguration.FirmwareReplyType;
            methodDataObject.DeviceID = configDataObject.DeviceID;
            // Clearing first means repeated calls do not accumulate duplicate devices.
            methodDataObject.MSBDevices.Clear();
            // Every entry is created inactive, so any Active flags previously held in MSBDevices
            // are discarded.
            foreach (InstrumentMsbDevice e in configDataObject.Instrument.MsbDevices)
            {
                var device = new MSBDataObject { Active = false, MsbDevice = e };
                methodDataObject.MSBDevices.Add(device);
            }
        }

        private void SetColumnHeaterMethodSettings(MethodDataObject method)
        {
            // The column heater values written here are the ones MethodChanged compares, with the
            // temperature tested at a 0.0001 tolerance.
            checkBoxColumnHeaterOn.Checked = method.Thermostat.ColumnHeaterOn;
            checkBoxColumnHeaterWaitForStableTemp.Checked = method.Thermostat.ColumnHeaterWaitForStableTemp;
            textBoxColumnHeaterTemp.Text = method.Thermostat.ColumnHeaterTemp.ToString(CultureInfo.CurrentCulture);
        }

        private void SetAmperometricDetectorSettings(MethodDataObject method)
        {
            // The cell temperature is written as integer text because MethodChanged reads it back
            // with int.Parse.
            checkBoxMonitorTemperatureStability.Checked = method.AmperometricDetector.AmperometricDetectorWaitForStableTemp;
            textBoxCellTemperature.Text = method.AmperometricDetector.AmperometricDetectorTemp.ToString(CultureInfo.CurrentCulture);
            // No data source is assigned to these two combo boxes here, so their items must
            // already be present before the stored indexes are selected.
            comboBoxMeasuringMode.SelectedIndex = method.AmperometricDetector.AmperometricDetectorMeasuringMode;
            comboBoxCellState.SelectedIndex = method.AmperometricDetector.AmperometricCellState;
        }

        private void SetConductivityDetectorMethodSettings(MethodDataObject method)
        {
            // Temperature coefficients are compared back at a 0.0001 tolerance in MethodChanged.
            textBoxCondDetector1TempCoeeficient.Text =
                method.ConductivityDetectors[0].ConductivityDetectorTempCoefficient.ToString(CultureInfo.CurrentCulture);
            textBoxCondDetector2TempCoeeficient.Text =
                method.ConductivityDetectors[1].ConductivityDetectorTempCoefficient.ToString(CultureInfo.CurrentCulture);
            // The data source must be assigned before SelectedIndex, otherwise the index has no
            // items to refer to.
            comboBoxCondDetector1Polarity.DataSource = GetPolarityEnumList();
            comboBoxCondDetector2Polarity.DataSource = GetPolarityEnumList();
            // The stored polarity is used directly as the list index, so its value must fall
            // inside the polarity list.
            comboBoxCondDetector1Polarity.SelectedIndex = method.ConductivityDetectors[0].Polarity;
            comboBoxCondDetector2Polarity.SelectedIndex = method.ConductivityDetectors[1].Polarity;
        }

        private void SetDegasserMethodSettings(MethodDataObject method)
        {
            // Four degasser slots are always written, so Degassers must hold at least four
            // entries.
            checkBoxDegasser1On.Checked = method.Degassers[0].DegasserOn;
            checkBoxDegasser2On.Checked = method.Degassers[1].DegasserOn;
            checkBoxDegasser3On.Checked = method.Degassers[2].DegasserOn;
            checkBoxDegasser4On.Checked = method.Degassers[3].DegasserOn;
        }

        #region Method Dirty And Validation

        /// <summary>
        /// The event is raised only on a real transition. Repeated calls with the same value are
        /// ignored.
        /// </summary>
        private void SetDirty(bool dirty)
        {
            // The entry is logged with an empty message.
            Debug.Log(1, string.Empty);
            if (dirty == isDirty)
            {
                return;
            }
            // isDirty is updated before the event fires, so handlers that read the dirty state see
            // the new value.
            isDirty = dirty;
            DirtyEvent.Invoke();
        }

        private void SetInjectorMethodSettings(MethodDataObject method)
        {
            // Each combo gets its own list from GetStartPositionEnumList. The lists are set before
            // the stored positions are selected.
            comboBoxInjector1Position.DataSource = GetStartPositionEnumList();
            comboBoxInjector2Position.DataSource = GetStartPositionEnumList();
            comboBoxInjector3Position.DataSource = GetStartPositionEnumList();
            comboBoxInjector4Position.DataSource = GetStartPositionEnumList();
            // The stored positions are used as zero-based indexes into the start position list.
            comboBoxInjector1Position.SelectedIndex = method.Injectors[0].InjectorPosition;
            comboBoxInjector2Position.SelectedIndex = method.Injectors[1].InjectorPosition;
            comboBoxInjector3Position.SelectedIndex = method.Injectors[2].InjectorPosition;
            comboBoxInjector4Position.SelectedIndex = method.Injectors[3].InjectorPosition;
        }

        private void SetMCSMethodSettings(MethodDataObject method)
        {
            // Four CO2 suppressor slots are written unconditionally, matching the four comparisons
            // in MethodChanged.
            checkBoxMCS1On.Checked = method.Co2Suppressors[0].MCSOn;
            checkBoxMCS2On.Checked = method.Co2Suppressors[1].MCSOn;
            checkBoxMCS3On.Checked = method.Co2Suppressors[2].MCSOn;
            checkBoxMCS4On.Checked = method.Co2Suppressors[3].MCSOn;
        }

        private void SetMethodValid(bool valid)
        {
            Debug.Log(1, string.Format(@"valid={0}", valid));
            // Only the field changes. No event is raised, unlike SetDirty.
            isMethodValid = valid;
        }

        private void SetMSMMethodSettings(MethodDataObject method)
        {
            // Intervals are written with the current culture and read back by int.Parse in
            // MethodChanged.
            ultraTextEditorMSM1Interval.Text = method.Suppressors[0].MSMAutoStepInterval.ToString(CultureInfo.CurrentCulture);
            ultraTextEditorMSM2Interval.Text = method.Suppressors[1].MSMAutoStepInterval.ToString(CultureInfo.CurrentCulture);
            ultraCheckEditorMSM1AutoStep.Checked = method.Suppressors[0].MSMAutoStep;
            ultraCheckEditorMSM2AutoStep.Checked = method.Suppressors[1].MSMAutoStep;
            // A method without regeneration data gets a default built from the instrument
            // configuration XML. The argument itself is modified.
            if (method.Regeneration?.RegenerationData is null && !string.IsNullOrEmpty(configDataObject.Instrument.Regeneration))
            {
                // Any existing Regeneration object whose data was null is replaced by a new one.
                method.Regeneration = new RegenerationDataObject
                {
                    RegenerationData = RegenerationData.FromXml(configDataObject.Instrument.Regeneration)
                };
            }

            // This is still null when the configuration has no regeneration XML or the parse
            // yields null. The MSM regeneration controls are then left as they were.
            if ((method.Regeneration?.RegenerationData) is null)
            {
                return;
            }

            if (method.Regeneration.RegenerationData.MsmModules is null)
            {
                return;
            }

            // Modules are dispatched by their Index property, not by their position in the list.
            foreach (var msmData in method.Regeneration.RegenerationData.MsmModules)
            {
                if (msmData is null)
                {
                    continue;
                }
                // Only indexes 0 and 1 have controls. Any other MSM index is ignored.
                switch (msmData.Index)
                {
                    case 0:
                        InitializeMsm1(msmData);
                        break;
                    case 1:
                        InitializeMsm2(msmData);
                        break;
                    default:
                        break;
                }
            }
        }

        private void SetPerPumpMethodSettings(MethodDataObject method)
        {
            checkBoxPerPump1On.Checked = method.PeristalticPumps[0].PerPumpOn;
            // Rates are integer text because MethodChanged parses them with int.Parse and requires
            // an exact match.
            textBoxPerPump1Rate.Text = method.PeristalticPumps[0].PerPumpRate.ToString(CultureInfo.CurrentCulture);
            checkBoxPerPump2On.Checked = method.PeristalticPumps[1].PerPumpOn;
            textBoxPerPump2Rate.Text = method.PeristalticPumps[1].PerPumpRate.ToString(CultureInfo.CurrentCulture);
            checkBoxPerPump3On.Checked = method.PeristalticPumps[2].PerPumpOn;
            textBoxPerPump3Rate.Text = method.PeristalticPumps[2].PerPumpRate.ToString(CultureInfo.CurrentCulture);
            checkBoxPerPump4On.Checked = method.PeristalticPumps[3].PerPumpOn;
            textBoxPerPump4Rate.Text = method.PeristalticPumps[3].PerPumpRate.ToString(CultureInfo.CurrentCulture);
        }

        private void SetPumpMethodSettings(MethodDataObject method)
        {
            checkBoxPump1On.Checked = method.Pumps[0].PumpOn;
            // Start times are whole numbers, while flow and pressures are compared with a
            // tolerance.
            textBoxPump1Flow.Text = method.Pumps[0].PumpFlow.ToString(CultureInfo.CurrentCulture);
            textBoxPump1StartTime.Text = method.Pumps[0].PumpStartTime.ToString(CultureInfo.CurrentCulture);
            textBoxPump1PMin.Text = method.Pumps[0].PumpPMinMPa.ToString(CultureInfo.CurrentCulture);
            textBoxPump1PMax.Text = method.Pumps[0].PumpPMaxMPa.ToString(CultureInfo.CurrentCulture);
            checkBoxPump2On.Checked = method.Pumps[1].PumpOn;
            textBoxPump2Flow.Text = method.Pumps[1].PumpFlow.ToString(CultureInfo.CurrentCulture);
            textBoxPump2StartTime.Text = method.Pumps[1].PumpStartTime.ToString(CultureInfo.CurrentCulture);
            textBoxPump2PMin.Text = method.Pumps[1].PumpPMinMPa.ToString(CultureInfo.CurrentCulture);
            textBoxPump2PMax.Text = method.Pumps[1].PumpPMaxMPa.ToString(CultureInfo.CurrentCulture);
            checkBoxPump3On.Checked = method.Pumps[2].PumpOn;
            textBoxPump3Flow.Text = method.Pumps[2].PumpFlow.ToString(CultureInfo.CurrentCulture);
            textBoxPump3StartTime.Text = method.Pumps[2].PumpStartTime.ToString(CultureInfo.CurrentCulture);
            textBoxPump3PMin.Text = method.Pumps[2].PumpPMinMPa.ToString(CultureInfo.CurrentCulture);
            textBoxPump3PMax.Text = method.Pumps[2].PumpPMaxMPa.ToString(CultureInfo.CurrentCulture);
            checkBoxPump4On.Checked = method.Pumps[3].PumpOn;
            textBoxPump4Flow.Text = method.Pumps[3].PumpFlow.ToString(CultureInfo.CurrentCulture);
            textBoxPump4StartTime.Text = method.Pumps[3].PumpStartTime.ToString(CultureInfo.CurrentCulture);
            textBoxPump4PMin.Text = method.Pumps[3].PumpPMinMPa.ToString(CultureInfo.CurrentCulture);
            textBoxPump4PMax.Text = method.Pumps[3].PumpPMaxMPa.ToString(CultureInfo.CurrentCulture);

            // Dose-in visibility is set after the pump fields, on the same method object, which
            // may gain a DoseIn object during this call.
            SetDoseInGradientMethodSettings(method);
        }

        private void SetDoseInGradientMethodSettings(MethodDataObject method)
        {
            // All dose-in controls start hidden, so a pump with no matching entry stays hidden.
            labelPump1DoseInGradient.Visible = false;
            buttonPump1DoseInGradient.Visible = false;
            labelPump2DoseInGradient.Visible = false;
            buttonPump2DoseInGradient.Visible = false;
            labelPump3DoseInGradient.Visible = false;
            buttonPump3DoseInGradient.Visible = false;
            labelPump4DoseInGradient.Visible = false;
            buttonPump4DoseInGradient.Visible = false;
            // DoseIn is created if missing, and its data defaults from the configuration XML. As
            // with regeneration, the method object is modified.
            if (method.DoseIn is null)
            {
                // An empty DoseInDataObject is created first, so the check below only has to test
                // the data.
                method.DoseIn = new DoseInDataObject();
            }
            if (method.DoseIn?.DoseInData is null && !string.IsNullOrEmpty(configDataObject.Instrument.DoseIn))
            {
                // The default is parsed from the configuration only when the method has none.
                // Existing dose-in data is kept.
                method.DoseIn.DoseInData = DoseInData.FromXml(configDataObject.Instrument.DoseIn);
            }

            // This is reached when neither the method nor the configuration supplies dose-in data.
            // All dose-in controls then stay hidden.
            if ((method.DoseIn?.DoseInData) is null)
            {
                return;
            }

            // Assumes the Pumps and Dosinos arrays each hold at least four entries.
            for (int i = 0; i < 4; i++)
            {
                // The array null checks are repeated on each of the four iterations. A missing
                // array leaves every control hidden.
                if (method.DoseIn.DoseInData?.Pumps != null)
                {
                    if (method.DoseIn.DoseInData?.Dosinos != null)
                    {
                        // Pump numbers are one-based and 0 means none. The switch maps pump n to
                        // the enum value n - 1, so 0 and out-of-range values match no case. A pump
                        // is visible only when its dosino entry is positive. For example, Pumps[2]
                        // = 3 with Dosinos[2] = 1 shows the Pump3 controls.
                        int pump = method.DoseIn.DoseInData.Pumps[i];
                        bool visible = false;

                        // Zero or a negative pump number keeps visible false, whatever its dosino
                        // entry holds.
                        if (pump > 0)
                        {
                            visible = method.DoseIn.DoseInData.Dosinos[i] > 0;
                        }

                        // Several slots naming the same pump each set its controls in turn, so the
                        // last such slot decides visibility.
                        switch (pump - 1)
                        {
                            case (int)Enums.Pump.Pump1:
                                labelPump1DoseInGradient.Visible = visible;
                                buttonPump1DoseInGradient.Visible = visible;
                                break;
                            case (int)Enums.Pump.Pump2:
                                labelPump2DoseInGradient.Visible = visible;
                                buttonPump2DoseInGradient.Visible = visible;
                                break;
                            case (int)Enums.Pump.Pump3:
                                labelPump3DoseInGradient.Visible = visible;
                                buttonPump3DoseInGradient.Visible = visible;
                                break;
                            case (int)Enums.Pump.Pump4:
                                labelPump4DoseInGradient.Visible = visible;
                                buttonPump4DoseInGradient.Visible = visible;
                                break;
                        }
                    }
                }
            }
        }

        #endregion Method Dirty And Validation

#endregion SetMethodSettingsOnControls
    }
}
