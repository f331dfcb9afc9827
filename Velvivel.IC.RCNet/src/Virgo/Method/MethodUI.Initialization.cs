/*
 * Copies user input from the WinForms controls into methodDataObject, builds the visible layout of
 * the method editor, and answers whether a pump belongs to a gradient or dose-in setup. The
 * Get…Settings methods read text boxes, check boxes and combo boxes, parse them and write into the
 * matching entries of methodDataObject. InitializeGUI sets the panel column counts and the
 * pumpsVisible flags, and InitializeActiveStatus reads both, so InitializeGUI has to run first.
 * The methods that have a try block log the exception message and rethrow it. The gradient checks
 * read either the method's own gradient data or the gradient XML in the instrument configuration.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media.Animation;

using Agilent.RapidControl.UI.MethodInterfaces;

using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinTabControl;

using Velvivel.IC.Method.Instruments.Modules;
using static Velvivel.IC.Method.Instruments.Modules.Msm;
using InjectorPositionEnum = Velvivel.IC.RCNet.Alias.BaseDataObject.InjectorPositionEnum;
using Velvivel.IC.Method.ReadOnlyCollection;
using Velvivel.IC.RCNet.Generic;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.Properties;
using Velvivel.IC.RCNet.TTEditor;
using Velvivel.IC.RCNet.Virgo.DoseIn;
using Velvivel.IC.RCNet.Virgo.Gradient;


namespace Velvivel.IC.RCNet.Virgo.Method
{
    public partial class MethodUI : Helper.WinFormsControlBase, IRCUIMethodModifyState
    {
        #region Internal Methods
        /// <summary>
        /// Writes the second suppressor's regeneration settings into MsmModules[1], and only when
        /// at least two modules exist. Auto-step values come from Suppressors[1] rather than from
        /// controls, and Solution1Active is always forced to true. An empty text box leaves the
        /// stored value as it is. Non-numeric text makes double.Parse throw, and the catch logs the
        /// message and rethrows it. Fields already written before the failure keep their new
        /// values.
        /// </summary>
        void GetMSM2RegenerationMethodSettings()
        {
            Helper.Debug.Log(DebugLevel.Exceptions);
            try
            {                             
                // The Count >= 2 guard is needed because index 1 is written below. Suppressors is
                // also indexed at 1 with no guard, so it needs a second entry too.
                if ((methodDataObject.Regeneration?.RegenerationData?.MsmModules != null)
                    && (methodDataObject.Regeneration?.RegenerationData?.MsmModules.Count >= 2))
                {
                    methodDataObject.Regeneration.RegenerationData.MsmModules[1].AutoStepInterval = (double)methodDataObject.Suppressors[1].MSMAutoStepInterval;
                    methodDataObject.Regeneration.RegenerationData.MsmModules[1].AutoStepOn = methodDataObject.Suppressors[1].MSMAutoStep;
                    methodDataObject.Regeneration.RegenerationData.MsmModules[1].Solution1Active = true;
                    // double.Parse uses the current culture, so the decimal separator the user
                    // types must match it.
                    if (!string.IsNullOrEmpty(textBoxDosingVolumeSolution1MSM2.Text))
                        methodDataObject.Regeneration.RegenerationData.MsmModules[1].DosingVolumeSolution1 = double.Parse(textBoxDosingVolumeSolution1MSM2.Text);
                    if (!string.IsNullOrEmpty(textBoxDosingTimeSolution1MSM2.Text))
                        methodDataObject.Regeneration.RegenerationData.MsmModules[1].DosingTimeSolution1 = double.Parse(textBoxDosingTimeSolution1MSM2.Text);
                    if (!string.IsNullOrEmpty(textBoxDosingRateSolution1MSM2.Text))
                        methodDataObject.Regeneration.RegenerationData.MsmModules[1].DosingRateSolution1 = double.Parse(textBoxDosingRateSolution1MSM2.Text);
                    // SelectedIndex -1 means nothing is selected. The stored port then stays
                    // unchanged and no cast of a null SelectedItem is attempted.
                    if (comboBoxDosingPortSolution1MSM2.SelectedIndex > -1)
                    {
                        // Each combo item is expected to be an EnumClass<DosinoPort> wrapper, and
                        // its Value holds the port enum that gets stored.
                        EnumClass<DosinoPort> ev = (EnumClass<DosinoPort>)comboBoxDosingPortSolution1MSM2.SelectedItem;
                        methodDataObject.Regeneration.RegenerationData.MsmModules[1].DosingPortSolution1 = ev.Value;
                    }

                    if (comboBoxFillPortSolution1MSM2.SelectedIndex > -1)
                    {
                        EnumClass<DosinoPort> ev = (EnumClass<DosinoPort>)comboBoxFillPortSolution1MSM2.SelectedItem;
                        methodDataObject.Regeneration.RegenerationData.MsmModules[1].FillPortSolution1 = ev.Value;
                    }
                    // Solution 2 takes its active flag from the check box, while solution 1 is
                    // hard-wired to active above. Its volume, time and rate are still copied when
                    // it is inactive.
                    methodDataObject.Regeneration.RegenerationData.MsmModules[1].Solution2Active = checkBoxSolution2ActiveMSM2.Checked;
                    if (!string.IsNullOrEmpty(textBoxDosingVolumeSolution2MSM2.Text))
                        methodDataObject.Regeneration.RegenerationData.MsmModules[1].DosingVolumeSolution2 = double.Parse(textBoxDosingVolumeSolution2MSM2.Text);
                    if (!string.IsNullOrEmpty(textBoxDosingTimeSolution2MSM2.Text))
                        methodDataObject.Regeneration.RegenerationData.MsmModules[1].DosingTimeSolution2 = double.Parse(textBoxDosingTimeSolution2MSM2.Text);
                    if (!string.IsNullOrEmpty(textBoxDosingRateSolution2MSM2.Text))
                        methodDataObject.Regeneration.RegenerationData.MsmModules[1].DosingRateSolution2 = double.Parse(textBoxDosingRateSolution2MSM2.Text);
                    if (comboBoxDosingPortSolution2MSM2.SelectedIndex > -1)
                    {
                        EnumClass<DosinoPort> ev = (EnumClass<DosinoPort>)comboBoxDosingPortSolution2MSM2.SelectedItem;
                        methodDataObject.Regeneration.RegenerationData.MsmModules[1].DosingPortSolution2 = ev.Value;
                    }

                    if (comboBoxFillPortSolution2MSM2.SelectedIndex > -1)
                    {
                        EnumClass<DosinoPort> ev = (EnumClass<DosinoPort>)comboBoxFillPortSolution2MSM2.SelectedItem;
                        methodDataObject.Regeneration.RegenerationData.MsmModules[1].FillPortSolution2 = ev.Value;
                    }
                }
                                    
            }
            catch (Exception ex)
            {
                // The bare throw keeps the original stack trace after the message is logged.
                Helper.Debug.Log(DebugLevel.Exceptions, ex.Message);
                throw;
            }
        }
        /// <summary>
        /// Copies on/off state and rate for four peristaltic pumps, so PeristalticPumps needs at
        /// least four entries. Unlike the MSM fields, empty rate boxes are not skipped. int.Parse
        /// throws on empty text or on a decimal like "2.5", and pumps written before the failing
        /// one keep their new values.
        /// </summary>
        void GetPerPumpMethodSettings()
        {
            Helper.Debug.Log(DebugLevel.Exceptions);
            try
            {
                methodDataObject.PeristalticPumps[0].PerPumpOn = checkBoxPerPump1On.Checked;
                methodDataObject.PeristalticPumps[0].PerPumpRate = int.Parse(textBoxPerPump1Rate.Text);
                methodDataObject.PeristalticPumps[1].PerPumpOn = checkBoxPerPump2On.Checked;
                methodDataObject.PeristalticPumps[1].PerPumpRate = int.Parse(textBoxPerPump2Rate.Text);
                methodDataObject.PeristalticPumps[2].PerPumpOn = checkBoxPerPump3On.Checked;
                methodDataObject.PeristalticPumps[2].PerPumpRate = int.Parse(textBoxPerPump3Rate.Text);
                methodDataObject.PeristalticPumps[3].PerPumpOn = checkBoxPerPump4On.Checked;
                methodDataObject.PeristalticPumps[3].PerPumpRate = int.Parse(textBoxPerPump4Rate.Text);
            }
            catch (Exception ex)
            {
                Helper.Debug.Log(DebugLevel.Exceptions, ex.Message);
                throw;
            }
        }
        /// <summary>
        /// The order Positive then Negative gives {"+", "-"}, so a list index lines up with this
        /// order.
        /// </summary>
        static List<string> GetPolarityEnumList()
        {
            return new List<string> { GetPolarityString(PolarityEnum.Positive, true), GetPolarityString(PolarityEnum.Negative, true) };
        }
        /// <summary>
        /// When specified is false the result is "+" whatever value holds. Values other than
        /// Positive and Negative fall back to the enum member name.
        /// </summary>
        static string GetPolarityString(PolarityEnum value, bool specified)
        {
            if (specified)
            {
                switch (value)
                {
                    case PolarityEnum.Positive:
                        return "+";
                    case PolarityEnum.Negative:
                        return "-";
                    default:
                        return value.ToString();
                }
            }
            else
                return "+";
        }
        /// <summary>
        /// Copies flow, start time and pressure limits for four pumps, so Pumps needs at least four
        /// entries. Flow and pressures accept decimals, but start time goes through int.Parse, so
        /// "1.5" there throws. UpdateDoseInGradientSettings is called for each pump after its five
        /// fields are written. A parse failure stops the sequence, so later pumps and their dose-in
        /// update are skipped.
        /// </summary>
        void GetPumpMethodSettings()
        {
            Helper.Debug.Log(DebugLevel.Exceptions);
            try
            {
                methodDataObject.Pumps[0].PumpOn = checkBoxPump1On.Checked;
                methodDataObject.Pumps[0].PumpFlow = double.Parse(textBoxPump1Flow.Text);
                methodDataObject.Pumps[0].PumpStartTime = int.Parse(textBoxPump1StartTime.Text);
                methodDataObject.Pumps[0].PumpPMinMPa = double.Parse(textBoxPump1PMin.Text);
                methodDataObject.Pumps[0].PumpPMaxMPa = double.Parse(textBoxPump1PMax.Text);
                UpdateDoseInGradientSettings(0);

                methodDataObject.Pumps[1].PumpOn = checkBoxPump2On.Checked;
                methodDataObject.Pumps[1].PumpFlow = double.Parse(textBoxPump2Flow.Text);
                methodDataObject.Pumps[1].PumpStartTime = int.Parse(textBoxPump2StartTime.Text);
                methodDataObject.Pumps[1].PumpPMinMPa = double.Parse(textBoxPump2PMin.Text);
                methodDataObject.Pumps[1].PumpPMaxMPa = double.Parse(textBoxPump2PMax.Text);
                UpdateDoseInGradientSettings(1);

                methodDataObject.Pumps[2].PumpOn = checkBoxPump3On.Checked;
                methodDataObject.Pumps[2].PumpFlow = double.Parse(textBoxPump3Flow.Text);
                methodDataObject.Pumps[2].PumpStartTime = int.Parse(textBoxPump3StartTime.Text);
                methodDataObject.Pumps[2].PumpPMinMPa = double.Parse(textBoxPump3PMin.Text);
                methodDataObject.Pumps[2].PumpPMaxMPa = double.Parse(textBoxPump3PMax.Text);
                UpdateDoseInGradientSettings(2);

                methodDataObject.Pumps[3].PumpOn = checkBoxPump4On.Checked;
                methodDataObject.Pumps[3].PumpFlow = double.Parse(textBoxPump4Flow.Text);
                methodDataObject.Pumps[3].PumpStartTime = int.Parse(textBoxPump4StartTime.Text);
                methodDataObject.Pumps[3].PumpPMinMPa = double.Parse(textBoxPump4PMin.Text);
                methodDataObject.Pumps[3].PumpPMaxMPa = double.Parse(textBoxPump4PMax.Text);                
                UpdateDoseInGradientSettings(3);
            }
            catch (Exception ex)
            {
                Helper.Debug.Log(DebugLevel.Exceptions, ex.Message);
                throw;
            }
        }
        /// <summary>
        /// Yields "Inject", "Fill" and "Maintain Current". The first two are enum member names, and
        /// the third is spelled out with a space by GetStartPositionString.
        /// </summary>
        static List<string> GetStartPositionEnumList()
        {
            return new List<string> { GetStartPositionString(InjectorPositionEnum.Inject, true), GetStartPositionString(InjectorPositionEnum.Fill, true), GetStartPositionString(InjectorPositionEnum.MaintainCurrent, true) };
        }
        /// <summary>
        /// MaintainCurrent is the only value given a display text. The other values show their enum
        /// name, and an unspecified position shows the resource text instead.
        /// </summary>
        static string GetStartPositionString(InjectorPositionEnum value, bool specified)
        {
            if (specified)
            {
                if (value == InjectorPositionEnum.MaintainCurrent)
                    return "Maintain Current";
                return value.ToString();
            }
            else
                return Resource.Enum_TTStartPostionEnum_MethodParameter;
        }
        /// <summary>
        /// Stores the time table taken from timeTableUI1, then updates the time-program state and
        /// the active state in that order. Both updates run after the new table is assigned.
        /// </summary>
        void GetTimeTableSettings()
        {
            Helper.Debug.Log(DebugLevel.Exceptions);
            try
            {
                methodDataObject.TimeTableMethod = timeTableUI1.GetMethodSettings(true);
                UpdateTimeProgramState();
                UpdateActiveState();
            }
            catch (Exception ex)
            {
                Helper.Debug.Log(DebugLevel.Exceptions, ex.Message);
                throw;
            }
        }
        /// <summary>
        /// Builds the visible layout from the static instrument configuration plus any extension
        /// modules. Each module of a known type adds one column to its panel. Nothing happens when
        /// there is no static configuration, and pumpsVisible then keeps its flags.
        /// </summary>
        void InitializeGUI()
        {
            try
            {
                ultraExplorerBarContainerControlTT.AnimationSpeed = AnimationSpeed.Medium;
                if (staticInstrumentConfiguration != null)
                {
                    // This counter is the running pump index across the base instrument and then
                    // the extension modules. It starts at -1 so the first pump gets index 0.
                    int pumpIndex = -1;
                    // Counts only pumps shown in the pump panel, which means pumps not in the
                    // gradient. It decides whether the Pump group is visible at the end.
                    int pumpsCountInUI = 0;

                    // A fresh four-slot array on each call keeps flags from an earlier layout from
                    // carrying over. Since pumpIndex indexes it directly, a fifth pump would throw
                    // IndexOutOfRangeException, which is logged and rethrown.
                    pumpsVisible = new bool[4];
                    // Column counts start at zero so that each module found below adds exactly one
                    // column, and repeated calls don't pile up columns.
                    tableLayoutPanelInjectors.ColumnCount = 0;
                    tableLayoutPanelMSM.ColumnCount = 0;
                    tableLayoutPanelMCS.ColumnCount = 0;
                    tableLayoutPanelDegasser.ColumnCount = 0;
                    tableLayoutPanelPerPump.ColumnCount = 0;
                    tableLayoutPanelPumps.ColumnCount = 0;

                    // display the gradient pump group only if the instrument config XML contains the gradient pump data
                    if (!string.IsNullOrEmpty(configDataObject.Instrument.GradientPump))
                    {

                        // Gradient data is loaded from the configuration XML only when the method
                        // has none, so gradient data already in the method is kept. The pump count
                        // is refreshed right after loading.
                        if (methodDataObject.GradientPump.GradientData == null && !string.IsNullOrEmpty(configDataObject.Instrument.GradientPump))
                        {
                            methodDataObject.GradientPump.GradientData = GradientPumpData.FromXml(configDataObject.Instrument.GradientPump);
                            UpdateNumberOfPumps();                            
                        }

                        // groupBoxGradientPump is only made visible here and never hidden in this
                        // method. The explorer-bar group is hidden when the method has no gradient
                        // pumps.
                        if (GradientPumpsCountFromMethod() > 0)
                        {
                            ultraExplorerBarContainerControlTT.Groups["GradientPumps"].Visible = true;
                            groupBoxGradientPump.Visible = true;
                        }
                        else
                            ultraExplorerBarContainerControlTT.Groups["GradientPumps"].Visible = false;
                    }
                    else
                        ultraExplorerBarContainerControlTT.Groups["GradientPumps"].Visible = false;

                    // Module names must match exactly, and names not listed in the switch add
                    // nothing. For example, two Injector modules give two injector columns with
                    // groupBoxInjector2 visible and boxes 3 and 4 hidden.
                    foreach (InstrumentsInstrumentModulesModule module in staticInstrumentConfiguration.Modules.Module)
                    {
                        switch (module.Name)
                        {
                            case "Injector":
                                {
                                    tableLayoutPanelInjectors.ColumnCount += 1;
                                    // Visibility is recomputed after each increment, so the last
                                    // module of a type leaves the boxes matching the total count.
                                    groupBoxInjector2.Visible = tableLayoutPanelInjectors.ColumnCount > 1;
                                    groupBoxInjector3.Visible = tableLayoutPanelInjectors.ColumnCount > 2;
                                    groupBoxInjector4.Visible = tableLayoutPanelInjectors.ColumnCount > 3;
                                }
                                break;
                            case "Suppressor":
                                {
                                    // The only box this panel toggles is ultraGroupBoxMSM2, shown
                                    // once a second suppressor column exists.
                                    tableLayoutPanelMSM.ColumnCount += 1;
                                    ultraGroupBoxMSM2.Visible = tableLayoutPanelMSM.ColumnCount > 1;
                                }
                                break;
                            case "Co2Suppressor":
                                {
                                    tableLayoutPanelMCS.ColumnCount += 1;
                                    groupBoxMCS2.Visible = tableLayoutPanelMCS.ColumnCount > 1;
                                    groupBoxMCS3.Visible = tableLayoutPanelMCS.ColumnCount > 2;
                                    groupBoxMCS4.Visible = tableLayoutPanelMCS.ColumnCount > 3;
                                }
                                break;
                            case "Degasser":
                                {
                                    tableLayoutPanelDegasser.ColumnCount += 1;
                                    groupBoxDegasser2.Visible = tableLayoutPanelDegasser.ColumnCount > 1;
                                    groupBoxDegasser3.Visible = tableLayoutPanelDegasser.ColumnCount > 2;
                                    groupBoxDegasser4.Visible = tableLayoutPanelDegasser.ColumnCount > 3;
                                }
                                break;
                            case "PerPump":
                                {
                                    tableLayoutPanelPerPump.ColumnCount += 1;
                                    groupBoxPerPump2.Visible = tableLayoutPanelPerPump.ColumnCount > 1;
                                    groupBoxPerPump3.Visible = tableLayoutPanelPerPump.ColumnCount > 2;
                                    groupBoxPerPump4.Visible = tableLayoutPanelPerPump.ColumnCount > 3;
                                }
                                break;
                            case "Pump":
                                {
                                    // The index advances for every pump, hidden or not, so it
                                    // keeps the pump's position in module order, and
                                    // IsPartOfGradient compares that position against the gradient
                                    // pump indices.
                                    pumpIndex++;

                                    // Pumps in the gradient still get a column but are flagged
                                    // hidden. For example, if pumps 0 and 1 are in the gradient
                                    // and pump 2 is not, there are three columns, the flags are
                                    // {false, false, true, false} and pumpsCountInUI is 1.
                                    bool isVisible = !IsPartOfGradient(pumpIndex);
                                                                        
                                    tableLayoutPanelPumps.ColumnCount += 1;
                                    pumpsVisible[pumpIndex] = isVisible;

                                    if (isVisible)
                                        pumpsCountInUI++;
                                }
                                break;
                        }
                    }

                    // Extension modules are counted after the base instrument, so the counters and
                    // pumpIndex carry on. An extension's first injector therefore becomes the
                    // column after the base injectors.
                    foreach (InstrumentExtensionModule extensionModule in configDataObject.Instrument.ExtensionModules)
                    {
                        // Each extension is resolved to its instrument configuration through its
                        // firmware reply type. Its module list is then handled exactly like the
                        // base modules above.
                        InstrumentsInstrument instrumentConfiguration = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(extensionModule.FirmwareReplyType);
                        foreach (InstrumentsInstrumentModulesModule module in instrumentConfiguration.Modules.Module)
                        {
                            switch (module.Name)
                            {
                                case "Injector":
                                    {
                                        tableLayoutPanelInjectors.ColumnCount += 1;
                                        groupBoxInjector2.Visible = tableLayoutPanelInjectors.ColumnCount > 1;
                                        groupBoxInjector3.Visible = tableLayoutPanelInjectors.ColumnCount > 2;
                                        groupBoxInjector4.Visible = tableLayoutPanelInjectors.ColumnCount > 3;
                                    }
                                    break;
                                case "Suppressor":
                                    {
                                        tableLayoutPanelMSM.ColumnCount += 1;
                                        ultraGroupBoxMSM2.Visible = tableLayoutPanelMSM.ColumnCount > 1;
                                    }
                                    break;
                                case "Co2Suppressor":
                                    {
                                        tableLayoutPanelMCS.ColumnCount += 1;
                                        groupBoxMCS2.Visible = tableLayoutPanelMCS.ColumnCount > 1;
                                        groupBoxMCS3.Visible = tableLayoutPanelMCS.ColumnCount > 2;
                                        groupBoxMCS4.Visible = tableLayoutPanelMCS.ColumnCount > 3;
                                    }
                                    break;
                                case "Degasser":
                                    {
                                        tableLayoutPanelDegasser.ColumnCount += 1;
                                        groupBoxDegasser2.Visible = tableLayoutPanelDegasser.ColumnCount > 1;
                                        groupBoxDegasser3.Visible = tableLayoutPanelDegasser.ColumnCount > 2;
                                        groupBoxDegasser4.Visible = tableLayoutPanelDegasser.ColumnCount > 3;
                                    }
                                    break;
                                case "PerPump":
                                    {
                                        tableLayoutPanelPerPump.ColumnCount += 1;
                                        groupBoxPerPump2.Visible = tableLayoutPanelPerPump.ColumnCount > 1;
                                        groupBoxPerPump3.Visible = tableLayoutPanelPerPump.ColumnCount > 2;
                                        groupBoxPerPump4.Visible = tableLayoutPanelPerPump.ColumnCount > 3;
                                    }
                                    break;
                                case "Pump":
                                    {
                                        pumpIndex++;

                                        bool isVisible = !IsPartOfGradient(pumpIndex);
                                        
                                        tableLayoutPanelPumps.ColumnCount += 1;
                                        pumpsVisible[pumpIndex] = isVisible;

                                        if (isVisible)
                                            pumpsCountInUI++;
                                    }
                                    break;
                            }
                        }
                    }

                    // The thermostat panel gets one column when the column heater is present.
                    // Otherwise only the explorer-bar group is hidden, and the panel column count
                    // is left as it was.
                    if (staticInstrumentConfiguration.ColumnHeater == true)
                    {
                        ultraExplorerBarContainerControlTT.Groups["Thermostat"].Visible = true;
                        tableLayoutPanelColumnHeater.ColumnCount = 1;
                    }
                    else
                    {
                        ultraExplorerBarContainerControlTT.Groups["Thermostat"].Visible = false;
                    }
                    // The column count equals the number of detector entries named exactly
                    // "Detector". When there are none, the column count is not reset here and
                    // keeps its earlier value.
                    if (configDataObject.Instrument.Detectors.Exists(det => det.Name == "Detector"))
                    {
                        var detectors = configDataObject.Instrument.Detectors.FindAll(det => det.Name == "Detector");
                        tableLayoutPanelCondDetector.ColumnCount = detectors.Count;
                        groupBoxCondDetector2.Visible = detectors.Count > 1;

                    }

                    // The four pump boxes follow the flags set in the loops. Slots with no pump
                    // module stay false, so their boxes are hidden.
                    groupBoxPump1.Visible = pumpsVisible[0];
                    groupBoxPump2.Visible = pumpsVisible[1];
                    groupBoxPump3.Visible = pumpsVisible[2];
                    groupBoxPump4.Visible = pumpsVisible[3];

                    // Each explorer-bar group is shown only when its panel received at least one
                    // column. The VA detector group depends only on a detector entry with that
                    // name, and the Pump group depends on pumps outside the gradient.
                    ultraExplorerBarContainerControlTT.Groups["VADetector"].Visible = configDataObject.Instrument.Detectors.Exists(det => det.Name == "VADetector");
                    ultraExplorerBarContainerControlTT.Groups["Detector"].Visible = tableLayoutPanelCondDetector.ColumnCount > 0;                    
                    ultraExplorerBarContainerControlTT.Groups["Injector"].Visible = tableLayoutPanelInjectors.ColumnCount > 0;
                    ultraExplorerBarContainerControlTT.Groups["Co2Suppressor"].Visible = tableLayoutPanelMCS.ColumnCount > 0;
                    ultraExplorerBarContainerControlTT.Groups["Degasser"].Visible = tableLayoutPanelDegasser.ColumnCount > 0;
                    ultraExplorerBarContainerControlTT.Groups["Pump"].Visible = pumpsCountInUI > 0;
                    ultraExplorerBarContainerControlTT.Groups["PerPump"].Visible = tableLayoutPanelPerPump.ColumnCount > 0;
                    ultraExplorerBarContainerControlTT.Groups["Suppressor"].Visible = tableLayoutPanelMSM.ColumnCount > 0;
                    // Selects the first visible group in collection order. When every group is
                    // hidden, the current selection is left as it was.
                    foreach (UltraExplorerBarGroup group in this.ultraExplorerBarContainerControlTT.Groups)
                    {
                        if (group.Visible)
                        {
                            this.ultraExplorerBarContainerControlTT.SelectedGroup = group;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.Debug.Log(DebugLevel.Exceptions, ex.Message);
                throw;
            }
        }
        /// <summary>
        /// Marks method entries active from the layout built by InitializeGUI: the first N entries
        /// of each list are activated, where N is the panel column count. For example, two injector
        /// columns and three injectors set Injectors[0] and [1] active and leave [2] untouched. The
        /// Count checks skip columns with no matching entry. Only pumps can be set inactive here.
        /// The other entries and the thermostat are only ever set to true. pumpsVisible and
        /// staticInstrumentConfiguration must not be null when this runs.
        /// </summary>
        void InitializeActiveStatus()
        {
            for (int i = 0; i < tableLayoutPanelInjectors.ColumnCount; i++)
            {
                if (methodDataObject.Injectors.Count > i)
                {
                    methodDataObject.Injectors[i].Active = true;
                }
            }

            for (int i = 0; i < tableLayoutPanelMSM.ColumnCount; i++)
            {
                if (methodDataObject.Suppressors.Count > i)
                {
                    methodDataObject.Suppressors[i].Active = true;
                }
            }

            for (int i = 0; i < tableLayoutPanelMCS.ColumnCount; i++)
            {
                if (methodDataObject.Co2Suppressors.Count > i)
                {
                    methodDataObject.Co2Suppressors[i].Active = true;
                }
            }

            for (int i = 0; i < tableLayoutPanelDegasser.ColumnCount; i++)
            {
                if (methodDataObject.Degassers.Count > i)
                {
                    methodDataObject.Degassers[i].Active = true;
                }
            }

            for (int i = 0; i < tableLayoutPanelPerPump.ColumnCount; i++)
            {
                if (methodDataObject.PeristalticPumps.Count > i)
                {
                    methodDataObject.PeristalticPumps[i].Active = true;
                }
            }

            // Pumps in the gradient get Active false because their pumpsVisible flag is false.
            // Pumps beyond the four flags are not changed.
            for (int i = 0; i < pumpsVisible.Length; i++)
            {
                if (methodDataObject.Pumps.Count > i)
                {
                    methodDataObject.Pumps[i].Active = pumpsVisible[i];
                }
            }

            if (staticInstrumentConfiguration.ColumnHeater == true)
            {
                methodDataObject.Thermostat.Active = true;
            }

            for (int i = 0; i < tableLayoutPanelCondDetector.ColumnCount; i++)
            {
                if (methodDataObject.ConductivityDetectors.Count > i)
                {
                    methodDataObject.ConductivityDetectors[i].Active = true;
                }
            }
        }
        /// <summary>
        /// Counts Injector modules across the base instrument and every extension module, from the
        /// same sources InitializeGUI uses. It does not depend on the panel column counts.
        /// staticInstrumentConfiguration must not be null here.
        /// </summary>
        int InjectorsCount()
        {
            var modules = staticInstrumentConfiguration.Modules.Module.FindAll((mod) => mod.Name == "Injector");
            int injectorsCount = modules.Count;
            foreach (InstrumentExtensionModule extensionModule in configDataObject.Instrument.ExtensionModules)
            {
                InstrumentsInstrument instrumentConfiguration = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(extensionModule.FirmwareReplyType);
                modules = instrumentConfiguration.Modules.Module.FindAll((mod) => mod.Name == "Injector");
                injectorsCount += modules.Count;
            }
            return injectorsCount;
        }
        /// <summary>
        /// When called from a thread other than the one that owns the control, the call is re-run
        /// on that thread through Invoke. The isMethodValid field is then always read on that
        /// thread.
        /// </summary>
        bool IsMethodValid()
        {
            Helper.Debug.Log(DebugLevel.Exceptions);

            if ( this.InvokeRequired == true)
            {
                return this.Invoke<bool>(new Func<bool>(IsMethodValid));
            }
            else
            {
                return isMethodValid;
            }

        }
        /// <summary>
        /// Checks the gradient data held by the method object. Missing gradient data, a null or
        /// empty pump list, and null entries all lead to false. It returns true only for a pump
        /// flagged as part of the gradient whose Index equals the given position.
        /// </summary>
        bool IsPartOfGradient(int index)
        {
            if (methodDataObject.GradientPump != null && methodDataObject.GradientPump.GradientData != null && methodDataObject.GradientPump.GradientData.Gradient.AllPumps?.Count > 0)
            {               
                foreach (var p in methodDataObject.GradientPump.GradientData.Gradient.AllPumps)
                {
                    if (p != null && p.IsPartOfGradient && p.Index == index)
                        return true;

                }
            }
            return false;
        }
        /// <summary>
        /// Unlike IsPartOfGradient, this reads the gradient definition from the instrument
        /// configuration XML and parses it again on every call. Changes made to the method's
        /// gradient data have no effect on the result.
        /// </summary>
        bool IsPumpPartOfGradient(int index)
        {
            if (string.IsNullOrEmpty(configDataObject.Instrument.GradientPump))
                return false;

            GradientPumpData gradPumpData = GradientPumpData.FromXml(configDataObject.Instrument.GradientPump);
            if (gradPumpData == null)
                return false;

            foreach (var p in gradPumpData.Gradient.AllPumps)
            {
                if (p.Index == index && p.IsPartOfGradient)
                    return true;
            }

            return false;
        }
        /// <summary>
        /// This query has side effects. It creates an empty DoseIn object when none exists, and it
        /// loads DoseInData from the configuration XML when the method has none. A pump counts as
        /// dose-in only when both the Pumps and Dosinos lists reach the index and both values there
        /// are above zero. For example, index 1 with Pumps {0, 3} and Dosinos {2, 1} gives true.
        /// </summary>
        bool IsPumpPartOfDoseInGradient(int index)
        {
            if (methodDataObject.DoseIn == null)
            {
                methodDataObject.DoseIn = new DoseInDataObject();
            }
            if (methodDataObject.DoseIn?.DoseInData == null && !string.IsNullOrEmpty(configDataObject.Instrument.DoseIn))
            {
                methodDataObject.DoseIn.DoseInData = DoseInData.FromXml(configDataObject.Instrument.DoseIn);
            }
            if (methodDataObject.DoseIn?.DoseInData == null)
            {
                return false;
            }
            // Count < index + 1 means the list has no entry at this index. This check returns
            // false before the indexer is reached.
            if (methodDataObject.DoseIn.DoseInData.Pumps == null || methodDataObject.DoseIn.DoseInData.Pumps.Count < index + 1)
            {
                return false;
            }
            if (methodDataObject.DoseIn.DoseInData.Dosinos == null || methodDataObject.DoseIn.DoseInData.Dosinos.Count < index + 1)
            {
                return false;
            }
            return methodDataObject.DoseIn.DoseInData.Pumps[index] > 0 && methodDataObject.DoseIn.DoseInData.Dosinos[index] > 0;
        }
        #endregion

    }
}
