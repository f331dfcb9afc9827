/*
 * Validates values typed into the method editor and checks that a loaded method fits the connected
 * instrument configuration. ValidateValue maps each text box name to a data field, a per-module
 * data object and a value type, then hands the check to the method data objects. ValidateMethod
 * first compares the method's device identity with configDataObject, then runs
 * ValidateInstrumentConfiguration and ValidateModulesInMethod and reports their findings through
 * ShowMessage. GetModuleCount and ModuleExists look through the static instrument definition
 * followed by each configured extension module, and the two error builders format module messages
 * through LogHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Agilent.RapidControl;
using Agilent.RapidControl.UI.MethodInterfaces;
using Velvivel.IC.RCNet.Generic;
using Velvivel.IC.RCNet.LogHelpers;
using Velvivel.IC.RCNet.Helper;

namespace Velvivel.IC.RCNet.Virgo.Method
{
    public partial class MethodUI : WinFormsControlBase, IRCUIMethodModifyState, IRCUIMethodBase, IRCUIMethodBaseEvents, IRCIFBase, IRCUIMethodModifyStateEvents, IRCUIMethodResolution, IRCUIMethodControl, IRCUIMethodControlEvents
    {
        /// <summary>
        /// Picks the data field, the index into BaseDataObjectList and the value type from the
        /// control's Name, and returns the delegate's verdict. Any name not listed reaches the
        /// default case and returns false with no error provider, so renaming a designer control
        /// makes its input fail silently.
        /// </summary>
        private bool ValidateValue(System.Windows.Forms.Control control, string text)
        {
            bool valid = false;
            ErrorProvider errorProvider = null;
            switch (control.Name)
            {
                case "textBoxRecordingTime":
                    // Recording and post time are checked on methodDataObject itself rather than
                    // on a per-module entry in BaseDataObjectList.
                    valid = methodDataObject.ValidateValue(control, "RecordingTime", text, TypeValue.Float, out errorProvider, "", "");
                    break;

                case "textBoxPostTime":
                    valid = methodDataObject.ValidateValue(control, "PostTime", text, TypeValue.Float, out errorProvider, "", "");
                    break;

                case "textBoxPump1Flow":
                // The gradient pump and pump 1 share the first data object, so both text boxes
                // validate the same PumpFlow field.
                case "textBoxGradientPumpFlow":
                    valid = methodDataObject.BaseDataObjectList[0].ValidateValueFromGUI(control, "PumpFlow", text, TypeValue.Float, out errorProvider);
                    break;
                case "textBoxPump2Flow":
                    valid = methodDataObject.BaseDataObjectList[1].ValidateValueFromGUI(control, "PumpFlow", text, TypeValue.Float, out errorProvider);
                    break;
                case "textBoxPump3Flow":
                    valid = methodDataObject.BaseDataObjectList[2].ValidateValueFromGUI(control, "PumpFlow", text, TypeValue.Float, out errorProvider);
                    break;
                case "textBoxPump4Flow":
                    valid = methodDataObject.BaseDataObjectList[3].ValidateValueFromGUI(control, "PumpFlow", text, TypeValue.Float, out errorProvider);
                    break;

                case "textBoxGradientPumpPMin":
                    // The minimum pressure is checked against the live text of the matching
                    // maximum box, so the outcome depends on what is currently typed there. The
                    // trailing numeric pair is 0, 0.01f here, while the maximum cases pass 0.01f,
                    // 0.
                    valid = methodDataObject.BaseDataObjectList[0].ValidateValueFromGUI(control, "PumpPMinMPa", text, TypeValue.Float, out errorProvider, "", textBoxGradientPumpPMax.Text, 0, 0.01f);
                    break;
                case "textBoxPump1PMin":
                    valid = methodDataObject.BaseDataObjectList[0].ValidateValueFromGUI(control, "PumpPMinMPa", text, TypeValue.Float, out errorProvider, "", textBoxPump1PMax.Text, 0, 0.01f);
                    break;
                case "textBoxPump2PMin":
                    valid = methodDataObject.BaseDataObjectList[1].ValidateValueFromGUI(control, "PumpPMinMPa", text, TypeValue.Float, out errorProvider, "", textBoxPump2PMax.Text, 0, 0.01f);
                    break;
                case "textBoxPump3PMin":
                    valid = methodDataObject.BaseDataObjectList[2].ValidateValueFromGUI(control, "PumpPMinMPa", text, TypeValue.Float, out errorProvider, "", textBoxPump3PMax.Text, 0, 0.01f);
                    break;
                case "textBoxPump4PMin":
                    valid = methodDataObject.BaseDataObjectList[3].ValidateValueFromGUI(control, "PumpPMinMPa", text, TypeValue.Float, out errorProvider, "", textBoxPump4PMax.Text, 0, 0.01f);
                    break;

                case "textBoxGradientPumpPMax":
                    // The upper limit for maximum pressure comes from the pump's configuration and
                    // is formatted with the invariant culture, so a limit of 35.5 becomes "35.5"
                    // even under a locale that writes "35,5". The gradient pump and pump 1 both
                    // read Pumps[0].
                    double pMax = methodDataObject.Pumps[0].GetMaxValue<double>("PumpPMaxMPa");
                    string max = pMax.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    valid = methodDataObject.BaseDataObjectList[0].ValidateValueFromGUI(control, "PumpPMaxMPa", text, TypeValue.Float, out errorProvider, textBoxGradientPumpPMin.Text, max, 0.01f, 0);
                    break;
                case "textBoxPump1PMax":
                    // pMax and max were declared in the gradient pump case; switch sections share
                    // one scope in C#, so this case and the later ones only reassign them.
                    pMax = methodDataObject.Pumps[0].GetMaxValue<double>("PumpPMaxMPa");
                    max = pMax.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    valid = methodDataObject.BaseDataObjectList[0].ValidateValueFromGUI(control, "PumpPMaxMPa", text, TypeValue.Float, out errorProvider, textBoxPump1PMin.Text, max, 0.01f, 0);
                    break;
                case "textBoxPump2PMax":
                    pMax = methodDataObject.Pumps[1].GetMaxValue<double>("PumpPMaxMPa");
                    max = pMax.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    valid = methodDataObject.BaseDataObjectList[1].ValidateValueFromGUI(control, "PumpPMaxMPa", text, TypeValue.Float, out errorProvider, textBoxPump2PMin.Text, max, 0.01f, 0);
                    break;
                case "textBoxPump3PMax":
                    pMax = methodDataObject.Pumps[2].GetMaxValue<double>("PumpPMaxMPa");
                    max = pMax.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    valid = methodDataObject.BaseDataObjectList[2].ValidateValueFromGUI(control, "PumpPMaxMPa", text, TypeValue.Float, out errorProvider, textBoxPump3PMin.Text, max, 0.01f, 0);
                    break;
                case "textBoxPump4PMax":
                    pMax = methodDataObject.Pumps[3].GetMaxValue<double>("PumpPMaxMPa");
                    max = pMax.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    valid = methodDataObject.BaseDataObjectList[3].ValidateValueFromGUI(control, "PumpPMaxMPa", text, TypeValue.Float, out errorProvider, textBoxPump4PMin.Text, max, 0.01f, 0);
                    break;

                case "textBoxPump1StartTime":
                case "textBoxGradientPumpStartTime":
                    // Start times are validated as integers, unlike the float flow and pressure
                    // fields.
                    valid = methodDataObject.BaseDataObjectList[0].ValidateValueFromGUI(control, "PumpStartTime", text, TypeValue.Integer, out errorProvider);
                    break;
                case "textBoxPump2StartTime":
                    valid = methodDataObject.BaseDataObjectList[1].ValidateValueFromGUI(control, "PumpStartTime", text, TypeValue.Integer, out errorProvider);
                    break;
                case "textBoxPump3StartTime":
                    valid = methodDataObject.BaseDataObjectList[2].ValidateValueFromGUI(control, "PumpStartTime", text, TypeValue.Integer, out errorProvider);
                    break;
                case "textBoxPump4StartTime":
                    valid = methodDataObject.BaseDataObjectList[3].ValidateValueFromGUI(control, "PumpStartTime", text, TypeValue.Integer, out errorProvider);
                    break;

                case "ultraTextEditorMSM1Interval":
                    // Only two MSM interval boxes exist, mapped to data objects 0 and 1.
                    valid = methodDataObject.BaseDataObjectList[0].ValidateValueFromGUI(control, "MSMAutoStepInterval", text, TypeValue.Integer, out errorProvider);
                    break;
                case "ultraTextEditorMSM2Interval":
                    valid = methodDataObject.BaseDataObjectList[1].ValidateValueFromGUI(control, "MSMAutoStepInterval", text, TypeValue.Integer, out errorProvider);
                    break;

                case "textBoxPerPump1Rate":
                    valid = methodDataObject.BaseDataObjectList[0].ValidateValueFromGUI(control, "PerPumpRate", text, TypeValue.Integer, out errorProvider);
                    break;
                case "textBoxPerPump2Rate":
                    valid = methodDataObject.BaseDataObjectList[1].ValidateValueFromGUI(control, "PerPumpRate", text, TypeValue.Integer, out errorProvider);
                    break;
                case "textBoxPerPump3Rate":
                    valid = methodDataObject.BaseDataObjectList[2].ValidateValueFromGUI(control, "PerPumpRate", text, TypeValue.Integer, out errorProvider);
                    break;
                case "textBoxPerPump4Rate":
                    valid = methodDataObject.BaseDataObjectList[3].ValidateValueFromGUI(control, "PerPumpRate", text, TypeValue.Integer, out errorProvider);
                    break;

                case "textBoxCondDetector1TempCoeeficient":
                    valid = methodDataObject.BaseDataObjectList[0].ValidateValueFromGUI(control, "ConductivityDetectorTempCoefficient", text, TypeValue.Float, out errorProvider);
                    break;
                case "textBoxCondDetector2TempCoeeficient":
                    valid = methodDataObject.BaseDataObjectList[1].ValidateValueFromGUI(control, "ConductivityDetectorTempCoefficient", text, TypeValue.Float, out errorProvider);
                    break;

                case "textBoxColumnHeaterTemp":
                    valid = methodDataObject.BaseDataObjectList[0].ValidateValueFromGUI(control, "ColumnHeaterTemp", text, TypeValue.Float, out errorProvider);
                    break;

                case "textBoxCellTemperature":
                    // Cell temperature is validated as an integer, while the column heater
                    // temperature above is a float.
                    valid = methodDataObject.BaseDataObjectList[0].ValidateValueFromGUI(control, "AmperometricDetectorTemp", text, TypeValue.Integer, out errorProvider);
                    break;

                case "textBoxEluentAPercentage":
                case "textBoxEluentBPercentage":
                case "textBoxEluentCPercentage":
                case "textBoxEluentDPercentage":
                case "textBoxDosingVolumeSolution1MSM1":
                case "textBoxDosingVolumeSolution1MSM2":
                case "textBoxDosingVolumeSolution2MSM1":
                case "textBoxDosingVolumeSolution2MSM2":
                case "textBoxDosingTimeSolution1MSM1":
                case "textBoxDosingTimeSolution2MSM1":
                case "textBoxDosingTimeSolution1MSM2":
                case "textBoxDosingTimeSolution2MSM2":
                case "textBoxDosingRateSolution1MSM1":
                case "textBoxDosingRateSolution2MSM1":
                case "textBoxDosingRateSolution1MSM2":
                case "textBoxDosingRateSolution2MSM2":
                     // These eluent and dosing fields are accepted without any format or range
                     // check, leaving errorProvider null.
                     valid = true;
                    break;
                default:
                    break;
            }

            // A provider is attached only when the delegate supplied one; an unknown control name
            // returns false without one.
            if (!valid && errorProvider != null)
            {
                AddCustomControl(control, errorProvider);
            }
            return valid;
        }

        /// <summary>
        /// Validates the method and the instrument configuration
        /// </summary>
        /// <returns>True if the mandatory conditions are met or false otherwise</returns>
        private bool ValidateMethod()
        {
            // validation for the method itself
            List<string> errorDescriptions;
            bool hasError;
            Guid deviceId;
            // Whether DeviceID parses as a GUID decides between the autoconfig path and the system
            // device path below.
            bool deviceIdIsGuid = Guid.TryParse(methodDataObject.DeviceID, out deviceId);

            // CheckDevice ID. If it can be parsed to a valid GUID it means this is autoconfig method
            if (deviceIdIsGuid)
            {
                // The IDs are compared as strings with ordinal equality, so the same GUID written
                // in different letter case or with different braces counts as a mismatch.
                if (methodDataObject.DeviceID != configDataObject.DeviceID)
                {
                    // Both parameter lists are passed empty; the message text is selected by the
                    // action type ResolveMethodConfigurationDoesNotMatch.
                    IList<IList<string>> errorParams = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");

                    IList<IList<string>> extraInfoParams = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    MessageBox.Show(LogHelper.Instance.GetErrorMessage(LogExecutionType.Method, LogActionType.ResolveMethodConfigurationDoesNotMatch, ExecutionState.failed, errorParams, extraInfoParams),
                        "Method resolve", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    
                    // Returning here skips the configuration and module checks, so only the
                    // mismatch dialog is shown.
                    return false;
                }
            }
            else
            {
                // This can be system device
                if (methodDataObject.FirmwareReplyType == configDataObject.Instrument.FirmwareReplyType)
                {
                    // With matching firmware reply types, the method adopts the AutoConfigId of
                    // the instrument definition looked up by that reply type. SetDirty(true) then
                    // marks the method as changed.
                    methodDataObject.DeviceID = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(methodDataObject.FirmwareReplyType).AutoConfigId;
                    SetDirty(true);
                }
                else
                {
                    // A differing firmware reply type produces the same mismatch message as a
                    // differing GUID.
                    IList<IList<string>> errorParams = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");

                    IList<IList<string>> extraInfoParams = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    MessageBox.Show(LogHelper.Instance.GetErrorMessage(LogExecutionType.Method, LogActionType.ResolveMethodConfigurationDoesNotMatch, ExecutionState.failed, errorParams, extraInfoParams),
                        "Method resolve", MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return false;
                }
            }

            //validate the instrument configuration
            if (!ValidateInstrumentConfiguration(out errorDescriptions, out hasError))
            {
                // A failed configuration check shows the collected descriptions with an error icon
                // and stops validation.
                ShowMessage(errorDescriptions, MessageBoxIcon.Error);
                return false;
            }
            // A passing configuration check can still return descriptions; these are shown as
            // warnings and validation continues.
            if (errorDescriptions.Count > 0)
            {
                ShowMessage(errorDescriptions, MessageBoxIcon.Warning);
            }

            //Validate if modules exist
            if (!ValidateModulesInMethod(out errorDescriptions))
            {
                // Missing modules only raise a warning, so the method still validates.
                ShowMessage(errorDescriptions, MessageBoxIcon.Warning);
            }


            // Reached after any warnings have been dismissed, so warnings never change the result.
            return true;

        }

        /// <summary>
        /// Adds the matching modules in the static definition to those in each extension module's
        /// definition, looked up by firmware reply type. With two Pump entries in the main
        /// definition and one in an extension, GetModuleCount("Pump") returns 3.
        /// </summary>
        private int GetModuleCount(string moduleName)
        {
            int totalModules = staticInstrumentConfiguration.Modules.Module.Count(t => t.Name == moduleName);

            foreach (InstrumentExtensionModule extModule in configDataObject.Instrument.ExtensionModules)
            {
                totalModules += InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(extModule.FirmwareReplyType ).Modules.Module.Count(t => t.Name == moduleName);
            }

            return totalModules;
        }

        /// <summary>
        /// Treats index as running across the main definition first and then each extension in
        /// configured order, rebasing it to each definition's own numbering. Example: main has Pump
        /// indices 0 and 1, one extension has Pump index 0; asking for index 2 misses the main,
        /// becomes 2 - 2 = 0, and matches the extension.
        /// </summary>
        private bool ModuleExists(string moduleName, int index)
        {
            // Special case: instrument has a column heater - qurey it
            if ((moduleName == "Thermostat" && staticInstrumentConfiguration.ColumnHeater)
                || (moduleName == "Detector" && configDataObject.Instrument.Detectors.Exists(det => det.Index == index && det.Name == moduleName))
                || (moduleName == "VADetector" && configDataObject.Instrument.Detectors.Exists(det => det.Index == index && det.Name == moduleName)))
            {
                return true;
            }

            // The main definition's count is taken before the search so that a miss can shift
            // index into the first extension's numbering.
            var moduleCount = staticInstrumentConfiguration.Modules.Module.FindAll(module => module.Name == moduleName).Count;
            // Search in the main module
            if (staticInstrumentConfiguration.Modules.Module.Any(module => module.Name == moduleName && module.Index == index))
            {
                return true;
            }
            // After this shift, a request for a main-definition index that does not exist can come
            // out negative and then match nothing in the extensions.
            index = index - moduleCount;
            foreach (InstrumentExtensionModule extModule in configDataObject.Instrument.ExtensionModules)
            {
                // Each extension's module list comes from the instrument definition found by its
                // firmware reply type, not from its own configured data.
                var modulesInExtModule = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(extModule.FirmwareReplyType).Modules.Module;
                // Search in the extensions
                if (modulesInExtModule.Any(module => module.Name == moduleName && module.Index == index))
                {
                    return true;
                }
                // Subtracting this extension's count prepares index for the next extension in the
                // loop.
                var extModuleCount = modulesInExtModule.FindAll(module => module.Name == moduleName).Count;
                index = index - extModuleCount;
            }
            return false;
        }

        private bool MsbDeviceExistsInConfiguration(InstrumentMsbDevice msbDevice)
        {
            // A device counts as present only when type, index and volume all match a configured
            // MSB device.
            return configDataObject.Instrument.MsbDevices.Any(t => t.Type == msbDevice.Type &&
                                                                         t.Index == msbDevice.Index &&
                                                                         t.Volume == msbDevice.Volume);
        }

        private bool MsbDeviceTypeExistsInConfiguration(InstrumentMsbDevice msbDevice)
        {                        
                // Matches on type alone, so a device of the right type with a different index or
                // volume still counts as present.
                return configDataObject.Instrument.MsbDevices.Any(t => t.Type == msbDevice.Type);
        }

        /// <summary>
        /// Shows the message with the problematic configured modules
        /// </summary>
        /// <param name="errorDescriptions">collection of error description</param>
        /// <param name="messageBoxIcon">the icon to be shown for the message box</param>
        private static void ShowMessage(List<string> errorDescriptions, MessageBoxIcon messageBoxIcon)
        {
            // An empty list shows no dialog at all.
            if (errorDescriptions.Count > 0)
            {
                string message = string.Empty;
                foreach (var desc in errorDescriptions)
                {
                    // Each description is followed by a newline, so the message ends with one too.
                    message += desc + Environment.NewLine;
                }
                CustomMessageBox cmb = new CustomMessageBox();
                cmb.Show("Method resolve", message, messageBoxIcon);
            }
        }

        private static string GetModuleDoesNotMatchError(string moduleName, int index, string extraInfo)
        {
            // The zero-based index is shown one-based, so index 0 appears as "1". Module name,
            // number and extraInfo fill the first three parameter slots.
            IList<IList<string>> errorParams = LogHelper.Instance.GetParamList(null, moduleName, (index + 1).ToString(), extraInfo, "", "", "", "", "", "");

            IList<IList<string>> extraInfoParams = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
            return LogHelper.Instance.GetErrorMessage(LogExecutionType.Method, LogActionType.ResolveMethodModuleDoesNotMatch, ExecutionState.failed, errorParams, extraInfoParams);
        }

        private static string GetModuleMissingError(string moduleName, int index)
        {
            // Builds the same parameters as GetModuleDoesNotMatchError without extra info, and
            // selects the ResolveMethodModuleMissing text.
            IList<IList<string>> errorParams = LogHelper.Instance.GetParamList(null, moduleName, (index + 1).ToString(), "", "", "", "", "", "", "");

            IList<IList<string>> extraInfoParams = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
            return LogHelper.Instance.GetErrorMessage(LogExecutionType.Method, LogActionType.ResolveMethodModuleMissing, ExecutionState.failed, errorParams, extraInfoParams);
        }
    }
}
