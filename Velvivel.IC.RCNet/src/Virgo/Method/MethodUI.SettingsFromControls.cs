/*
 * Copies values from the form's WinForms and Infragistics controls into the shared
 * methodDataObject, runs the method validation chain, and opens the amperometric settings dialogs
 * with a restore on cancel. Most Get…Settings methods parse control text with double.Parse or
 * int.Parse, log any exception and rethrow it, so a single bad field aborts the caller.
 * configDataObject supplies the instrument setup: detector and MSB lists for the time-table
 * editor, plus regeneration and dose-in XML that is parsed again on every membership check.
 * customControlsDictionary and isDirty are shared across the partial class. Inside
 * GetMSMMethodSettings, the suppressor values must be written before the regeneration copy,
 * because that copy reads them back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Agilent.RapidControl.UI.MethodInterfaces;
using Infragistics.Win.UltraWinEditors;
using Velvivel.IC.Control.VADetector;
using Velvivel.IC.Method;
using Velvivel.IC.Method.Instruments.Modules;
using Velvivel.IC.Method.ReadOnlyCollection;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.LogHelpers;
using Velvivel.IC.RCNet.TTEditor;
using Velvivel.IC.RCNet.Virgo.DoseIn;
using Velvivel.IC.RCNet.Virgo.Regeneration;
using static Velvivel.IC.RCNet.Virgo.Method.AmperometricDetectorDataObject;

namespace Velvivel.IC.RCNet.Virgo.Method
{
    /// <summary>
    /// Implements the method interface to communicate with the Rapid Control Framework.
    /// </summary>
    public partial class MethodUI : Helper.WinFormsControlBase, IRCUIMethodModifyState, IRCUIMethodResolution, IRCUIMethodControl {
        #region Public Methods

        /// <summary>
        /// Set ReadOnlyMode
        /// </summary>
        /// <param name="readOnly"></param>
        public void SetReadOnlyMode(bool readOnly)
        {
            Debug.Log(1, string.Empty);

            // A call from a non-UI thread is sent synchronously to the control's thread through
            // Invoke, and the recursive call then runs there. On the UI thread only the log call
            // runs.
            if (InvokeRequired)
            {
                Invoke(new Action(() => { SetReadOnlyMode(readOnly); }));
            }
        }

        /// <summary>
        /// Shows the help page.
        /// </summary>
        public void ShowHelp()
        {
            Debug.Log(1, string.Empty);
            // Invoke blocks until the recursive call has run on the UI thread, where
            // InvokeRequired is false and the else branch does the work.
            if (InvokeRequired)
            {
                Invoke(new Action(ShowHelp));
            }
            else
            {
                // With no focused child control, general help for this control is shown.
                if (ActiveControl != null)
                {
                    // The four pump group boxes map to zero-based positions 0 to 3. For example,
                    // focus inside groupBoxPump2 checks position 1. If that pump takes part in a
                    // dose-in gradient, the dosino gradient time-table help is shown instead of
                    // the pump help.
                    if (ActiveControl.Parent?.Name == "groupBoxPump1" && IsPumpPartOfDoseInGradient(0))
                    {
                        HelpProvider.ShowHelp("Velvivel.IC.RCNet.Virgo.DoseIn.DosinoGradient.dataGridViewDosinoGradientTimeTable");
                        return;
                    }

                    if (ActiveControl.Parent?.Name == "groupBoxPump2" && IsPumpPartOfDoseInGradient(1))
                    {
                        HelpProvider.ShowHelp("Velvivel.IC.RCNet.Virgo.DoseIn.DosinoGradient.dataGridViewDosinoGradientTimeTable");
                        return;
                    }

                    if (ActiveControl.Parent?.Name == "groupBoxPump3" && IsPumpPartOfDoseInGradient(2))
                    {
                        HelpProvider.ShowHelp("Velvivel.IC.RCNet.Virgo.DoseIn.DosinoGradient.dataGridViewDosinoGradientTimeTable");
                        return;
                    }

                    if (ActiveControl.Parent?.Name == "groupBoxPump4" && IsPumpPartOfDoseInGradient(3))
                    {
                        HelpProvider.ShowHelp("Velvivel.IC.RCNet.Virgo.DoseIn.DosinoGradient.dataGridViewDosinoGradientTimeTable");
                        return;
                    }

                    // Reached when focus sits in any other container, or when the focused pump is
                    // not part of a dose-in gradient.
                    HelpProvider.ShowHelp(this);
                }
                else
                {
                    HelpProvider.ShowHelp(this);
                }
            }
        }

        /// <summary>
        /// Validates the method settings.
        /// </summary>
        public bool ValidateMethodSettings()
        {
            Debug.Log(1, string.Empty);
            if (InvokeRequired) {
                // Invoke returns object, so the bool result of the recursive UI-thread call is
                // unboxed here. The caller blocks until validation finishes.
                return (bool)Invoke(new Func<bool>(ValidateMethodSettings));
            }

            // The checks run in this fixed order and stop at the first failure. For example, if
            // ValidatePostTime returns false, then pumps, MSM, injectors, MCSs and degassers are
            // not checked at all.
            if (!ValidateMinGradientTime()) {
                return false;
            }

            if (!ValidateMinDoseInGradientTime()) {
                return false;
            }

            if (!ValidateRecordingTime()) {
                return false;
            }

            if (!ValidatePostTime()) {
                return false;
            }

            if (!ValidatePumps()) {
                return false;
            }

            if (!ValidateMSM()) {
                return false;
            }
            
            if (!ValidateInjectors()) {
                return false;
            }

            if (!ValidateMCSs()) {
                return false;
            }

            if (!ValidateDegassers()) {
                return false;
            }
            
            // Reached only when all nine checks have returned true.
            return true;
        }

        #endregion

        #region private Methods

        /// <summary>
        /// Adds the custom control.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <param name="errorProvider">The error provider.</param>
        private void AddCustomControl(System.Windows.Forms.Control control, ErrorProvider errorProvider)
        {
            // The dictionary is created lazily. ClearProviders sets it back to null, so the first
            // registration after a clear builds a new one.
            if (customControlsDictionary == null) {
                customControlsDictionary = new Dictionary<string, CustomControl>();
            }

            // Entries are keyed by control name. Registering a second control with the same name
            // is ignored, and the first entry with its error provider is kept.
            if (!customControlsDictionary.ContainsKey(control.Name))
            {
                customControlsDictionary.Add(control.Name, new CustomControl(control, errorProvider));
            }
        }
        

        /// <summary>
        /// Handles the Click event of the buttonSettings control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ButtonSettings_Click(object sender, EventArgs e)
        {
            Debug.Log(1, "start");

            try {
                DialogFormBase dlg;
                // The value returned by Misc.Clone and the current dirty flag are held so that a
                // dialog closed without OK can put both back.
                AmperometricDetectorDataObject restoreAmpDetectorData = Misc.Clone<AmperometricDetectorDataObject>(methodDataObject.AmperometricDetector);
                bool restoreDirty = isDirty;

                // SelectedIndex is turned into text and parsed as the enum. Enum.Parse accepts
                // numeric strings, so index 1 yields the member whose value is 1. With no
                // selection, "-1" parses to -1 and falls into the default case below.
                object item = Enum.Parse(typeof(AmperometricMeasuringMode), comboBoxMeasuringMode.SelectedIndex.ToString());

                if (item is AmperometricMeasuringMode) {
                    switch ((AmperometricMeasuringMode)item) {
                        case AmperometricMeasuringMode.DC:
                            // Each dialog receives the live AmperometricDetector object, and
                            // ProfileSettingChanged is attached so property changes are reported
                            // while the dialog is open.
                            dlg = new DialogFormAmperometricDCSettings(methodDataObject.AmperometricDetector);
                            dlg.PropertyChanged += ProfileSettingChanged;
                            break;
                        case AmperometricMeasuringMode.PAD:
                            dlg = new DialogFormAmperometricPADSettings(methodDataObject.AmperometricDetector);
                            dlg.PropertyChanged += ProfileSettingChanged;
                            break;
                        case AmperometricMeasuringMode.IPAD:
                            dlg = new DialogFormAmperometricFlexiPADSettings(methodDataObject.AmperometricDetector);
                            dlg.PropertyChanged += ProfileSettingChanged;
                            break;
                        default:
                            // An index with no matching mode throws. The catch below logs it, so
                            // no dialog appears and the method data stays as it was.
                            throw new ArgumentOutOfRangeException("AmperometricDetectorMeasuringMode");
                    }
                } else {
                    throw new ArgumentOutOfRangeException("AmperometricDetectorMeasuringMode");
                }

                dlg.StartPosition = FormStartPosition.CenterParent;

                // Any result other than OK, such as Cancel or the close box, swaps the saved
                // object back in and restores the previous dirty flag. OK keeps every change the
                // dialog made to the live object.
                if (dlg.ShowDialog() != DialogResult.OK) {
                    methodDataObject.AmperometricDetector = restoreAmpDetectorData;
                    SetDirty(restoreDirty);
                }

                // The handler is detached once the dialog has closed.
                dlg.PropertyChanged -= ProfileSettingChanged;
            } catch (Exception ex) {
                // Exceptions are logged and not rethrown, so the click handler returns normally.
                Debug.LogError(1, $"{ex}");
            }
                       
            Debug.Log(1, "end");
        }

        /// <summary>
        /// Handles the Click event of the buttonGradientPump1Eluent control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ButtonGradientPump1Eluent_Click(object sender, EventArgs e)
        {
            // The gradient pump has a single eluent dialog, so no pump index is passed.
            ShowGradientEluentSettings();
        }

        /// <summary>
        /// Handles the Click event of the buttonPump1DoseInGradient control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ButtonPump1DoseInGradient_Click(object sender, EventArgs e)
        {
            // The four dose-in buttons pass zero-based positions 0 to 3, the same numbering
            // ShowHelp uses for the pump group boxes.
            ShowDoseInGradientSettings(0);
        }

        /// <summary>
        /// Handles the Click event of the buttonPump2DoseInGradient control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ButtonPump2DoseInGradient_Click(object sender, EventArgs e)
        {
            ShowDoseInGradientSettings(1);
        }

        /// <summary>
        /// Handles the Click event of the buttonPump3DoseInGradient control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ButtonPump3DoseInGradient_Click(object sender, EventArgs e)
        {
            ShowDoseInGradientSettings(2);
        }

        /// <summary>
        /// Handles the Click event of the buttonPump4DoseInGradient control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ButtonPump4DoseInGradient_Click(object sender, EventArgs e)
        {
            ShowDoseInGradientSettings(3);
        }
        

        /// <summary>
        /// Clears the providers.
        /// </summary>
        private void ClearProviders()
        {
            // Each registered control has its error text set to an empty string, which removes the
            // ErrorProvider icon. Entries without a provider are skipped. The dictionary is then
            // discarded, and AddCustomControl rebuilds it on the next registration.
            if (customControlsDictionary != null) {
                foreach (CustomControl customControl in customControlsDictionary.Values) {
                    customControl.ErrorProvider?.SetError(customControl.Control, "");
                }

                customControlsDictionary.Clear();
                customControlsDictionary = null;
            }
        }

        /// <summary>
        /// Checks the method version.
        /// </summary>
        private void CheckMethodVersion()
        {
            Debug.Log(1, string.Empty);

            // The current method version is the literal 1. Any other stored value, lower or
            // higher, is overwritten with 1, logged and reported through LogEntry, and the method
            // is marked dirty.
            if (methodDataObject.VersionNumber != 1)
            {
                Debug.Log(1, $"Method Version = {methodDataObject.VersionNumber}, Current Version = {1}");

                methodDataObject.VersionNumber = 1;

                // The device name goes into the log parameters and is appended to the message
                // again. If no message text comes back, LogEntry is not raised, but the version is
                // still updated and the dirty flag still set.
                IList<IList<string>> commonParams = LogHelper.Instance.GetParamList(param0: "");
                IList<IList<string>> logParams = LogHelper.Instance.GetParamList(param0: configDataObject.DeviceName);

                string errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.Method, LogActionType.MethodIsCreatedInOlderDriverVersion, ExecutionState.succeeded,
                         commonParams, logParams);

                if (!string.IsNullOrEmpty(errorMessage))
                {
                    errorMessage += configDataObject.DeviceName;
                    LogEntry.Invoke(errorMessage, errorMessage);
                }

                SetDirty(true);
            }
            else
            {
                // When the version already matches, any image on the device name panel is cleared.
                if (deviceNamePanel.DeviceImage != null)
                {
                    deviceNamePanel.DeviceImage = null;
                }
            }
        }        
       
        /// <summary>
        /// Enable or disable Textboxes or buttons
        /// </summary>
        private void EnableDisableControls()
        {
            // Each enabled state mirrors its governing checkbox and all of them are recomputed on
            // every call, so the method can be called repeatedly in any state.
            ultraTextEditorMSM1Interval.Enabled = ultraCheckEditorMSM1AutoStep.Checked;
            ultraTextEditorMSM2Interval.Enabled = ultraCheckEditorMSM2AutoStep.Checked;

            textBoxPump1Flow.Enabled = checkBoxPump1On.Checked;
            textBoxPump1PMin.Enabled = checkBoxPump1On.Checked;
            textBoxPump1PMax.Enabled = checkBoxPump1On.Checked;
            textBoxPump1StartTime.Enabled = checkBoxPump1On.Checked;
            buttonPump1DoseInGradient.Enabled = checkBoxPump1On.Checked;

            textBoxPump2Flow.Enabled = checkBoxPump2On.Checked;
            textBoxPump2PMin.Enabled = checkBoxPump2On.Checked;
            textBoxPump2PMax.Enabled = checkBoxPump2On.Checked;
            textBoxPump2StartTime.Enabled = checkBoxPump2On.Checked;
            buttonPump2DoseInGradient.Enabled = checkBoxPump2On.Checked;

            textBoxPump3Flow.Enabled = checkBoxPump3On.Checked;
            textBoxPump3PMin.Enabled = checkBoxPump3On.Checked;
            textBoxPump3PMax.Enabled = checkBoxPump3On.Checked;
            textBoxPump3StartTime.Enabled = checkBoxPump3On.Checked;
            buttonPump3DoseInGradient.Enabled = checkBoxPump3On.Checked;

            textBoxPump4Flow.Enabled = checkBoxPump4On.Checked;
            textBoxPump4PMin.Enabled = checkBoxPump4On.Checked;
            textBoxPump4PMax.Enabled = checkBoxPump4On.Checked;
            textBoxPump4StartTime.Enabled = checkBoxPump4On.Checked;
            buttonPump4DoseInGradient.Enabled = checkBoxPump4On.Checked;

            // The gradient pump checkbox also governs the eluent dialog button and the four eluent
            // start-percentage boxes.
            textBoxGradientPumpFlow.Enabled = checkBoxGradientPumpOn.Checked;
            textBoxGradientPumpPMin.Enabled = checkBoxGradientPumpOn.Checked;
            textBoxGradientPumpPMax.Enabled = checkBoxGradientPumpOn.Checked;
            textBoxGradientPumpStartTime.Enabled = checkBoxGradientPumpOn.Checked;
            buttonGradientPumpEluent.Enabled = checkBoxGradientPumpOn.Checked;
            textBoxEluentAPercentage.Enabled = checkBoxGradientPumpOn.Checked;
            textBoxEluentBPercentage.Enabled = checkBoxGradientPumpOn.Checked;
            textBoxEluentCPercentage.Enabled = checkBoxGradientPumpOn.Checked;
            textBoxEluentDPercentage.Enabled = checkBoxGradientPumpOn.Checked;

            textBoxPerPump1Rate.Enabled = checkBoxPerPump1On.Checked;
            textBoxPerPump2Rate.Enabled = checkBoxPerPump2On.Checked;
            textBoxPerPump3Rate.Enabled = checkBoxPerPump3On.Checked;
            textBoxPerPump4Rate.Enabled = checkBoxPerPump4On.Checked;

            checkBoxColumnHeaterWaitForStableTemp.Enabled = checkBoxColumnHeaterOn.Checked;
            textBoxColumnHeaterTemp.Enabled = checkBoxColumnHeaterOn.Checked;
        }
        

        /// <summary>
        /// Gets the basic method settings from the UI
        /// </summary>
        private void GetBasicMethodSettings()
        {
            Debug.Log(1, string.Empty);

            try {
                // Each time is reset to 0 before parsing, so empty or unparsable text gives 0
                // instead of keeping the old value. For example, "abc" stores 0. The text first
                // goes through Misc.ReplaceDecimalPoint.
                methodDataObject.RecordingTime = 0;
                double resultRecordingTime;
                if (double.TryParse(Misc.ReplaceDecimalPoint(textBoxRecordingTime.Text), out resultRecordingTime)) {
                    methodDataObject.RecordingTime = resultRecordingTime;
                }

                methodDataObject.PostTime = 0;
                double resultPostTime;
                if (double.TryParse(Misc.ReplaceDecimalPoint(textBoxPostTime.Text), out resultPostTime)) {
                    methodDataObject.PostTime = resultPostTime;
                }
            } catch (Exception e) {
                // The exception is logged and rethrown, so the caller still sees the failure.
                Debug.Log(1, e.Message);
                throw;
            }
        }

        /// <summary>
        /// Gets the column heater method settings.
        /// </summary>
        private void GetColumnHeaterMethodSettings()
        {
            Debug.Log(1, string.Empty);

            try {
                methodDataObject.Thermostat.ColumnHeaterOn = checkBoxColumnHeaterOn.Checked;
                methodDataObject.Thermostat.ColumnHeaterWaitForStableTemp = checkBoxColumnHeaterWaitForStableTemp.Checked;
                // Unlike the recording and post times, this uses double.Parse directly. Empty or
                // non-numeric text throws a FormatException, which is logged and rethrown.
                methodDataObject.Thermostat.ColumnHeaterTemp = double.Parse(textBoxColumnHeaterTemp.Text);
            } catch (Exception e) {
                Debug.Log(1, e.Message);
                throw;
            }
        }

        /// <summary>
        /// Gets the amperometric detector settings.
        /// </summary>
        private void GetAmperometricDetectorSettings()
        {
            // This method has no try/catch, so a parse failure goes straight to the caller without
            // being logged here.
            methodDataObject.AmperometricDetector.AmperometricDetectorWaitForStableTemp =
                checkBoxMonitorTemperatureStability.Checked;
            // The cell temperature must be integer text. For example, "35.5" makes int.Parse
            // throw.
            methodDataObject.AmperometricDetector.AmperometricDetectorTemp = int.Parse(textBoxCellTemperature.Text);
            // Both combo box indices are stored as raw integers, and -1 is stored when nothing is
            // selected.
            methodDataObject.AmperometricDetector.AmperometricDetectorMeasuringMode = comboBoxMeasuringMode.SelectedIndex;
            methodDataObject.AmperometricDetector.AmperometricCellState = comboBoxCellState.SelectedIndex;
        }

        /// <summary>
        /// Gets the conductivity detector method settings.
        /// </summary>
        private void GetConductivityDetectorMethodSettings()
        {
            Debug.Log(1, string.Empty);

            try {
                // Exactly two conductivity detectors are written, at indices 0 and 1, so the
                // collection needs at least two entries or the indexer throws.
                methodDataObject.ConductivityDetectors[0].ConductivityDetectorTempCoefficient =
                    double.Parse(textBoxCondDetector1TempCoeeficient.Text);
                methodDataObject.ConductivityDetectors[1].ConductivityDetectorTempCoefficient =
                    double.Parse(textBoxCondDetector2TempCoeeficient.Text);

                // Polarity is stored as the combo box index, and -1 when nothing is selected.
                methodDataObject.ConductivityDetectors[0].Polarity = comboBoxCondDetector1Polarity.SelectedIndex;
                methodDataObject.ConductivityDetectors[1].Polarity = comboBoxCondDetector2Polarity.SelectedIndex;
            } catch (Exception e) {
                Debug.Log(1, e.Message);
                throw;
            }
        }

        /// <summary>
        /// Gets the degasser method settings.
        /// </summary>
        private void GetDegasserMethodSettings()
        {
            Debug.Log(1, string.Empty);

            try {
                // Four degassers are written. If the collection holds fewer than four, the indexer
                // throws and the exception is logged and rethrown.
                methodDataObject.Degassers[0].DegasserOn = checkBoxDegasser1On.Checked;
                methodDataObject.Degassers[1].DegasserOn = checkBoxDegasser2On.Checked;
                methodDataObject.Degassers[2].DegasserOn = checkBoxDegasser3On.Checked;
                methodDataObject.Degassers[3].DegasserOn = checkBoxDegasser4On.Checked;
            } catch (Exception e) {
                Debug.Log(1, e.Message);
                throw;
            }
        }

        /// <summary>
        /// Gets the detectors
        /// </summary>
        /// <returns></returns>
        private List<TTEditor.InstrumentDetector> GetDetectors()
        {
            // Builds a new TTEditor detector entry for each configured detector, in configuration
            // order, with Index converted to text. Nothing is filtered out.
            var tempDetectors = new List<TTEditor.InstrumentDetector>();

            foreach (InstrumentDetector detector in configDataObject.Instrument.Detectors) {
                var aDetector = new TTEditor.InstrumentDetector {
                    Index = detector.Index.ToString(),
                    Description = detector.Description,
                    Name = detector.Name,
                    Type = detector.Type,
                };


                tempDetectors.Add(aDetector);
            }

            return tempDetectors;
        }

        /// <summary>
        /// Gets the gradient pump method settings.
        /// </summary>
        private void GetGradientPumpMethodSettings()
        {
            Debug.Log(1, string.Empty);

            try {
                // Flow and pressures are parsed as doubles, but the start time must be integer
                // text.
                methodDataObject.GradientPump.Active = checkBoxGradientPumpOn.Checked;
                methodDataObject.GradientPump.PumpFlow = double.Parse(textBoxGradientPumpFlow.Text);
                methodDataObject.GradientPump.PumpStartTime = int.Parse(textBoxGradientPumpStartTime.Text);
                methodDataObject.GradientPump.PumpPMinMPa = double.Parse(textBoxGradientPumpPMin.Text);
                methodDataObject.GradientPump.PumpPMaxMPa = double.Parse(textBoxGradientPumpPMax.Text);

                //Set same parameters in Gradient as ine pump, because the EMB connect only to the Gradient.
                if (methodDataObject.GradientPump.GradientData?.Gradient != null) {
                    // The gradient receives float copies of the pump values. Pmin and Pmax are
                    // stored in MPa on the pump and multiplied by MPA_TO_BAR for the gradient.
                    methodDataObject.GradientPump.GradientData.Gradient.Active = methodDataObject.GradientPump.Active;
                    methodDataObject.GradientPump.GradientData.Gradient.Flow = (float)methodDataObject.GradientPump.PumpFlow;
                    methodDataObject.GradientPump.GradientData.Gradient.Pmax =
                        (float)(methodDataObject.GradientPump.PumpPMaxMPa * MPA_TO_BAR);
                    methodDataObject.GradientPump.GradientData.Gradient.Pmin =
                        (float)(methodDataObject.GradientPump.PumpPMinMPa * MPA_TO_BAR);
                    methodDataObject.GradientPump.GradientData.Gradient.StartUpTime =
                        methodDataObject.GradientPump.PumpStartTime;
                    // UseStartUpTime is true only for a positive start time, so 0 or a negative
                    // value turns it off.
                    methodDataObject.GradientPump.GradientData.Gradient.UseStartUpTime =
                        methodDataObject.GradientPump.PumpStartTime > 0;

                    // An empty eluent box leaves that eluent's previous start percentage
                    // untouched. Non-integer text throws, and the exception is logged and
                    // rethrown.
                    if (!string.IsNullOrEmpty(textBoxEluentAPercentage.Text)) {
                        methodDataObject.GradientPump.GradientData.Gradient.EluentAStartPercentage =
                            int.Parse(textBoxEluentAPercentage.Text);
                    }

                    if (!string.IsNullOrEmpty(textBoxEluentBPercentage.Text)) {
                        methodDataObject.GradientPump.GradientData.Gradient.EluentBStartPercentage =
                            int.Parse(textBoxEluentBPercentage.Text);
                    }

                    if (!string.IsNullOrEmpty(textBoxEluentCPercentage.Text)) {
                        methodDataObject.GradientPump.GradientData.Gradient.EluentCStartPercentage =
                            int.Parse(textBoxEluentCPercentage.Text);
                    }

                    if (!string.IsNullOrEmpty(textBoxEluentDPercentage.Text)) {
                        methodDataObject.GradientPump.GradientData.Gradient.EluentDStartPercentage =
                            int.Parse(textBoxEluentDPercentage.Text);
                    }
                }
            } catch (Exception e) {
                Debug.Log(1, e.Message);
                throw;
            }
        }

        /// <summary>
        /// Gets the injector method settings.
        /// </summary>
        private void GetInjectorMethodSettings()
        {
            Debug.Log(1, string.Empty);

            try {
                // Each injector position is the raw combo box index, and -1 when nothing is
                // selected. Four injectors must exist in the collection.
                methodDataObject.Injectors[0].InjectorPosition = comboBoxInjector1Position.SelectedIndex;
                methodDataObject.Injectors[1].InjectorPosition = comboBoxInjector2Position.SelectedIndex;
                methodDataObject.Injectors[2].InjectorPosition = comboBoxInjector3Position.SelectedIndex;
                methodDataObject.Injectors[3].InjectorPosition = comboBoxInjector4Position.SelectedIndex;
            } catch (Exception e) {
                Debug.Log(1, e.Message);
                throw;
            }
        }

        /// <summary>
        /// Gets the MCS method settings.
        /// </summary>
        private void GetMCSMethodSettings()
        {
            Debug.Log(1, string.Empty);

            try {
                // Four CO2 suppressors are written, so the collection must hold at least four
                // entries.
                methodDataObject.Co2Suppressors[0].MCSOn = checkBoxMCS1On.Checked;
                methodDataObject.Co2Suppressors[1].MCSOn = checkBoxMCS2On.Checked;
                methodDataObject.Co2Suppressors[2].MCSOn = checkBoxMCS3On.Checked;
                methodDataObject.Co2Suppressors[3].MCSOn = checkBoxMCS4On.Checked;
            } catch (Exception e) {
                Debug.Log(1, e.Message);
                throw;
            }
        }

        /// <summary>
        /// Gets the MSB devices
        /// </summary>
        /// <returns></returns>
        private List<TTEditor.InstrumentMsbDevice> GetMsbDevices() {
            // Each configured MSB device is converted with a Default configuration type. The type
            // is then changed to Regeneration or DoseInGradient according to the instrument XML.
            var tempMsbDevices = new List<TTEditor.InstrumentMsbDevice>();

            foreach (InstrumentMsbDevice msbDevice in configDataObject.Instrument.MsbDevices) {
                var aMsbDevice = new TTEditor.InstrumentMsbDevice {
                    Index = msbDevice.Index.ToString(),
                    Description = msbDevice.Description,
                    Name = msbDevice.Name,
                    Type = msbDevice.Type,
                    Volume = msbDevice.Volume,
                    ConfigurationType = TTEditor.InstrumentMsbDevice.MsbDeviceType.Default,
                };

                // Regeneration is checked first, so a device listed in both the regeneration and
                // the dose-in data is tagged Regeneration. Each check parses its XML again, so n
                // devices can cost up to 2n parses.
                if (IsPartOfRegeneration(msbDevice.Index)) {
                    aMsbDevice.ConfigurationType = TTEditor.InstrumentMsbDevice.MsbDeviceType.Regeneration;
                } else if (IsPartOfDoseInGradient(msbDevice.Index)) {
                    aMsbDevice.ConfigurationType = TTEditor.InstrumentMsbDevice.MsbDeviceType.DoseInGradient;
                }

                tempMsbDevices.Add(aMsbDevice);
            }

            return tempMsbDevices;
        }

        /// <summary>
        /// Determines whether the specified index is part of regeneration.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>
        ///   <c>true</c> if the specified index is part of regeneration; otherwise, <c>false</c>.
        /// </returns>
        private bool IsPartOfRegeneration(int index)
        {
            // A null or empty regeneration string means nothing is configured, and the answer is
            // false without any parsing.
            if (string.IsNullOrEmpty(configDataObject.Instrument.Regeneration)) {
                return false;
            }

            RegenerationData regenerationData = RegenerationData.FromXml(configDataObject.Instrument.Regeneration);

            // True when any configured MSM module has the given index. A null module list gives
            // false.
            return regenerationData.MsmModules != null && regenerationData.MsmModules.Any(msm => msm.Index == index);
        }

        /// <summary>
        /// Determines whether the specified index is part of gradient.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>
        ///   <c>true</c> if the specified index is part of gradient; otherwise, <c>false</c>.
        /// </returns>
        private bool IsPartOfDoseInGradient(int index)
        {
            if (string.IsNullOrEmpty(configDataObject.Instrument.DoseIn)) {
                return false;
            }

            DoseInData doseInData = DoseInData.FromXml(configDataObject.Instrument.DoseIn);

            // The null-conditional on GradientDosino makes entries without a dosino never match,
            // because a null index compared with an int is false.
            return doseInData.DoseInGradientData != null &&
                    doseInData.DoseInGradientData.Any(gradient => gradient.GradientDosino?.Index == index);
        }

        /// <summary>
        /// Determines whether the specified index [is dose in dosino part of configuration].
        /// </summary>
        /// <param name="position">The position.</param>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        private bool IsDoseInDosinoPartOfConfiguration(int position, int index)
        {
            if (string.IsNullOrEmpty(configDataObject.Instrument.DoseIn)) {
                return false;
            }

            DoseInData doseInData = DoseInData.FromXml(configDataObject.Instrument.DoseIn);

            // The Count check returns false for a position past the end instead of throwing. For
            // example, with Dosinos [3, 5], position 1 and index 5 gives true, and position 2
            // gives false.
            if (doseInData.Dosinos.Count > position && doseInData.Dosinos[position] == index)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Is the index for dose in pump 1 to 4?
        /// </summary>
        /// <param name="position"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private bool IsDoseInPumpPartOfConfiguration(int position, int index)
        {
            if (string.IsNullOrEmpty(configDataObject.Instrument.DoseIn))
            {
                return false;
            }

            DoseInData doseInData = DoseInData.FromXml(configDataObject.Instrument.DoseIn);

            // Works the same way as the dosino check, but on the dose-in Pumps list. For example,
            // with Pumps [2], position 0 and index 2 gives true.
            if (doseInData.Pumps.Count > position && doseInData.Pumps[position] == index)
            {
                return true;
            }
            return false;
        }

       
        /// <summary>
        /// Gets the MSM method settings.
        /// </summary>
        private void GetMSMMethodSettings()
        {
            Debug.Log(1, string.Empty);

            try {
                // The suppressor fields must be written before the regeneration call, because
                // GetMSM1RegenerationMethodSettings copies them into the module.
                methodDataObject.Suppressors[0].MSMAutoStepInterval = int.Parse(ultraTextEditorMSM1Interval.Text);
                methodDataObject.Suppressors[0].MSMAutoStep = ultraCheckEditorMSM1AutoStep.Checked;

                // MSM1 needs at least one regeneration module and MSM2 needs at least two. For
                // example, with one module only MSM1 is copied, while Suppressors[1] is still
                // filled from its controls.
                if (methodDataObject.Regeneration?.RegenerationData?.MsmModules != null &&
                    methodDataObject.Regeneration?.RegenerationData?.MsmModules.Count > 0) {
                    GetMSM1RegenerationMethodSettings();
                }

                methodDataObject.Suppressors[1].MSMAutoStepInterval = int.Parse(ultraTextEditorMSM2Interval.Text);
                methodDataObject.Suppressors[1].MSMAutoStep = ultraCheckEditorMSM2AutoStep.Checked;

                if (methodDataObject.Regeneration?.RegenerationData?.MsmModules != null &&
                    methodDataObject.Regeneration?.RegenerationData?.MsmModules.Count > 1) {
                    GetMSM2RegenerationMethodSettings();
                }
            } catch (Exception e) {
                Debug.Log(1, e.Message);
                throw;
            }
        }

        /// <summary>
        /// Gets the MSM1 regeneration method settings.
        /// </summary>
        private void GetMSM1RegenerationMethodSettings()
        {
            Debug.Log(1, string.Empty);

            try {
                // The guard is repeated here so that a direct call with no modules returns without
                // changing anything.
                if (methodDataObject.Regeneration?.RegenerationData?.MsmModules == null || methodDataObject.Regeneration?.RegenerationData?.MsmModules.Count == 0) {
                    return;
                }

                // The auto-step interval and switch are taken from Suppressors[0], not from the
                // controls, so they reflect whatever GetMSMMethodSettings stored just before.
                methodDataObject.Regeneration.RegenerationData.MsmModules[0].AutoStepInterval = methodDataObject.Suppressors[0].MSMAutoStepInterval;
                methodDataObject.Regeneration.RegenerationData.MsmModules[0].AutoStepOn = methodDataObject.Suppressors[0].MSMAutoStep;
                // Solution 1 is always marked active, whereas solution 2 follows its checkbox
                // below.
                methodDataObject.Regeneration.RegenerationData.MsmModules[0].Solution1Active = true;

                // An empty box keeps the module's existing value. Non-numeric text throws, and the
                // exception is logged and rethrown.
                if (!string.IsNullOrEmpty(textBoxDosingVolumeSolution1MSM1.Text)) {
                    methodDataObject.Regeneration.RegenerationData.MsmModules[0].DosingVolumeSolution1 = double.Parse(textBoxDosingVolumeSolution1MSM1.Text);
                }

                if (!string.IsNullOrEmpty(textBoxDosingTimeSolution1MSM1.Text)) {
                    methodDataObject.Regeneration.RegenerationData.MsmModules[0].DosingTimeSolution1 = double.Parse(textBoxDosingTimeSolution1MSM1.Text);
                }

                if (!string.IsNullOrEmpty(textBoxDosingRateSolution1MSM1.Text)) {
                    methodDataObject.Regeneration.RegenerationData.MsmModules[0].DosingRateSolution1 = double.Parse(textBoxDosingRateSolution1MSM1.Text);
                }

                // A SelectedIndex of -1 means no port is chosen, and the stored port is left
                // unchanged. Otherwise the selected item is cast to EnumClass<Msm.DosinoPort> and
                // its Value is stored.
                if (comboBoxDosingPortSolution1MSM1.SelectedIndex > -1) {
                    var selectedDosingPort = (EnumClass<Msm.DosinoPort>)comboBoxDosingPortSolution1MSM1.SelectedItem;

                    methodDataObject.Regeneration.RegenerationData.MsmModules[0].DosingPortSolution1 = selectedDosingPort.Value;
                }
                
                if (comboBoxFillPortSolution1MSM1.SelectedIndex > -1) {
                    var selectedFillPort = (EnumClass<Msm.DosinoPort>)comboBoxFillPortSolution1MSM1.SelectedItem;

                    methodDataObject.Regeneration.RegenerationData.MsmModules[0].FillPortSolution1 = selectedFillPort.Value;
                }
                
                // The solution 2 volume, time, rate and ports below are written whenever their
                // controls have values, whether or not this checkbox is ticked.
                methodDataObject.Regeneration.RegenerationData.MsmModules[0].Solution2Active = checkBoxSolution2ActiveMSM1.Checked;

                if (!string.IsNullOrEmpty(textBoxDosingVolumeSolution2MSM1.Text)) {
                    methodDataObject.Regeneration.RegenerationData.MsmModules[0].DosingVolumeSolution2 = double.Parse(textBoxDosingVolumeSolution2MSM1.Text);
                }

                if (!string.IsNullOrEmpty(textBoxDosingTimeSolution2MSM1.Text)) {
                    methodDataObject.Regeneration.RegenerationData.MsmModules[0].DosingTimeSolution2 = double.Parse(textBoxDosingTimeSolution2MSM1.Text);
                }

                if (!string.IsNullOrEmpty(textBoxDosingRateSolution2MSM1.Text)) {
                    methodDataObject.Regeneration.RegenerationData.MsmModules[0].DosingRateSolution2 = double.Parse(textBoxDosingRateSolution2MSM1.Text);
                }

                if (comboBoxDosingPortSolution2MSM1.SelectedIndex > -1) {
                    var selectedDosingPort = (EnumClass<Msm.DosinoPort>)comboBoxDosingPortSolution2MSM1.SelectedItem;

                    methodDataObject.Regeneration.RegenerationData.MsmModules[0].DosingPortSolution2 = selectedDosingPort.Value;
                }

                // Works like the dosing port selection: with no selection, the stored solution 2
                // fill port stays as it was.
                if (comboBoxFillPortSolution2MSM1.SelectedIndex > -1) {
                    var selectedFillPort = (EnumClass<Msm.DosinoPort>)comboBoxFillPortSolution2MSM1.SelectedItem;

                    methodDataObject.Regeneration.RegenerationData.MsmModules[0].FillPortSolution2 = selectedFillPort.Value;
                }
            } catch (Exception e) {
                Debug.Log(1, e.Message);
                throw;
            }
        }
#endregion
    }
}
