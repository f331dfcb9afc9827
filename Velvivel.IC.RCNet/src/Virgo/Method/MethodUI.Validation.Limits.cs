/*
 * Fills the gradient pump and time-table controls from a method object, and checks the values the
 * user has typed into this control against the limits from MethodDataObject.GetLimit.
 * ShowDoseInGradientSettings and ShowGradientEluentSettings open modal time-program dialogs and
 * copy the accepted results back into methodDataObject. On cancel they restore the saved state and
 * the earlier dirty flag, and they bracket the dialog with SetMethodValid(false) and
 * SetMethodValid(true). The Validate methods read control text rather than the data object. They
 * stop at the first out-of-range value, show a formatted message box and return false, and a
 * setting whose limit is not found is not checked.
 */
using Agilent.RapidControl.UI.MethodInterfaces;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Velvivel.IC.Method;
using Velvivel.IC.Method.Instruments.Modules;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.Lumen;
using Velvivel.IC.RCNet.Properties;
using Velvivel.IC.RCNet.TTEditor;
using Velvivel.IC.RCNet.Virgo.DoseIn;
using Velvivel.IC.RCNet.Virgo.Gradient;
using Velvivel.IC.Method.TimeProgram.TimeProgramData.Dosino;
using Velvivel.IC.Method.TimeProgram.TimeProgramData.Gradient;
using RCNet_Misc = Velvivel.IC.RCNet.Helper.Misc;
using RCNet_TimeTableUI = Velvivel.IC.RCNet.TTEditor.TimeTableUI;
using RCNet_TimeTableUI_DeviceType = Velvivel.IC.RCNet.TTEditor.TimeTableUI.DeviceType;
using Resource = Velvivel.IC.RCNet.Properties.Resource;
using System;
using System.Globalization;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Velvivel.IC.RCNet.Virgo.Method
{
    public partial class MethodUI : WinFormsControlBase, IRCUIMethodModifyState
    {
        #region Set method settings

        /// <summary>
        /// Copies the gradient pump flow, start time and pressure limits into their text boxes. It
        /// shows one eluent row per counted gradient pump and binds each row's percentage box to
        /// the matching start-percentage property of the gradient.
        /// </summary>
        private void SetGradientPumpsMethodSettings(MethodDataObject method)
        {
            checkBoxGradientPumpOn.Checked = methodDataObject.GradientPump.Active;

            // Values are formatted with the current UI culture, so a flow of 1.5 shows as "1,5"
            // under a culture that uses a comma separator.
            textBoxGradientPumpFlow.Text = method.GradientPump.PumpFlow.
                ToString(CultureInfo.CurrentCulture);
            textBoxGradientPumpStartTime.Text = method.GradientPump.PumpStartTime.
                ToString(CultureInfo.CurrentCulture);
            textBoxGradientPumpPMin.Text = method.GradientPump.PumpPMinMPa.
                ToString(CultureInfo.CurrentCulture);
            textBoxGradientPumpPMax.Text = method.GradientPump.PumpPMaxMPa.
                ToString(CultureInfo.CurrentCulture);

            // Gradient data is created on demand from the configured gradient pump XML when the
            // method has none yet. When the configuration string is null or empty the data stays
            // null and the whole eluent block below is skipped.
            if (methodDataObject.GradientPump.GradientData == null &&
                !string.IsNullOrEmpty(configDataObject.Instrument.GradientPump))
            {
                methodDataObject.GradientPump.GradientData =
                    GradientPumpData.FromXml(configDataObject.Instrument.GradientPump);
                // The pump count stored in the gradient is recomputed after the data is rebuilt
                // from XML, so it matches the pumps marked as part of the gradient.
                UpdateNumberOfPumps();
            }
            if (method.GradientPump.GradientData != null)
            {
                // Rows are shown cumulatively by count: with 2 gradient pumps, eluents A and B are
                // visible and C and D are hidden; with 0, all four rows are hidden.
                int gradientPumpsCount = GradientPumpsCount();
                bool isVisible = (gradientPumpsCount > 0);

                textBoxEluentAPercentage.Visible = isVisible;
                // The eluent names are written to the labels whether or not the row is visible, so
                // a later change in pump count needs no new label text.
                labelEluentA.Text = method.GradientPump.GradientData.Gradient.EluentA;
                labelEluentA.Visible = isVisible;
                labelEluentAUnit.Visible = isVisible;

                isVisible = (gradientPumpsCount > 1);
                textBoxEluentBPercentage.Visible = isVisible;
                labelEluentB.Text = method.GradientPump.GradientData.Gradient.EluentB;
                labelEluentB.Visible = isVisible;
                labelEluentBUnit.Visible = isVisible;

                isVisible = (gradientPumpsCount > 2);
                textBoxEluentCPercentage.Visible = isVisible;
                labelEluentC.Text = method.GradientPump.GradientData.Gradient.EluentC;
                labelEluentC.Visible = isVisible;
                labelEluentCUnit.Visible = isVisible;

                isVisible = (gradientPumpsCount > 3);
                textBoxEluentDPercentage.Visible = isVisible;
                labelEluentD.Text = method.GradientPump.GradientData.Gradient.EluentD;
                labelEluentD.Visible = isVisible;
                labelEluentDUnit.Visible = isVisible;


                // Each percentage box is bound to its own start-percentage property with the
                // format argument "D", so edits flow through the binding rather than through
                // explicit reads in this method.
                SetNumberBinding(textBoxEluentAPercentage, "Text", method.GradientPump.GradientData.Gradient,
                    "EluentAStartPercentage", "D");
                SetNumberBinding(textBoxEluentBPercentage, "Text", method.GradientPump.GradientData.Gradient,
                    "EluentBStartPercentage", "D");
                SetNumberBinding(textBoxEluentCPercentage, "Text", method.GradientPump.GradientData.Gradient,
                    "EluentCStartPercentage", "D");
                SetNumberBinding(textBoxEluentDPercentage, "Text", method.GradientPump.GradientData.Gradient,
                    "EluentDStartPercentage", "D");
            }
        }

        /// <summary>
        /// Passes the method's time table to the time-table editor together with a configuration
        /// object built from the current device counts, with the Virgo device type.
        /// </summary>
        private void SetTimeTableSettings(MethodDataObject method)
        {
            var CreateConfigurationObject = new Func<TTEditor.ConfigurationObject>(() =>
            {
                TTEditor.ConfigurationObject data = new TTEditor.ConfigurationObject();
                data.MaxVial = 0;
                data.MsbDevices = GetMsbDevices();
                data.Detectors = GetDetectors();
                data.InjectorsCount = InjectorsCount();
                data.PeristalticPumpsCount = PeristalticPumpsCount();
                data.PumpsCount = PumpsCount();
                data.MSMCount = MSMCount();
                data.GradientPumpsCount = GradientPumpsCount();
                return data;
            });

            // The local factory is invoked once, right here, so the editor receives counts taken
            // at the moment the settings are applied.
            timeTableUI1.SetMethodSettings(RCNet_TimeTableUI_DeviceType.Virgo, method.TimeTableMethod,
                CreateConfigurationObject());
        }

        /// <summary>
        /// Opens the dose-in gradient dialog for the plain pump at zero-based pumpIndex, then
        /// writes the edited gradient back into the method or restores the copy taken beforehand.
        /// </summary>
        private void ShowDoseInGradientSettings(int pumpIndex)
        {
            Debug.Log(1, "start");
            try
            {
                // These early returns happen before SetMethodValid(false), so a method with no
                // dose-in gradient data is left with its validity unchanged.
                if ((methodDataObject.DoseIn.DoseInData == null) ||
                    (methodDataObject.DoseIn.DoseInData.DoseInGradientData == null))
                    return;

                // DoseInData.Pumps holds one-based pump numbers, and its positions are used as
                // indexes into DoseInGradientData. Example: pumpIndex 1 looks for the value 2, and
                // with Pumps = [3, 2] it selects index 1.
                int selectedGradientIndex = -1;
                // If Pumps is null the loop bound is a null int?, the comparison is false, the
                // loop does not run and the method returns below.
                for (int i = 0; i < methodDataObject.DoseIn?.DoseInData.Pumps?.Count; i++)
                {
                    if ((methodDataObject.DoseIn?.DoseInData.Pumps[i] == (pumpIndex + 1)))
                    {
                        selectedGradientIndex = i;
                        break;
                    }
                }
                if (selectedGradientIndex < 0)
                    return;
                // The method is marked invalid while the dialog is open; every path that leaves
                // early or throws after this point must be considered, since only the OK and
                // Cancel paths set it valid again.
                SetMethodValid(false);
                bool oldDirty = isDirty;
                EditMode editMode = EditMode.Edit;
                // The dialog edits this object returned by Misc.Clone, and the result is written
                // back to the same slot at the end of both the OK and the cancel paths.
                DoseInGradientData doseInData = Misc.Clone<DoseInGradientData>(methodDataObject.DoseIn.DoseInData.DoseInGradientData[selectedGradientIndex]);
                // A gradient without time-table steps opens the dialog in New mode; any existing
                // step opens it in Edit mode.
                if ((doseInData.TimeTable == null) || (doseInData.TimeTable.Count == 0))
                    editMode = EditMode.New;
                GetBasicMethodSettings();
                // The dosino list is refreshed only when it is missing or empty, because the
                // dialog is built from configDataObject.Dosinos.
                if ((configDataObject.Dosinos == null) || (configDataObject.Dosinos.Count == 0))
                    UpdateDosinoCollection();
                DialogFormBase dialogFormTimeProgram = new DosinoGradient(configDataObject.Dosinos, doseInData, doseInData.Comment, 1000, editMode)
                { StartPosition = FormStartPosition.CenterParent };
                // Any result other than OK counts as cancel. The slot gets the object the dialog
                // was given, and the dirty flag goes back to its value from before the dialog
                // opened.
                if (dialogFormTimeProgram.ShowDialog() != DialogResult.OK)
                {
                    methodDataObject.DoseIn.DoseInData.DoseInGradientData[selectedGradientIndex] = doseInData;
                    SetDirty(oldDirty);
                    SetMethodValid(true);
                    return;
                }
                // On OK each field is copied from the dialog's result into the object that goes
                // back into the method, one property at a time. A property not listed here keeps
                // the value it had before the dialog opened.
                DosinoGradientTimeTableData data = ((DosinoGradient)dialogFormTimeProgram).DosinoGradientTimeTableData;
                doseInData.Comment = ((DosinoGradient)dialogFormTimeProgram).Comment;
                doseInData.Flow = data.Flow;
                doseInData.GradientDosino = data.GradientDosino;
                doseInData.TandemActive = data.TandemActive;
                doseInData.TandemDosino = data.TandemDosino;
                doseInData.TandemDosingDevice = data.TandemDosingDevice;
                doseInData.TandemFillingRate = data.TandemFillingRate;
                doseInData.Time = data.Time;
                doseInData.TimeTable = data.TimeTable;
                doseInData.TotalVolume = data.TotalVolume;
                // The Active flag follows the plain pump selected by pumpIndex.
                doseInData.Active = methodDataObject.Pumps[pumpIndex].PumpOn;
                // Stored at the index found from the pump number, so the entry in
                // DoseInGradientData stays paired with its position in Pumps.
                methodDataObject.DoseIn.DoseInData.DoseInGradientData[selectedGradientIndex] = doseInData;
                dialogFormTimeProgram.PropertyChanged -= new DialogFormBase.PropertyChangedEventHandler(ProfileSettingChanged);
                // An accepted dialog always marks the method dirty, even when nothing was changed
                // in it.
                SetDirty(true);
                SetMethodValid(true);
            }
            catch (Exception ex)
            {
                Debug.LogError(1, $"{ex}");
            }
            Debug.Log(1, "end");
        }

        /// <summary>
        /// Opens the eluent gradient dialog for the gradient pump and, on OK, copies the comment,
        /// time and time table back. On cancel it puts back the whole gradient pump object saved
        /// before anything was changed.
        /// </summary>
        private void ShowGradientEluentSettings()
        {
            Debug.Log(1, "start");
            try
            {
                SetMethodValid(false);
                // The snapshot is taken before missing gradient data is created below, so
                // cancelling also undoes that creation and leaves GradientData null again.
                GradientPumpDataObject gradientPump = Misc.Clone<GradientPumpDataObject>(methodDataObject.GradientPump);
                bool oldDirty = isDirty;
                // Without gradient data the dialog has nothing to edit. It is made empty when no
                // gradient pump is configured, and read from the configuration XML otherwise, and
                // then the pump count is updated.
                if (methodDataObject.GradientPump.GradientData == null)
                {
                    if (string.IsNullOrEmpty(configDataObject.Instrument.GradientPump))
                    {
                        methodDataObject.GradientPump.GradientData = new GradientPumpData();
                    }
                    else
                    {
                        methodDataObject.GradientPump.GradientData =
                            GradientPumpData.FromXml(configDataObject.Instrument.GradientPump);
                    }
                    UpdateNumberOfPumps();
                }
                GetBasicMethodSettings();
                // The dialog receives the method's own gradient data and gradient objects, not the
                // snapshot. This is why the cancel path below swaps in the saved object instead of
                // leaving these in place.
                DialogFormBase dialogFormTimeProgram = new GradientTimeProgram(methodDataObject.GradientPump.GradientData,
                    methodDataObject.GradientPump.GradientData.Gradient, methodDataObject.GradientPump.GradientData.Comment,
                    1000, EditMode.Edit)
                { StartPosition = FormStartPosition.CenterParent };
                // Cancel replaces methodDataObject.GradientPump with the snapshot and restores the
                // earlier dirty flag before marking the method valid again.
                if (dialogFormTimeProgram.ShowDialog() != DialogResult.OK)
                {
                    methodDataObject.GradientPump = gradientPump;
                    SetDirty(oldDirty);
                    SetMethodValid(true);
                    return;
                }
                // Only Comment, Time and TimeTable are taken from the dialog; any other gradient
                // property keeps whatever value the dialog object holds.
                GradientTimeTableData data = ((GradientTimeProgram)dialogFormTimeProgram).GradientTimeTableData;
                methodDataObject.GradientPump.GradientData.Comment = ((GradientTimeProgram)dialogFormTimeProgram).Comment;
                methodDataObject.GradientPump.GradientData.Time = data.Time;
                methodDataObject.GradientPump.GradientData.TimeTable = data.TimeTable;
                dialogFormTimeProgram.PropertyChanged -= new DialogFormBase.PropertyChangedEventHandler(ProfileSettingChanged);
                SetDirty(true);
                SetMethodValid(true);
            }
            catch (Exception ex)
            {
                Debug.LogError(1, $"{ex}");
            }
            Debug.Log(1, "end");
        }

        /// <summary>
        /// Sets the gradient's NumberOfPumps to the count of non-null pumps in AllPumps flagged
        /// IsPartOfGradient. Example: [in gradient, null, not in gradient, in gradient] gives 2. It
        /// does nothing when no gradient data exists.
        /// </summary>
        private void UpdateNumberOfPumps()
        {
            if (this.methodDataObject.GradientPump.GradientData == null)
                return;
            int numberOfPumps = 0;
            foreach (Pump pump in methodDataObject.GradientPump.GradientData.Gradient.AllPumps)
            {
                if (pump != null && pump.IsPartOfGradient)
                    numberOfPumps++;
            }
            methodDataObject.GradientPump.GradientData.Gradient.NumberOfPumps = numberOfPumps;
        }
        #endregion

        #region Validate methods
        /// <summary>
        /// Returns true without any check, so degassers never block validation.
        /// </summary>
        private bool ValidateDegassers()
        {
            return true;
        }

        private bool ValidateInjectors()
        {
            return true;
        }

        private bool ValidateMCSs()
        {
            return true;
        }

        /// <summary>
        /// Checks the two MSM auto step intervals against their configured limits. When a
        /// regeneration group is visible, it also checks that MSM's dosing rate, time and volume
        /// against fixed ranges. It stops at the first value out of range.
        /// </summary>
        private bool ValidateMSM()
        {
            int minVal = 0, maxVal = 0;

            //MSM Auto Step Interval
            if (MethodDataObject.GetLimit<int>("MSM1AutoStepInterval", ref minVal, ref maxVal))
            {
                // int.Parse uses the current culture and throws on empty or non-numeric text. That
                // exception leaves this method instead of producing a message box.
                if ((int.Parse(ultraTextEditorMSM1Interval.Text) > maxVal) || (int.Parse(ultraTextEditorMSM1Interval.Text) < minVal))
                {
                    MessageBox.Show(String.Format(Resource.MethodUI_ValidateMethodSettings_MSM1AutoStepInterval,
                        minVal, maxVal));
                    return false;
                }
            }

            if (MethodDataObject.GetLimit<int>("MSM2AutoStepInterval", ref minVal, ref maxVal))
            {
                if ((int.Parse(ultraTextEditorMSM2Interval.Text) > maxVal) || (int.Parse(ultraTextEditorMSM2Interval.Text) < minVal))
                {
                    MessageBox.Show(String.Format(Resource.MethodUI_ValidateMethodSettings_MSM2AutoStepInterval,
                        minVal, maxVal));
                    return false;
                }
            }


            // Math.Round(999.9, 1) is 999.9, the upper bound for dosing times. The dosino checks
            // run only when a regeneration group is visible, and they test rate (0.0 to 2.0), then
            // time (1.0 to 999.9), then volume (0.0 to 50.0).
            double maxRegenTime = Math.Round(999.9, 1);
            //Dosino
            if (groupBoxDosinoRegenerationMSM1.Visible)
            {
                //MSM1 DosingRate
                if ((double.Parse(textBoxDosingRateSolution1MSM1.Text) > 2.0) || (double.Parse(textBoxDosingRateSolution1MSM1.Text) < 0.0))
                {
                    MessageBox.Show(String.Format(Resource.MethodUI_ValidateMethodSettings_MSM1Solution1DosingRate,
                        0.0, 2.0));
                    return false;
                }
                // The solution 2 values are checked only while solution 2 is active for MSM1, so
                // out-of-range text in an inactive field does not block the method.
                if (checkBoxSolution2ActiveMSM1.Checked)
                {
                    if ((double.Parse(textBoxDosingRateSolution2MSM1.Text) > 2.0) || (double.Parse(textBoxDosingRateSolution2MSM1.Text) < 0.0))
                    {
                        MessageBox.Show(String.Format(Resource.MethodUI_ValidateMethodSettings_MSM1Solution2DosingRate,
                            0.0, 2.0));
                        return false;
                    }
                }

                //MSM1 DosingTime
                if ((double.Parse(textBoxDosingTimeSolution1MSM1.Text) > maxRegenTime) || (double.Parse(textBoxDosingTimeSolution1MSM1.Text) < 1.0))
                {
                    // A dosing time of 0.5 fails here because the lower bound is 1.0, unlike rate
                    // and volume, which accept 0.0.
                    MessageBox.Show(String.Format(Resource.MethodUI_ValidateMethodSettings_MSM1Solution1DosingTime,
                        1.0, maxRegenTime));
                    return false;
                }
                if (checkBoxSolution2ActiveMSM1.Checked)
                {
                    if ((double.Parse(textBoxDosingTimeSolution2MSM1.Text) > maxRegenTime) || (double.Parse(textBoxDosingTimeSolution2MSM1.Text) < 1.0))
                    {
                        MessageBox.Show(String.Format(Resource.MethodUI_ValidateMethodSettings_MSM1Solution2DosingTime,
                            1.0, maxRegenTime));
                        return false;
                    }
                }

                //MSM1 DosingVolume
                if ((double.Parse(textBoxDosingVolumeSolution1MSM1.Text) > 50.0) || (double.Parse(textBoxDosingVolumeSolution1MSM1.Text) < 0.0))
                {
                    // Both ends are inclusive: 50.0 passes and 50.1 fails.
                    MessageBox.Show(String.Format(Resource.MethodUI_ValidateMethodSettings_MSM1Solution1Volume,
                        0.0, 50.0));
                    return false;
                }
                if (checkBoxSolution2ActiveMSM1.Checked)
                {
                    if ((double.Parse(textBoxDosingVolumeSolution2MSM1.Text) > 50.0) || (double.Parse(textBoxDosingVolumeSolution2MSM1.Text) < 0.0))
                    {
                        MessageBox.Show(String.Format(Resource.MethodUI_ValidateMethodSettings_MSM1Solution2Volume,
                            0.0, 50.0));
                        return false;
                    }
                }
            }


            //MSM2 DosingRates
            if (groupBoxDosinoRegenerationMSM2.Visible)
            {
                // MSM2 uses the same fixed ranges and the same solution 2 rule as MSM1, with its
                // own messages.
                if ((double.Parse(textBoxDosingRateSolution1MSM2.Text) > 2.0) || (double.Parse(textBoxDosingRateSolution1MSM2.Text) < 0.0))
                {
                    MessageBox.Show(String.Format(Resource.MethodUI_ValidateMethodSettings_MSM2Solution1DosingRate,
                        0.0, 2.0));
                    return false;
                }
                if (checkBoxSolution2ActiveMSM2.Checked)
                {
                    if ((double.Parse(textBoxDosingRateSolution2MSM2.Text) > 2.0) || (double.Parse(textBoxDosingRateSolution2MSM2.Text) < 0.0))
                    {
                        MessageBox.Show(String.Format(Resource.MethodUI_ValidateMethodSettings_MSM2Solution2DosingRate,
                            0.0, 2.0));
                        return false;
                    }
                }

                //MSM2 DosingTime
                if ((double.Parse(textBoxDosingTimeSolution1MSM2.Text) > maxRegenTime) || (double.Parse(textBoxDosingTimeSolution1MSM2.Text) < 1.0))
                {
                    MessageBox.Show(String.Format(Resource.MethodUI_ValidateMethodSettings_MSM2Solution1DosingTime,
                        1.0, maxRegenTime));
                    return false;
                }
                if (checkBoxSolution2ActiveMSM2.Checked)
                {
                    if ((double.Parse(textBoxDosingTimeSolution2MSM2.Text) > maxRegenTime) || (double.Parse(textBoxDosingTimeSolution2MSM2.Text) < 1.0))
                    {
                        MessageBox.Show(String.Format(Resource.MethodUI_ValidateMethodSettings_MSM2Solution2DosingTime,
                            1.0, maxRegenTime));
                        return false;
                    }
                }

                //MSM2 DosingVolume
                if ((double.Parse(textBoxDosingVolumeSolution1MSM2.Text) > 50.0) || (double.Parse(textBoxDosingVolumeSolution1MSM2.Text) < 0.0))
                {
                    MessageBox.Show(String.Format(Resource.MethodUI_ValidateMethodSettings_MSM2Solution1Volume,
                        0.0, 50.0));
                    return false;
                }
                if (checkBoxSolution2ActiveMSM2.Checked)
                {
                    if ((double.Parse(textBoxDosingVolumeSolution2MSM2.Text) > 50.0) || (double.Parse(textBoxDosingVolumeSolution2MSM2.Text) < 0.0))
                    {
                        MessageBox.Show(String.Format(Resource.MethodUI_ValidateMethodSettings_MSM2Solution2Volume,
                            0.0, 50.0));
                        return false;
                    }
                }
            }

            // Reached only when every checked field was in range or its limit was not found.
            return true;
        }

        /// <summary>
        /// Checks the post time against the "PostTime" limit. It passes when the limit is not found
        /// or the text does not parse, so only a parsed value outside the inclusive range is
        /// rejected.
        /// </summary>
        private bool ValidatePostTime()
        {
            double minValue = 0, maxValue = 0;
            if (!MethodDataObject.GetLimit<double>("PostTime", ref minValue, ref maxValue))
                return true;
            double value;
            // The text goes through Misc.ReplaceDecimalPoint before TryParse. Text that still
            // fails to parse is accepted here rather than reported.
            if (!double.TryParse(Misc.ReplaceDecimalPoint(textBoxPostTime.Text), out value))
                return true;
            if (value > maxValue || value < minValue)
            {
                MessageBox.Show(String.Format(Resource.MethodUI_ValidateMethodSettings_PostTime,
                    minValue, maxValue));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks flow, start time, minimum pressure and maximum pressure for pumps 1 to 4, in that
        /// order, against one shared limit per kind. The first failure shows a message naming the
        /// pump and the range, and returns false.
        /// </summary>
        private bool ValidatePumps()
        {
            double minVal = 0, maxVal = 0;
            // The same "PumpFlow" limit is looked up again for each pump, and a pump's check is
            // skipped when the lookup returns false. Example: with limits 0 to 20, a pump 2 flow
            // of "25" is greater than 20 and fails with the Pump2Flow message.
            if (MethodDataObject.GetLimit<double>("PumpFlow", ref minVal, ref maxVal))
            {
                if ((double.Parse(textBoxPump1Flow.Text) > maxVal) || (double.Parse(textBoxPump1Flow.Text) < minVal))
                {
                    MessageBox.Show(String.Format(Resource.MethodUI_ValidateMethodSettings_Pump1Flow,
                        minVal, maxVal));
                    return false;
                }
            }
            if (MethodDataObject.GetLimit<double>("PumpFlow", ref minVal, ref maxVal))
            {
                if ((double.Parse(textBoxPump2Flow.Text) > maxVal) || (double.Parse(textBoxPump2Flow.Text) < minVal))
                {
                    MessageBox.Show(String.Format(Resource.MethodUI_ValidateMethodSettings_Pump2Flow,
                        minVal, maxVal));
                    return false;
                }
            }
            if (MethodDataObject.GetLimit<double>("PumpFlow", ref minVal, ref maxVal))
            {
                if ((double.Parse(textBoxPump3Flow.Text) > maxVal) || (double.Parse(textBoxPump3Flow.Text) < minVal))
                {
                    MessageBox.Show(String.Format(Resource.MethodUI_ValidateMethodSettings_Pump3Flow,
                        minVal, maxVal));
                    return false;
                }
            }
            if (MethodDataObject.GetLimit<double>("PumpFlow", ref minVal, ref maxVal))
            {
                if ((double.Parse(textBoxPump4Flow.Text) > maxVal) || (double.Parse(textBoxPump4Flow.Text) < minVal))
                {
                    MessageBox.Show(String.Format(Resource.MethodUI_ValidateMethodSettings_Pump4Flow,
                        minVal, maxVal));
                    return false;
                }
            }

            // Start times are read as integers, so text with a decimal part, such as "1.5", makes
            // int.Parse throw rather than fail the range check.
            int minStart = 0, maxStart = 0;
            if (MethodDataObject.GetLimit<int>("PumpStartTime", ref minStart, ref maxStart))
            {
                if ((int.Parse(textBoxPump1StartTime.Text) > maxStart) || (int.Parse(textBoxPump1StartTime.Text) < minStart))
                {
                    MessageBox.Show(String.Format(Resource.MethodUI_ValidateMethodSettings_Pump1StartTime,
                        minStart, maxStart));
                    return false;
                }
            }
            if (MethodDataObject.GetLimit<int>("PumpStartTime", ref minStart, ref maxStart))
            {
                if ((int.Parse(textBoxPump2StartTime.Text) > maxStart) || (int.Parse(textBoxPump2StartTime.Text) < minStart))
                {
                    MessageBox.Show(String.Format(Resource.MethodUI_ValidateMethodSettings_Pump2StartTime,
                        minStart, maxStart));
                    return false;
                }
            }
            if (MethodDataObject.GetLimit<int>("PumpStartTime", ref minStart, ref maxStart))
            {
                if ((int.Parse(textBoxPump3StartTime.Text) > maxStart) || (int.Parse(textBoxPump3StartTime.Text) < minStart))
                {
                    MessageBox.Show(String.Format(Resource.MethodUI_ValidateMethodSettings_Pump3StartTime,
                        minStart, maxStart));
                    return false;
                }
            }
            if (MethodDataObject.GetLimit<int>("PumpStartTime", ref minStart, ref maxStart))
            {
                if ((int.Parse(textBoxPump4StartTime.Text) > maxStart) || (int.Parse(textBoxPump4StartTime.Text) < minStart))
                {
                    MessageBox.Show(String.Format(Resource.MethodUI_ValidateMethodSettings_Pump4StartTime,
                        minStart, maxStart));
                    return false;
                }
            }

            // Pressure limits are in MPa as given by the limit names. The same double.Parse rules
            // apply, so non-numeric text throws instead of being reported.
            double minPMin = 0, maxPMin = 0;
            if (MethodDataObject.GetLimit<double>("PumpPMinMPa", ref minPMin, ref maxPMin))
            {
                if ((double.Parse(textBoxPump1PMin.Text) > maxPMin) || (double.Parse(textBoxPump1PMin.Text) < minPMin))
                {
                    MessageBox.Show(String.Format(Resource.MethodUI_ValidateMethodSettings_Pump1PMin,
                        minPMin, maxPMin));
                    return false;
                }
            }
            if (MethodDataObject.GetLimit<double>("PumpPMinMPa", ref minPMin, ref maxPMin))
            {
                if ((double.Parse(textBoxPump2PMin.Text) > maxPMin) || (double.Parse(textBoxPump2PMin.Text) < minPMin))
                {
                    MessageBox.Show(String.Format(Resource.MethodUI_ValidateMethodSettings_Pump2PMin,
                        minPMin, maxPMin));
                    return false;
                }
            }
            if (MethodDataObject.GetLimit<double>("PumpPMinMPa", ref minPMin, ref maxPMin))
            {
                if ((double.Parse(textBoxPump3PMin.Text) > maxPMin) || (double.Parse(textBoxPump3PMin.Text) < minPMin))
                {
                    MessageBox.Show(String.Format(Resource.MethodUI_ValidateMethodSettings_Pump3PMin,
                        minPMin, maxPMin));
                    return false;
                }
            }
            if (MethodDataObject.GetLimit<double>("PumpPMinMPa", ref minPMin, ref maxPMin))
            {
                if ((double.Parse(textBoxPump4PMin.Text) > maxPMin) || (double.Parse(textBoxPump4PMin.Text) < minPMin))
                {
                    MessageBox.Show(String.Format(Resource.MethodUI_ValidateMethodSettings_Pump4PMin,
                        minPMin, maxPMin));
                    return false;
                }
            }

            double minPMax = 0, maxPMax = 0;
            if (MethodDataObject.GetLimit<double>("PumpPMaxMPa", ref minPMax, ref maxPMax))
            {
                if ((double.Parse(textBoxPump1PMax.Text) > maxPMax) || (double.Parse(textBoxPump1PMax.Text) < minPMax))
                {
                    MessageBox.Show(String.Format(Resource.MethodUI_ValidateMethodSettings_Pump1PMax,
                        minPMax, maxPMax));
                    return false;
                }
            }
            if (MethodDataObject.GetLimit<double>("PumpPMaxMPa", ref minPMax, ref maxPMax))
            {
                if ((double.Parse(textBoxPump2PMax.Text) > maxPMax) || (double.Parse(textBoxPump2PMax.Text) < minPMax))
                {
                    MessageBox.Show(String.Format(Resource.MethodUI_ValidateMethodSettings_Pump2PMax,
                        minPMax, maxPMax));
                    return false;
                }
            }
            if (MethodDataObject.GetLimit<double>("PumpPMaxMPa", ref minPMax, ref maxPMax))
            {
                if ((double.Parse(textBoxPump3PMax.Text) > maxPMax) || (double.Parse(textBoxPump3PMax.Text) < minPMax))
                {
                    MessageBox.Show(String.Format(Resource.MethodUI_ValidateMethodSettings_Pump3PMax,
                        minPMax, maxPMax));
                    return false;
                }
            }
            if (MethodDataObject.GetLimit<double>("PumpPMaxMPa", ref minPMax, ref maxPMax))
            {
                if ((double.Parse(textBoxPump4PMax.Text) > maxPMax) || (double.Parse(textBoxPump4PMax.Text) < minPMax))
                {
                    MessageBox.Show(String.Format(Resource.MethodUI_ValidateMethodSettings_Pump4PMax,
                        minPMax, maxPMax));
                    return false;
                }
            }

            // Reached only when every pump field passed or had no limit.
            return true;
        }

        /// <summary>
        /// Checks the single gradient pump's flow, start time and pressure limits against the same
        /// shared pump limits used by ValidatePumps.
        /// </summary>
        private bool ValidateGradientPumps()
        {
            double minVal = 0, maxVal = 0;
            if (MethodDataObject.GetLimit<double>("PumpFlow", ref minVal, ref maxVal))
            {
                if ((double.Parse(textBoxGradientPumpFlow.Text) > maxVal) || (double.Parse(textBoxGradientPumpFlow.Text) < minVal))
                {
                    // The gradient pump reuses the pump 1 message resources, so an error here
                    // reads as a pump 1 value.
                    MessageBox.Show(String.Format(Resource.MethodUI_ValidateMethodSettings_Pump1Flow,
                        minVal, maxVal));
                    return false;
                }
            }

            int minStart = 0, maxStart = 0;
            if (MethodDataObject.GetLimit<int>("PumpStartTime", ref minStart, ref maxStart))
            {
                if ((int.Parse(textBoxGradientPumpStartTime.Text) > maxStart) || (int.Parse(textBoxGradientPumpStartTime.Text) < minStart))
                {
                    MessageBox.Show(String.Format(Resource.MethodUI_ValidateMethodSettings_Pump1StartTime,
                        minStart, maxStart));
                    return false;
                }
            }

            double minPMin = 0, maxPMin = 0;
            if (MethodDataObject.GetLimit<double>("PumpPMinMPa", ref minPMin, ref maxPMin))
            {
                if ((double.Parse(textBoxGradientPumpPMin.Text) > maxPMin) || (double.Parse(textBoxGradientPumpPMin.Text) < minPMin))
                {
                    MessageBox.Show(String.Format(Resource.MethodUI_ValidateMethodSettings_Pump1PMin,
                        minPMin, maxPMin));
                    return false;
                }
            }

            double minPMax = 0, maxPMax = 0;
            if (MethodDataObject.GetLimit<double>("PumpPMaxMPa", ref minPMax, ref maxPMax))
            {
                if ((double.Parse(textBoxGradientPumpPMax.Text) > maxPMax) || (double.Parse(textBoxGradientPumpPMax.Text) < minPMax))
                {
                    MessageBox.Show(String.Format(Resource.MethodUI_ValidateMethodSettings_Pump1PMax,
                        minPMax, maxPMax));
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns the larger of minTime and the latest step time over all dose-in gradient time
        /// tables. Example: minTime 30 and steps at 10, 45 and 20 give 45; with no later step it
        /// returns minTime.
        /// </summary>
        private double GetMinDoseInGradientTime(double minTime)
        {
            double minDoseInGradientTime = minTime;
            double actTime = minTime;
            // With no dose-in data at any level, minTime is returned unchanged, so the caller's
            // comparison always passes.
            if (methodDataObject.DoseIn?.DoseInData?.DoseInGradientData == null)
                return minDoseInGradientTime;
            foreach (DoseInGradientData doseInData in methodDataObject.DoseIn.DoseInData.DoseInGradientData)
            {
                if (doseInData.TimeTable != null)
                {
                    foreach (GradientStep step in doseInData.TimeTable)
                    {
                        if(actTime < step.Time)
                            actTime = step.Time;
                    }
                }
            }
            // actTime starts at minTime and only grows, so this assignment is where a step later
            // than minTime raises the result.
            if(minDoseInGradientTime < actTime)
                minDoseInGradientTime = actTime;
            return minDoseInGradientTime;
        }

        /// <summary>
        /// Fails when the run time, recording time plus post time, ends before the latest dose-in
        /// gradient step. It passes when either limit is missing or either text does not parse.
        /// </summary>
        private bool ValidateMinDoseInGradientTime()
        {
            double minRecordingTime = 0, maxRecordingTime = 0;
            if (!MethodDataObject.GetLimit<double>("RecordingTime", ref minRecordingTime, ref maxRecordingTime))
                return true;
            //saved data have to have decimal point, not decimal separator
            double recordingTime;
            if (!double.TryParse(RCNet_Misc.ReplaceDecimalPoint(textBoxRecordingTime.Text), out recordingTime))
                return true;

            double minPostTime = 0, maxPostTime = 0;
            if (!MethodDataObject.GetLimit<double>("PostTime", ref minPostTime, ref maxPostTime))
                return true;
            //saved data have to have decimal point, not decimal separator
            double postTime;
            if (!double.TryParse(RCNet_Misc.ReplaceDecimalPoint(textBoxPostTime.Text), out postTime))
                return true;

            // Example: recording 20 and post 5 give 25; a dose-in step at 30 makes min 30, and the
            // check below fails.
            double totalTime = recordingTime + postTime;

            double min = GetMinDoseInGradientTime(totalTime);
            // min is never below totalTime, so this can fail only when some step time exceeds the
            // run time.
            if ((totalTime) < min)
            {
                // The message receives the needed time and the maximum recording time as its two
                // arguments.
                MessageBox.Show(String.Format(Resource.MethodUI_ValidateMethodSettings_MinDoseInGradientTime,
                    min, maxRecordingTime));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the larger of minTime and the latest step time in the eluent gradient time
        /// table. Example: minTime 25 and steps at 0, 12 and 40 give 40.
        /// </summary>
        private double GetMinGradientTime(double minTime)
        {
            double minGradientTime = minTime;
            double actTime = minTime;
            if (methodDataObject.GradientPump?.GradientData?.TimeTable != null)
            {
                foreach (GradientLine step in methodDataObject.GradientPump.GradientData.TimeTable)
                {
                    if (actTime < step.Time)
                        actTime = step.Time;
                }
            }
            if (minGradientTime < actTime)
                minGradientTime = actTime;
            return minGradientTime;
        }

        /// <summary>
        /// Fails when recording time plus post time ends before the last eluent gradient step. A
        /// missing limit or unparsable text lets it pass, as in the dose-in check.
        /// </summary>
        private bool ValidateMinGradientTime()
        {
            double minRecordingTime = 0, maxRecordingTime = 0;
            if (!MethodDataObject.GetLimit<double>("RecordingTime", ref minRecordingTime, ref maxRecordingTime))
                return true;
            //saved data have to have decimal point, not decimal separator
            double recordingTime;
            if (!double.TryParse(RCNet_Misc.ReplaceDecimalPoint(textBoxRecordingTime.Text), out recordingTime))
                return true;

            double minPostTime = 0, maxPostTime = 0;
            if (!MethodDataObject.GetLimit<double>("PostTime", ref minPostTime, ref maxPostTime))
                return true;
            //saved data have to have decimal point, not decimal separator
            double postTime;
            if (!double.TryParse(RCNet_Misc.ReplaceDecimalPoint(textBoxPostTime.Text), out postTime))
                return true;

            double totalTime = recordingTime + postTime;

            double min = GetMinGradientTime(totalTime);
            if ((totalTime) < min)
            {
                MessageBox.Show(String.Format(Resource.MethodUI_ValidateMethodSettings_MinGradientTime,
                    min, maxRecordingTime));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks the recording time against the inclusive "RecordingTime" range. A missing limit
        /// or text that does not parse after ReplaceDecimalPoint is treated as valid.
        /// </summary>
        private bool ValidateRecordingTime()
        {
            double minValue = 0, maxValue = 0;
            if (!MethodDataObject.GetLimit<double>("RecordingTime", ref minValue, ref maxValue))
                return true;
            double value;
            if (!double.TryParse(RCNet_Misc.ReplaceDecimalPoint(textBoxRecordingTime.Text), out value))
                return true;
            // Example: with limits 1 to 999, a value of 0.5 is below the minimum and shows the
            // RecordingTime message with 1 and 999.
            if (value > maxValue || value < minValue)
            {
                MessageBox.Show(String.Format(Resource.MethodUI_ValidateMethodSettings_RecordingTime,
                    minValue, maxValue));
                return false;
            }
            return true;
        }
        #endregion
    }
}
