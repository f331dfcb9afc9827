/*
 * Compares a method with the instrument configuration in both directions and brings the method
 * back in line. ValidateInstrumentConfiguration walks the modules the method uses and reports
 * those the configuration lacks. A missing module fails the result only when the time program
 * drives it. The same method prunes gradient, dose-in and regeneration settings, and their
 * timetable steps, when they no longer fit. ValidateModulesInMethod walks the configured modules
 * and reports those the method leaves inactive or describes differently. UpdateActiveState reads
 * the timetable and sets the Active and PartOfTimeProgram flags that the first check uses to tell
 * a warning from a failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Windows;
using Agilent.RapidControl.UI.MethodInterfaces;
using Agilent.RapidControl.UI;
using Infragistics.Win.UltraWinEditors;
using System.Collections;
using Velvivel.IC.Method.Instruments.Modules;
using Infragistics.Win.UltraWinExplorerBar;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using Velvivel.IC.RCNet.LogHelpers;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.RemoteBox;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Injector;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.PeristalticPump;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.ConductivityDetector;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Pump;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.MSM;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Gradient;
using static Velvivel.IC.RCNet.DeviceControl;
using Velvivel.IC.RCNet.TTEditor;

namespace Velvivel.IC.RCNet.Virgo.Method
{
    public partial class MethodUI : WinFormsControlBase, IRCUIMethodControl, IRCUIMethodControlEvents, IRCUIMethodModifyState, IRCUIMethodModifyStateEvents, IRCUIMethodResolution
    {
        /// <summary>
        /// Validates necessity to store method in instrument
        /// </summary>
        /// <param name="errorDescription">returns occured errors</param>
        /// <param name="timeProgramError">indicate that error occured in TimeProgram</param>
        /// <returns>true for correctly configured method</returns>
        private bool ValidateInstrumentConfiguration(out List<string> errorDescription, out bool timeProgramError)
        {
            // result starts true and turns false only for a missing module that the time program
            // uses; other gaps add an error text but leave result true.
            bool result = true;
            timeProgramError = false;
            errorDescription = new List<string>();
            string text;

            // Each kind of module is looked up by its configuration name and its zero-based
            // position in the method's list; here position i of Co2Suppressors is passed to
            // ModuleExists.
            for (int i = 0; i < methodDataObject.Co2Suppressors.Count; i++)
            {
                MCSDataObject co2Suppressor = methodDataObject.Co2Suppressors[i];
                // Inactive entries are skipped, so a module switched off in the method needs no
                // matching module in the configuration.
                if (co2Suppressor.Active)
                {
                    if (!ModuleExists("Co2Suppressor", i))
                    {
                        // The suffix is appended only when the time program drives the missing
                        // module, so the reader can tell a blocking error from a warning; the same
                        // pattern repeats for every kind below.
                        text = co2Suppressor.PartOfTimeProgram ? " [part of Time program]" : string.Empty;
                        string errorText = GetModuleDoesNotMatchError("Co2Suppressor", i, text);
                        errorDescription.Add(errorText);
                        // Only time-program modules set the failure flags; a missing module that
                        // no timetable step touches is reported but the result stays true.
                        if (co2Suppressor.PartOfTimeProgram)
                        {
                            timeProgramError = true;
                            result = false;
                        }
                    }
                }
            }

            // A missing column heater is reported with the configured device name, but it never
            // changes result or timeProgramError.
            if (methodDataObject.Thermostat.Active)
            {
                if (!ModuleExists("Thermostat", 0))
                {
                    // GetParamList takes positional replacement values; only the device name slot
                    // is filled here, and a list with no values filled is passed as the reference
                    // argument.
                    IList<IList<string>> replacements = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", configDataObject.DeviceName, "");
                    IList<IList<string>> reference = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    string errorText = LogHelper.Instance.GetErrorMessage(
                        LogExecutionType.Method,
                        LogActionType.ResolveMethodColumnHeaterDoesNotMatch,
                        ExecutionState.failed,
                        replacements, reference);
                    errorDescription.Add(errorText);
                }
            }

            // Conductivity detectors are looked up under the configuration name "Detector", while
            // the message uses the display name "Conductivity Detector"; the other kinds also
            // split lookup name and display name this way.
            for (int index = 0; index < methodDataObject.ConductivityDetectors.Count; index++)
            {
                ConductivityDetectorDataObject det = methodDataObject.ConductivityDetectors[index];
                if (det.Active)
                {
                    if (!ModuleExists("Detector", index))
                    {
                        text = det.PartOfTimeProgram ? " [part of Time program]" : string.Empty;
                        string errorText = GetModuleDoesNotMatchError("Conductivity Detector", index, text);
                        errorDescription.Add(errorText);
                        if (det.PartOfTimeProgram)
                        {
                            timeProgramError = true;
                            result = false;
                        }
                    }
                }
            }

            // The amperometric detector is a single optional object, so it is checked whenever it
            // is present rather than by an Active flag, and always at position 0.
            if (methodDataObject.AmperometricDetector != null)
            {
                if (!ModuleExists("VADetector", 0))
                {
                    AmperometricDetectorDataObject ampDet = methodDataObject.AmperometricDetector;
                    text = ampDet.PartOfTimeProgram ? " [part of Time program]" : string.Empty;
                    string errorText = GetModuleDoesNotMatchError("Amperometric Detector", 0, text);
                    errorDescription.Add(errorText);
                    if (ampDet.PartOfTimeProgram)
                    {
                        timeProgramError = true;
                        result = false;
                    }
                }
            }

            // Degassers, injectors, peristaltic pumps, pumps and suppressors all follow the CO2
            // suppressor pattern: skip inactive entries, report missing ones, and fail only for
            // time-program entries.
            for (int index = 0; index < methodDataObject.Degassers.Count; index++)
            {
                DegasserDataObject deg = methodDataObject.Degassers[index];
                if (deg.Active)
                {
                    if (!ModuleExists("Degasser", index))
                    {
                        text = deg.PartOfTimeProgram ? " [part of Time program]" : string.Empty;
                        string errorText = GetModuleDoesNotMatchError("Degasser", index, text);
                        errorDescription.Add(errorText);
                        if (deg.PartOfTimeProgram)
                        {
                            timeProgramError = true;
                            result = false;
                        }
                    }
                }
            }

            for (int index = 0; index < methodDataObject.Injectors.Count; index++)
            {
                InjectorDataObject inj = methodDataObject.Injectors[index];
                if (inj.Active)
                {
                    if (!ModuleExists("Injector", index))
                    {
                        text = inj.PartOfTimeProgram ? " [part of Time program]" : string.Empty;
                        string errorText = GetModuleDoesNotMatchError("Injector", index, text);
                        errorDescription.Add(errorText);
                        if (inj.PartOfTimeProgram)
                        {
                            timeProgramError = true;
                            result = false;
                        }
                    }
                }
            }

            for (int index = 0; index < methodDataObject.PeristalticPumps.Count; index++)
            {
                PerPumpDataObject pump = methodDataObject.PeristalticPumps[index];
                if (pump.Active)
                {
                    // Peristaltic pumps are looked up under "PerPump" but reported as "Peristaltic
                    // Pump".
                    if (!ModuleExists("PerPump", index))
                    {
                        text = pump.PartOfTimeProgram ? " [part of Time program]" : string.Empty;
                        string errorText = GetModuleDoesNotMatchError("Peristaltic Pump", index, text);
                        errorDescription.Add(errorText);
                        if (pump.PartOfTimeProgram)
                        {
                            timeProgramError = true;
                            result = false;
                        }
                    }
                }
            }

            for (int index = 0; index < methodDataObject.Pumps.Count; index++)
            {
                PumpDataObject pump = methodDataObject.Pumps[index];
                if (pump.Active)
                {
                    if (!ModuleExists("Pump", index))
                    {
                        text = pump.PartOfTimeProgram ? " [part of Time program]" : string.Empty;
                        string errorText = GetModuleDoesNotMatchError("Pump", index, text);
                        errorDescription.Add(errorText);
                        if (pump.PartOfTimeProgram)
                        {
                            timeProgramError = true;
                            result = false;
                        }
                    }
                }
            }

            // Suppressor entries are MSM data objects looked up under "Suppressor"; these are the
            // entries that MsmStep timetable steps mark active in UpdateActiveState.
            for (int index = 0; index < methodDataObject.Suppressors.Count; index++)
            {
                MSMDataObject sup = methodDataObject.Suppressors[index];
                if (sup.Active)
                {
                    if (!ModuleExists("Suppressor", index))
                    {
                        text = sup.PartOfTimeProgram ? " [part of Time program]" : string.Empty;
                        string errorText = GetModuleDoesNotMatchError("Suppressor", index, text);
                        errorDescription.Add(errorText);
                        if (sup.PartOfTimeProgram)
                        {
                            timeProgramError = true;
                            result = false;
                        }
                    }
                }
            }

            // MSB devices are checked by passing the device description itself to
            // MsbDeviceExistsInConfiguration, rather than a name and a list position.
            foreach (MSBDataObject msbDevice in methodDataObject.MSBDevices)
            {
                if (msbDevice.Active)
                {
                    if (!MsbDeviceExistsInConfiguration(msbDevice.MsbDevice))
                    {
                        string type = "";
                        // Type code "770" is shown as RemoteBox and "800" as Dosino; any other
                        // code leaves the type text empty in the message.
                        switch (msbDevice.MsbDevice.Type)
                        {
                            case "770":
                                type = "RemoteBox";
                                break;
                            case "800":
                                type = "Dosino";
                                break;
                        }
                        text = msbDevice.PartOfTimeProgram ? " [part of Time program]" : string.Empty;
                        // The device index is zero-based in the data, so one is added for the
                        // message; for example, Index 0 appears as "1".
                        IList<IList<string>> replacements = LogHelper.Instance.GetParamList(null, type, (msbDevice.MsbDevice.Index + 1).ToString(), text, "", "", "", "", configDataObject.DeviceName, "");
                        IList<IList<string>> reference = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                        string errorText = LogHelper.Instance.GetErrorMessage(
                            LogExecutionType.Method,
                            LogActionType.ResolveMethodMsbDevicesDoesNotMatch,
                            ExecutionState.failed,
                            replacements, reference);
                        errorDescription.Add(errorText);
                        if (msbDevice.PartOfTimeProgram)
                        {
                            // timeProgramError takes the result of the type check: it is true when
                            // MsbDeviceTypeExistsInConfiguration finds no device of this type.
                            // result is cleared in every case.
                            timeProgramError = !MsbDeviceTypeExistsInConfiguration(msbDevice.MsbDevice);
                            result = false;
                        }
                    }
                }
            }

            // A gradient mismatch neither clears result nor sets timeProgramError; it reports the
            // pump and removes the timetable step that starts the gradient.
            if (methodDataObject.GradientPump?.GradientData != null && methodDataObject.GradientPump.GradientData.Gradient != null)
            {
                foreach (Pump pmp in methodDataObject.GradientPump.GradientData.Gradient?.AllPumps)
                {
                    // A pump counts as mismatched when its IsPartOfGradient flag in the method
                    // differs from what IsPumpPartOfGradient reports for the same pump index.
                    if (pmp.IsPartOfGradient != IsPumpPartOfGradient(pmp.Index))
                    {
                        // The timetable is fetched again from methodDataObject.TimeTableMethod for
                        // each mismatch. A second mismatched pump therefore works on the settings
                        // written after the previous removal, and removes the next StartGradient
                        // step if one is left.
                        var timetable = timeTableUI1.GetTimetable(TimeTableUI.DeviceType.Virgo, methodDataObject.TimeTableMethod, timeTableUI1.ConfigurationObject);
                        if (timetable != null && timetable.TimetableEntry.Count > 0)
                        {
                            foreach (TimeTableEntryBaseType entry in timetable.TimetableEntry)
                            {
                                bool stop = false;
                                switch (entry.Function)
                                {
                                    case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Gradient.StartGradient":
                                        // Only the first StartGradient entry is removed; the loop
                                        // breaks right after the removal, so it never goes on
                                        // enumerating the collection it just changed.
                                        timetable.TimetableEntry.Remove(entry);
                                        // The method's TimeTableMethod is replaced with the
                                        // settings that timeTableUI1 returns after the removal.
                                        methodDataObject.TimeTableMethod = timeTableUI1.GetMethodSettings(force: true);
                                        stop = true;
                                        break;
                                }
                                if (stop)
                                {
                                    break;
                                }
                            }
                        }
                        // Gradient mismatch messages carry no suffix, and the pump's own Index is
                        // passed unchanged.
                        text = string.Empty;
                        string errorText = GetModuleDoesNotMatchError("Gradient Pump", pmp.Index, text);
                        errorDescription.Add(errorText);
                    }
                }
            }

            // isModuleExists gathers dose-in failures. It stays true when there is no dose-in data
            // or when the pump and dosino lists differ in length, and then nothing is checked or
            // cleared.
            bool isModuleExists = true;

            if (methodDataObject.DoseIn?.DoseInData != null)
            {
                // Pumps and Dosinos are parallel lists: position n pairs a pump number with a
                // dosino number. Both numbers are one-based, and 0 means nothing is assigned.
                if (methodDataObject.DoseIn?.DoseInData.Pumps != null &&
                    methodDataObject.DoseIn?.DoseInData.Pumps?.Count == methodDataObject.DoseIn?.DoseInData.Dosinos?.Count)
                {
                    // existingCount counts pairs that have both a pump and a dosino assigned; for
                    // example, Pumps [1, 0] and Dosinos [2, 3] give a count of 1.
                    int existingCount = 0;

                    for (int index = 0; index < methodDataObject.DoseIn.DoseInData.Pumps.Count; index++)
                    {
                        int pump = methodDataObject.DoseIn.DoseInData.Pumps[index];
                        // Dosinos is read at the same position as Pumps; the equal-count test
                        // above keeps that position in range.
                        int dosino = methodDataObject.DoseIn.DoseInData.Dosinos[index];
                        if (pump > 0 && dosino > 0)
                        {
                            existingCount++;
                        }

                        // Pairs without a dosino are skipped. For the rest, the three checks run
                        // in order and only the first failing one is reported, so each pair yields
                        // at most one error.
                        if (methodDataObject.DoseIn.DoseInData.Dosinos[index] != 0)
                        {
                            // The dosino number is turned into a zero-based index for both the
                            // gradient check and the message; for example, dosino 2 is checked and
                            // reported as index 1.
                            if (!IsPartOfDoseInGradient(dosino - 1))
                            {
                                isModuleExists = false;
                                int dosinoNumber = methodDataObject.DoseIn.DoseInData.Dosinos[index];
                                text = string.Empty;
                                string errorText = GetModuleDoesNotMatchError("Dose-in Gradient Dosino", dosinoNumber - 1, text);
                                errorDescription.Add(errorText);
                            }
                            else if (!IsDoseInPumpPartOfConfiguration(index, pump))
                            {
                                isModuleExists = false;
                                text = string.Empty;
                                string errorText = GetModuleDoesNotMatchError("Dose-in Gradient Pump", pump - 1, text);
                                errorDescription.Add(errorText);
                            }
                            else if (!IsDoseInDosinoPartOfConfiguration(index, dosino))
                            {
                                isModuleExists = false;
                                text = string.Empty;
                                string errorText = GetModuleDoesNotMatchError("Dose-in Gradient Dosino", dosino - 1, text);
                                errorDescription.Add(errorText);
                            }
                            else
                            {
                                // A pair that passes every check skips the timetable edit below.
                                continue;
                            }
                            // For a failing pair, the first DoseInGradient step is removed in the
                            // same way as the StartGradient step above, and the method's timetable
                            // settings are refreshed.
                            var timetable = timeTableUI1.GetTimetable(TimeTableUI.DeviceType.Virgo, methodDataObject.TimeTableMethod, timeTableUI1.ConfigurationObject);
                            if (timetable != null && timetable.TimetableEntry.Count > 0)
                            {
                                foreach (TimeTableEntryBaseType entry in timetable.TimetableEntry)
                                {
                                    bool stop = false;
                                    switch (entry.Function)
                                    {
                                        case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.DoseInGradient":
                                            timetable.TimetableEntry.Remove(entry);
                                            methodDataObject.TimeTableMethod = timeTableUI1.GetMethodSettings(force: true);
                                            stop = true;
                                            break;
                                    }
                                    if (stop)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    // Equal-length lists with no complete pump-dosino pair count as missing; two
                    // empty lists reach this point with a count of 0.
                    if (existingCount == 0)
                    {
                        isModuleExists = false;
                    }
                }
            }

            // Any dose-in failure discards the whole DoseInData, not only the failing pair; result
            // is left unchanged.
            if (!isModuleExists)
            {
                if (methodDataObject.DoseIn != null)
                {
                    methodDataObject.DoseIn.DoseInData = null;
                }
            }

            // Regeneration is checked only when its Msms and Dosinos lists have the same length.
            // isModuleExists is reset first, so a dose-in failure does not clear the regeneration
            // data.
            if (methodDataObject.Regeneration?.RegenerationData != null &&
                methodDataObject.Regeneration?.RegenerationData.Msms?.Count == methodDataObject.Regeneration?.RegenerationData.Dosinos.Count)
            {
                isModuleExists = true;

                for (int index = 0; index < methodDataObject.Regeneration.RegenerationData.Msms.Count; index++)
                {
                    // An Msm value of 0 is unassigned and skipped; the msm number is one-based, as
                    // the msm - 1 in the message below shows.
                    int msm = methodDataObject.Regeneration.RegenerationData.Msms[index];
                    if (msm != 0)
                    {
                        if (methodDataObject.Regeneration?.RegenerationData.Dosinos[index] != 0)
                        {
                            // A pair with an assigned dosino and a DosingDevice on its MSM module
                            // is judged by IsPartOfRegeneration alone. It then skips the MSM error
                            // below, whether or not that check passed.
                            if (methodDataObject.Regeneration?.RegenerationData.MsmModules[index].DosingDevice != null)
                            {
                                // Unlike the dose-in code, the DosingDevice index goes to
                                // IsPartOfRegeneration and to the message unchanged, with nothing
                                // subtracted.
                                int dosinoNumber = methodDataObject.Regeneration.RegenerationData.MsmModules[index].DosingDevice.Index;
                                if (!IsPartOfRegeneration(dosinoNumber))
                                {
                                    isModuleExists = false;
                                    text = string.Empty;
                                    string errorText = GetModuleDoesNotMatchError("Regeneration Dosino", dosinoNumber, text);
                                    errorDescription.Add(errorText);
                                }
                                continue;
                            }
                        }
                        // This is reached when an assigned MSM has no dosino number or no
                        // DosingDevice; for example, Msms [2] with Dosinos [0] reports
                        // "Regeneration Msm" with index 1.
                        isModuleExists = false;

                        text = string.Empty;
                        string errorText2 = GetModuleDoesNotMatchError("Regeneration Msm", msm - 1, text);
                        errorDescription.Add(errorText2);
                    }
                }

                // As with dose-in, any failure drops the whole RegenerationData, and result is not
                // affected.
                if (!isModuleExists)
                {
                    if (methodDataObject.Regeneration != null)
                    {
                        methodDataObject.Regeneration.RegenerationData = null;
                    }
                }
            }
            // Only time-program modules and time-program MSB devices can make this false.
            // Gradient, dose-in, regeneration and column heater problems show up in
            // errorDescription only, so the list can be non-empty while result is true.
            return result;
        }

        /// <summary>
        /// Validates method against current instrument configuration
        /// </summary>
        /// <param name="errorDescription">returns list of errors</param>
        private bool ValidateModulesInMethod(out List<string> errorDescription)
        {
            // This check runs in the opposite direction from ValidateInstrumentConfiguration: each
            // configured module that the method lists must be active in the method, and any gap
            // clears result.
            errorDescription = new List<string>();

            bool result = true;

            int count;

            // A configured column heater requires the method's thermostat to be active; no
            // replacement values are filled into this message.
            if (staticInstrumentConfiguration.ColumnHeater)
            {
                if (!methodDataObject.Thermostat.Active)
                {
                    IList<IList<string>> replacements = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    IList<IList<string>> reference = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    string errorText = LogHelper.Instance.GetErrorMessage(
                                LogExecutionType.Method,
                                LogActionType.ResolveMethodColumnHeaterMissing,
                                ExecutionState.failed,
                                replacements, reference);
                    errorDescription.Add(errorText);
                    result = false;
                }
            }

            // The number of configured conductivity detectors comes from the detectors named
            // "Detector" and is recomputed on every pass; the method entry at the same position
            // must be active.
            for (int index = 0; index < configDataObject.Instrument.Detectors.FindAll(det => det.Name == "Detector").Count; index++)
            {
                // When the method lists fewer modules than the configuration, checking stops
                // without an error, so configured modules beyond the method's list are never
                // reported; the loops below keep the same rule.
                if (methodDataObject.ConductivityDetectors.Count <= index)
                {
                    break;
                }
                if (!methodDataObject.ConductivityDetectors[index].Active)
                {
                    string errorText = GetModuleMissingError("Conductivity Detector", index);
                    errorDescription.Add(errorText);
                    result = false;
                }
            }

            // An amperometric detector in the configuration requires one in the method; the error
            // uses the configured detector's index.
            if (configDataObject.Instrument.Detectors.Exists(det => det.Name == "VADetector"))
            {
                if (methodDataObject.AmperometricDetector == null)
                {
                    int index = configDataObject.Instrument.Detectors.Find(det => det.Name == "VADetector").Index;
                    string errorText = GetModuleMissingError("Amperometric Detector", index);
                    errorDescription.Add(errorText);
                    result = false;
                }
            }

            // GetModuleCount gives the number of configured modules of a kind; for example, a
            // count of 2 with only one method degasser checks that one and then breaks.
            count = GetModuleCount("Degasser");
            for (int index = 0; index < count; index++)
            {
                if (methodDataObject.Degassers.Count <= index)
                {
                    break;
                }
                if (!methodDataObject.Degassers[index].Active)
                {
                    string errorText = GetModuleMissingError("Degasser", index);
                    errorDescription.Add(errorText);
                    result = false;
                }
            }

            count = GetModuleCount("Injector");
            for (int index = 0; index < count; index++)
            {
                if (methodDataObject.Injectors.Count <= index)
                {
                    break;
                }
                if (!methodDataObject.Injectors[index].Active)
                {
                    string errorText = GetModuleMissingError("Injector", index);
                    errorDescription.Add(errorText);
                    result = false;
                }
            }

            count = GetModuleCount("PerPump");
            for (int index = 0; index < count; index++)
            {
                if (methodDataObject.PeristalticPumps.Count <= index || methodDataObject.PeristalticPumps.Count <= index)
                {
                    break;
                }
                if (!methodDataObject.PeristalticPumps[index].Active)
                {
                    string errorText = GetModuleMissingError("Peristaltic Pump", index);
                    errorDescription.Add(errorText);
                    result = false;
                }
            }

            count = GetModuleCount("Pump");
            for (int index = 0; index < count; index++)
            {
                if (methodDataObject.Pumps.Count <= index)
                {
                    break;
                }
                // An inactive pump is accepted when IsPartOfGradient(index) returns true; only
                // pumps outside the gradient must be active.
                if (!methodDataObject.Pumps[index].Active &&
                    !IsPartOfGradient(index))
                {
                    string errorText = GetModuleMissingError("Pump", index);
                    errorDescription.Add(errorText);
                    result = false;
                }
            }

            // The method's gradient is compared pump by pump with the one that
            // GradientPumpData.FromXml parses from the configuration's GradientPump.
            if (methodDataObject.GradientPump != null && methodDataObject.GradientPump.GradientData != null &&
                methodDataObject.GradientPump.GradientData.Gradient != null)
            {
                bool gradientIsValid = true;

                Velvivel.IC.RCNet.Virgo.Gradient.GradientPumpData configGradient = Velvivel.IC.RCNet.Virgo.Gradient.GradientPumpData.FromXml(configDataObject.Instrument.GradientPump);

                // A null parse result skips the comparison and leaves the gradient valid.
                if (configGradient != null)
                {
                    // When the configured AllPumps is null, comparing with a null count is false,
                    // so the loop does not run.
                    for (int index = 0; index < configGradient.Gradient.AllPumps?.Count; index++)
                    {
                        // A method gradient with fewer pumps than the configuration gets one
                        // error, for the first absent position, and comparing stops.
                        if (methodDataObject.GradientPump.GradientData.Gradient.AllPumps.Count <= index)
                        {
                            string errorText = GetModuleMissingError("Gradient Pump", index);
                            errorDescription.Add(errorText);
                            gradientIsValid = false;
                            break;
                        }

                        // A configured slot that is null must also be null in the method; two null
                        // slots pass.
                        if (configGradient.Gradient.AllPumps[index] == null)
                        {
                            if (methodDataObject.GradientPump.GradientData.Gradient.AllPumps[index] != null)
                            {
                                string errorText = GetModuleMissingError("Gradient Pump", index);
                                errorDescription.Add(errorText);
                                gradientIsValid = false;
                            }
                        }
                        else if (methodDataObject.GradientPump.GradientData.Gradient.AllPumps[index].IsPartOfGradient !=
                            configGradient.Gradient.AllPumps[index].IsPartOfGradient)
                        {
                            // Slots present in both are compared by their IsPartOfGradient flag; a
                            // difference reports that position and moves on to the next one.
                            string errorText = GetModuleMissingError("Gradient Pump", index);
                            errorDescription.Add(errorText);
                            gradientIsValid = false;
                            continue;
                        }
                    }
                }

                // An invalid gradient is dropped from the method entirely, so the caller gets both
                // the error texts and a method without gradient data.
                if (!gradientIsValid)
                {
                    methodDataObject.GradientPump.GradientData = null;
                }
                // For example, a result already false because a pump is missing stays false even
                // when the gradient is valid, while a true result becomes false when the gradient
                // is invalid.
                if (result == true)
                {
                    // result shouldn't be changed after a failure
                    result = gradientIsValid;
                }
            }

            // Suppressors and CO2 suppressors follow the same position-based rule as the degassers
            // above.
            count = GetModuleCount("Suppressor");
            for (int index = 0; index < count; index++)
            {
                if (methodDataObject.Suppressors.Count <= index)
                {
                    break;
                }
                if (!methodDataObject.Suppressors[index].Active)
                {
                    string errorText = GetModuleMissingError("Suppressor", index);
                    errorDescription.Add(errorText);
                    result = false;
                }
            }

            count = GetModuleCount("Co2Suppressor");
            for (int index = 0; index < count; index++)
            {
                if (methodDataObject.Co2Suppressors.Count <= index)
                {
                    break;
                }
                if (!methodDataObject.Co2Suppressors[index].Active)
                {
                    string errorText = GetModuleMissingError("Co2Suppressor", index);
                    errorDescription.Add(errorText);
                    result = false;
                }
            }

            // MSB devices are paired by position: the method's n-th device is compared with the
            // configuration's n-th device.
            for (int index = 0; index < configDataObject.Instrument.MsbDevices.Count; index++)
            {
                if (methodDataObject.MSBDevices.Count <= index)
                {
                    break;
                }
                InstrumentMsbDevice configMsbDevice = configDataObject.Instrument.MsbDevices[index];
                MSBDataObject methodMsbDevice = methodDataObject.MSBDevices[index];
                // Inactive method devices are not compared, so a configured device can go unused
                // without an error.
                if (methodMsbDevice.Active)
                {
                    // An active device fails when its type, index or volume differs; for example,
                    // a device of another volume at the same position is reported as "MSB Device"
                    // with the configured index plus one.
                    if (methodMsbDevice.MsbDevice.Type != configMsbDevice.Type ||
                        methodMsbDevice.MsbDevice.Index != configMsbDevice.Index ||
                        methodMsbDevice.MsbDevice.Volume != configMsbDevice.Volume)
                    {
                        IList<IList<string>> replacements = LogHelper.Instance.GetParamList(null, "MSB Device", (configMsbDevice.Index + 1).ToString(), "", "", "", "", "", "", "");
                        IList<IList<string>> reference = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                        string errorText = LogHelper.Instance.GetErrorMessage(
                                LogExecutionType.Method,
                                LogActionType.ResolveMethodMsbDevicesMissing,
                                ExecutionState.failed,
                                replacements, reference);
                        errorDescription.Add(errorText);
                        result = false;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Updates active state of MsbDevices according to time table
        /// </summary>
        private void UpdateActiveState()
        {
            // The entry is logged with an empty message before the timetable is read.
            Debug.Log(1, string.Empty);
            try
            {
                // The timetable is read from the method's TimeTableMethod; if it is absent or
                // empty, nothing changes.
                TTEditor.UserControls.Method.MethodBaseTypeTimetable timetable = timeTableUI1.GetTimetable(TimeTableUI.DeviceType.Virgo, methodDataObject.TimeTableMethod, timeTableUI1.ConfigurationObject);
                if (timetable != null && timetable.TimetableEntry.Count > 0)
                {
                    // This method only sets flags to true and never clears them, so flags set
                    // earlier stay as they were.
                    foreach (TimeTableEntryBaseType entry in timetable.TimetableEntry)
                    {
                        switch (entry.Function)
                        {
                            // RemoteBox steps mark MSB devices of type "770" through
                            // UpdateMsbDeviceActiveStatus, which receives only the type code and
                            // no device index.
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.RemoteBox.SetLines":
                                {
                                    UpdateMsbDeviceActiveStatus("770");
                                    break;
                                }
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.RemoteBox.ScanLines":
                                {
                                    UpdateMsbDeviceActiveStatus("770");
                                    break;
                                }
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Injector.Injector":
                                {
                                    // Timetable entries carry one-based module numbers, so Index 1
                                    // addresses Injectors[0]; an index outside the list makes the
                                    // indexer throw, and the catch below logs and rethrows it.
                                    int index = ((TTEditor.UserControls.FlexCubeMethod.Virgo.Injector.Injector)entry).Index - 1;
                                    methodDataObject.Injectors[index].Active = true;
                                    methodDataObject.Injectors[index].PartOfTimeProgram = true;
                                    break;
                                }
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.PeristalticPump.PeristalticMsm":
                                {
                                    // The peristaltic step addresses the PeristalticPumps list,
                                    // the same list ValidateInstrumentConfiguration checks under
                                    // "PerPump".
                                    int index = ((TTEditor.UserControls.FlexCubeMethod.Virgo.PeristalticPump.PeristalticMsm)entry).Index - 1;
                                    methodDataObject.PeristalticPumps[index].Active = true;
                                    methodDataObject.PeristalticPumps[index].PartOfTimeProgram = true;
                                    break;
                                }
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.ConductivityDetector.MeasureConductivity":
                                {
                                    int index = ((MeasureConductivity)entry).Index - 1;
                                    methodDataObject.ConductivityDetectors[index].Active = true;
                                    methodDataObject.ConductivityDetectors[index].PartOfTimeProgram = true;
                                    break;
                                }
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Pump.MeasurePressure":
                                {
                                    int index = ((MeasurePressure)entry).Index - 1;
                                    methodDataObject.Pumps[index].Active = true;
                                    methodDataObject.Pumps[index].PartOfTimeProgram = true;
                                    break;
                                }
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.MSM.MsmStep":
                                {
                                    // MsmStep entries address the Suppressors list, which
                                    // ValidateInstrumentConfiguration checks under the name
                                    // "Suppressor".
                                    int index = ((MsmStep)entry).Index - 1;
                                    methodDataObject.Suppressors[index].Active = true;
                                    methodDataObject.Suppressors[index].PartOfTimeProgram = true;
                                    break;
                                }
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.Dose":
                                {
                                    // The type test makes sure the entry object really is a Dose
                                    // step, not only a match on its Function text, before the type
                                    // "800" devices are marked.
                                    if (entry is TTEditor.UserControls.FlexCubeMethod.Dosino.Dose)
                                    {
                                        UpdateMsbDeviceActiveStatus("800");
                                    }
                                    break;
                                }
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.Aspirate":
                                {
                                    if (entry is TTEditor.UserControls.FlexCubeMethod.Dosino.Aspirate)
                                    {
                                        UpdateMsbDeviceActiveStatus("800");
                                    }
                                    break;
                                }
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.Fill":
                                {
                                    if (entry is TTEditor.UserControls.FlexCubeMethod.Dosino.Fill)
                                    {
                                        UpdateMsbDeviceActiveStatus("800");
                                    }
                                    break;
                                }
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.Eject":
                                {
                                    if (entry is TTEditor.UserControls.FlexCubeMethod.Dosino.Eject)
                                    {
                                        UpdateMsbDeviceActiveStatus("800");
                                    }
                                    break;
                                }
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.ChangePort":
                                {
                                    if (entry is TTEditor.UserControls.FlexCubeMethod.Dosino.ChangePort)
                                    {
                                        UpdateMsbDeviceActiveStatus("800");
                                    }
                                    break;
                                }
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.Empty":
                                {
                                    if (entry is TTEditor.UserControls.FlexCubeMethod.Dosino.Empty)
                                    {
                                        UpdateMsbDeviceActiveStatus("800");
                                    }
                                    break;
                                }
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.Prepare":
                                {
                                    if (entry is TTEditor.UserControls.FlexCubeMethod.Dosino.Prepare)
                                    {
                                        UpdateMsbDeviceActiveStatus("800");
                                    }
                                    break;
                                }

                            // A DoseInGradient step also marks the type "800" devices; this is the
                            // same step ValidateInstrumentConfiguration removes when a dose-in
                            // pair fails.
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino.DoseInGradient":
                                {
                                    if (entry is TTEditor.UserControls.FlexCubeMethod.Dosino.DoseInGradient)
                                    {
                                        UpdateMsbDeviceActiveStatus("800");
                                    }
                                    break;
                                }
                            // StartGradient steps are recognized but change no flag here; gradient
                            // pumps are checked through the gradient data instead.
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.Gradient.StartGradient":
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception message is logged and the exception is rethrown with its original
                // stack trace, so callers still see the failure.
                Debug.Log(1, ex.Message);
                throw;
            }
        }
    }
}
