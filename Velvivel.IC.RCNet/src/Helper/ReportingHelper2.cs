/*
 * Turns a device's configuration object into a serialized report. CreateReportingXml builds a
 * ReportType and has CreateSection fill it by reflection: the object's properties, and for a
 * property named TimeTableMethod the public fields of the object's runtime type. Each reported
 * property becomes a ParameterType whose name comes from its Description attribute, unit from its
 * Unit attribute, and value from CorrectValue, and CheckIgnoreParameter drops values that a
 * switched-off part makes meaningless. Gradient, Dose-In, MSM regeneration and amperometric
 * detector settings are written by their own section builders, and time program rows come from
 * TimeTableUI.CreateReport. For EluentPM devices the finished report is pruned by ID before
 * serialization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Globalization;
using System.ComponentModel;
using System.Collections;
using Velvivel.IC.RCNet.TTEditor;
using Velvivel.IC.RCNet.DataHelpers;
using Velvivel.IC.RCNet.Attributes;
using Velvivel.IC.Method;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using Velvivel.IC.RCNet.Flamingo;
using Velvivel.IC.Method.Instruments.Modules;
using Velvivel.IC.RCNet.Virgo.DoseIn;

namespace Velvivel.IC.RCNet.Helper
{
    /// <summary>
    /// Holds no fields; every method works only on its arguments and on lists it creates itself.
    /// </summary>
    public static class ReportingHelper2
    {
        #region Public Methods
        /// <summary>
        ///  Create Reporting XML file for each device(object)
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="deviceType"></param>
        /// <param name="moduleType"></param>
        /// <param name="configurationObject"></param>
        /// <param name="objectToReport"></param>
        /// <param name="xml"></param>
        /// <returns></returns>
        public static string CreateReportingXml<T>(TimeTableUI.DeviceType deviceType, string moduleType, ConfigurationObject configurationObject, T objectToReport, string xml) where T : class
        {
            // The report ID is the full name of the runtime type of objectToReport, not of T, so a
            // derived object passed as its base type still reports its own type; display name and
            // name both take the device name.
            var reportType = new ReportType
            {
                ModuleDisplayName = configurationObject.DeviceName,
                ModuleType = moduleType,
                Name = configurationObject.DeviceName,
                ID = objectToReport.GetType().FullName
            };

            // CreateSection writes reportType.Parameter and, for amperometric settings,
            // reportType.Section on this same instance; it has to run before the EluentPM filter,
            // which looks up the parameter IDs it produces.
            CreateSection(deviceType, reportType, configurationObject, objectToReport, xml);

            if (deviceType == TimeTableUI.DeviceType.EluentPM)
            {
                // The filter returns a new ReportType rather than changing its argument, so
                // reportType is rebound; every other device type is serialized exactly as
                // CreateSection left it.
                reportType = FilterEluentPMReport(reportType.Clone<ReportType>());
            }

            string resultXml;
            // GetXml hands the text back through its out parameter, and that string is what the
            // method returns.
            SerializableHelper.GetXml(reportType, out resultXml);

            return resultXml;
        }
        #endregion


        #region Private Methods
        /// <summary>
        ///     Adds the type of the parameter.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="configurationObject"></param>
        /// <param name="objectToReport"></param>
        /// <param name="propertyInfo"></param>
        /// <param name="path"></param>
        /// <param name="parameters">The parameters.</param>
        private static void AddParameterType<T>(ConfigurationObject configurationObject, T objectToReport, PropertyInfo propertyInfo, string path, List<ParameterType> parameters)
        {
            // Attribute lookups include inherited attributes and use only the first match of each
            // kind; a property without a Description gets an empty name and is not reported at
            // all.
            var unitSettings = (UnitAttribute[])propertyInfo.GetCustomAttributes(typeof(UnitAttribute), true);
            var descriptionSettings = (DescriptionAttribute[])propertyInfo.GetCustomAttributes(typeof(DescriptionAttribute), true);
            var name = descriptionSettings.Length > 0 ? descriptionSettings[0].Description : string.Empty;
            // The ignore test receives the Description text, not the property name, so
            // CheckIgnoreParameter compares against display labels such as rate, flow or
            // temperature.
            if (!string.IsNullOrEmpty(name) && !CheckIgnoreParameter(configurationObject, objectToReport, name ))
            {
                // Convert.ToString with the invariant culture turns a null property value into an
                // empty string and writes a double like 1.5 as 1.5 whatever the system's decimal
                // separator, so CorrectValue gets text in one fixed format.
                string value = Convert.ToString(propertyInfo.GetValue(objectToReport, null), CultureInfo.InvariantCulture);
                value = CorrectValue(name, value);
                // Name and ID use the same path in different ways: with path Sensor 1 plus a
                // trailing space and a property ModeType described as Mode, Name is Sensor 1 Mode
                // and ID is Sensor 1 _ModeType, the form FilterEluentPMReport searches for.
                var param = new ParameterType
                {
                    Unit = unitSettings.Length > 0 ? unitSettings[0].Unit : string.Empty,
                    Name = path + name,
                    ID = path + "_" + propertyInfo.Name,
                    Value = value
                };
                parameters.Add(param);
            }
        }

        /// <summary>
        /// Returns true when a parameter of a switched-off part is to be left out. The type tests
        /// run in order and only the first matching branch applies; objects of any other type are
        /// never ignored. Names are lowercased before comparing, so a description of Rate or RATE
        /// matches rate.
        /// </summary>
        private static bool CheckIgnoreParameter(ConfigurationObject configurationObject, object objectToReport, string name)
        {
            bool toIgnore = false;
            // The instrument is resolved from the firmware reply type on every call, whatever the
            // object type, though only the column heater branch reads it.
            var instrument = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(configurationObject.Instrument.FirmwareReplyType);
            // This unqualified PerPumpDataObject is a different type from the
            // Virgo.Method.PerPumpDataObject tested next; in both, only the rate is hidden and
            // only while the pump is off.
            if (objectToReport is PerPumpDataObject)
            {
                var flamingoCooling = objectToReport as PerPumpDataObject;
                if (!flamingoCooling.PerPumpOn && name.ToLower() == "rate")
                {
                    toIgnore = true;
                }
            }
            else if (objectToReport is Virgo.Method.PerPumpDataObject)
            {
                var virgo = objectToReport as Virgo.Method.PerPumpDataObject;
                if (!virgo.PerPumpOn && name.ToLower() == "rate")
                {
                    toIgnore = true;
                }
            }
            else if (objectToReport is StirrerDataObject)
            {
                var stirrer = objectToReport as StirrerDataObject;
                if (!stirrer.StirrerOn && name.ToLower() == "rate")
                {
                    toIgnore = true;
                }
            }
            else if ( objectToReport is Virgo.Method.PumpDataObject )
            {
                var pump = objectToReport as Virgo.Method.PumpDataObject;
                if (!pump.PumpOn && name.ToLower() == "flow")
                {
                    toIgnore = true;
                }
            }
            else if (objectToReport is Virgo.Method.ColumnHeaterDataObject)
            {
                var columnheater = objectToReport as Virgo.Method.ColumnHeaterDataObject;

                // Without a column heater on the instrument every parameter of the column heater
                // object is hidden, not just the temperature; with a heater present, only the
                // temperature is hidden, and only while the heater is off.
                if (!instrument.ColumnHeater)
                {
                    toIgnore = true;
                }
                else if (!columnheater.ColumnHeaterOn && name.ToLower() == "temperature")
                {
                    toIgnore = true;
                }
            }
            else if (objectToReport is Virgo.Method.MSMDataObject)
            {
                var msm = objectToReport as Virgo.Method.MSMDataObject;
                if (!msm.MSMAutoStep && name.ToLower() == "interval")
                {
                    toIgnore = true;
                }
            }
            else if (objectToReport is Alias.CoolingDataObject)
            {
                var coolingDataObject = objectToReport as Alias.CoolingDataObject;
                // With cooling off both the temperature and the wait-for-stable-temperature
                // setting are dropped; any other cooling parameter is still reported.
                if (!coolingDataObject.CoolingOn && (name.ToLower() == "temperature" || name.ToLower() == "wait for stable temperature"))
                {
                    toIgnore = true;
                }
            }
            return toIgnore;
        }

        /// <summary>
        ///     Corrects the value.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value">The value.</param>
        /// <returns>System.String.</returns>
        private static string CorrectValue(string name, string value)
        {
            // Maps raw property text to display text, keyed by the parameter's Description name
            // with exact, case-sensitive matching; unlisted names, and values not listed under a
            // name, pass through unchanged.
            string returnValue = value;
            switch (name)
            {
                case "Use Reference Channel":
                case "Wait for Stable Temperature":
                case "On":
                    // Booleans arrive as True or False from Convert.ToString, so the value is
                    // uppercased before comparing; True becomes Yes and False becomes No.
                    switch (value.ToUpper())
                    {
                        case "TRUE":
                            returnValue = "Yes";
                            break;
                        case "FALSE":
                            returnValue = "No";
                            break;
                    }
                    break;
                // The numeric cases from here on match only when the property text is a plain
                // number: an integer 1 under Polarity yields the minus sign, while an enum
                // property arrives as its member name and is left as it is.
                case "Polarity":
                    switch (value)
                    {
                        case "0":
                            returnValue = "+";
                            break;
                        case "1":
                            returnValue = "-";
                            break;
                    }
                    break;
                case "Position":
                    switch (value)
                    {
                        case "0":
                            returnValue = "Inject";
                            break;
                        case "1":
                            returnValue = "Fill";
                            break;
                        case "2":
                            returnValue = "Maintain Current";
                            break;
                    }
                    break;
                case "Rod length":
                    switch (value)
                    {
                        case "0":
                            returnValue = "None";
                            break;
                        case "1":
                            returnValue = "Short";
                            break;
                        case "2":
                            returnValue = "Long";
                            break;
                    }
                    break;
                case "Action":
                    switch (value)
                    {
                        case "0":
                            returnValue = "Record Message";
                            break;
                        case "1":
                            returnValue = "Abort Current Run and Sequence";
                            break;
                        case "2":
                            returnValue = "Complete Current Run and Abort Sequence";
                            break;
                    }
                    break;
                // FilterEluentPMReport compares sensor modes against these texts, so a raw 3 shown
                // as Production Full decides which EluentPM parameters are removed; changing a
                // text here changes that filtering.
                case "Mode":
                    switch (value)
                    {
                        case "0":
                            returnValue = "None";
                            break;
                        case "1":
                            returnValue = "Monitoring Full";
                            break;
                        case "2":
                            returnValue = "Monitoring Empty";
                            break;
                        case "3":
                            returnValue = "Production Full";
                            break;
                        case "4":
                            returnValue = "Production Empty";
                            break;
                    }
                    break;
                // Value 2 is shown as FlexIPAD, matching the FlexIPAD Settings section title that
                // CreateProfileReportSection uses for the IPAD mode.
                case "Measuring Mode":
                    switch (value)
                    {
                        case "0":
                            returnValue = "DC";
                            break;
                        case "1":
                            returnValue = "PAD";
                            break;
                        case "2":
                            returnValue = "FlexIPAD";
                            break;
                    }
                    break;
                case "Cell State":
                    switch (value)
                    {
                        case "0":
                            returnValue = "On";
                            break;
                        case "1":
                            returnValue = "Off";
                            break;
                    }
                    break;
            }

            return returnValue;
        }

        /// <summary>
        /// Create the Dose-In report profile
        /// </summary>
        /// <param name="objectToReport"></param>
        /// <param name="moduleName"></param>
        /// <param name="parameters">The parameters.</param>
        private static void CreateDoseInReportSection(object objectToReport, string moduleName, List<ParameterType> parameters)
        {
            // A direct cast: a non-null object of another type throws InvalidCastException, while
            // null passes the cast and returns at the check below without adding anything.
            var doseinObject = (Virgo.Method.DoseInDataObject)objectToReport;
            if (doseinObject == null || doseinObject.DoseInData == null || doseinObject.DoseInData.DoseInGradientData == null)
            {
                return;
            }

            // Pump numbers follow the list position, not the count of reported pumps: if entry 0
            // has no dosino it adds nothing, and entry 1 is still reported as Gradient Pump 2.
            for (int i = 0; i < doseinObject.DoseInData.DoseInGradientData.Count; i++)
            {
                var grad = doseinObject.DoseInData.DoseInGradientData[i];
                if (grad.GradientDosino != null)
                {
                    // Dosino indices are zero-based but shown one-based, so Index 0 is reported as
                    // Dosino 1.
                    int gradDosino = grad.GradientDosino.Index + 1;

                    // With moduleName Dose-In and i = 0 the name is Dose-In Gradient Pump 1 and
                    // the ID is Dose-In_Dose-In Gradient Pump 1.
                    string gradName = string.Format("{0} Gradient Pump {1}", moduleName, i + 1);
                    parameters.Add(new ParameterType
                    {
                        Name = gradName,
                        ID = moduleName + "_" + gradName,
                        Unit = string.Empty,
                        Value = string.Format("Dosino {0}", gradDosino)
                    });
                    // The time profile is written only for a pump with at least one time table
                    // line, and its entries follow directly after that pump's own entry in the
                    // flat list.
                    if (grad.TimeTable != null && grad.TimeTable.Count > 0)
                    {
                        CreateDoseInGradientProfileReportSection(moduleName, grad, parameters);
                    }
                }
            }
        }

        /// <summary>
        ///     Create the gradient report profile
        /// </summary>
        /// <param name="objectToReport"></param>
        /// <param name="moduleName"></param>
        /// <param name="parameters">The parameters.</param>
        private static void CreateGradientReportSection(object objectToReport, string moduleName, List<ParameterType> parameters)
        {
            // Same cast rule as the Dose-In builder. If the gradient data, its gradient or its
            // time table is missing, nothing is written, not even the pump's start values.
            var gradientObject = (Virgo.Method.GradientPumpDataObject)objectToReport;
            if (gradientObject == null || gradientObject.GradientData == null || gradientObject.GradientData.Gradient == null || gradientObject.GradientData.TimeTable == null)
            {
                return;
            }

            string name = moduleName ?? "";
            // The first entry carries only the module name with an empty value and acts as a
            // heading. A null moduleName gives an empty name, and since null concatenates as empty
            // the ID becomes just _.
            parameters.Add(new ParameterType { Name = name, ID = moduleName + "_" + name, Unit = "", Value = "" });
            parameters.Add(new ParameterType { Name = "On", ID = moduleName + "_On", Unit = "", Value = gradientObject.Active ? "Yes" : "No" });
            // Numbers use the invariant culture, so a flow of 0.5 is written 0.5 on every system
            // locale.
            parameters.Add(new ParameterType { Name = "Flow", ID = moduleName + "_Flow", Unit = "mL/Min", Value = gradientObject.PumpFlow.ToString(CultureInfo.InvariantCulture) });
            parameters.Add(new ParameterType { Name = "PMax", ID = moduleName + "_PMax", Unit = "MPa", Value = gradientObject.PumpPMaxMPa.ToString(CultureInfo.InvariantCulture) });
            parameters.Add(new ParameterType { Name = "PMin", ID = moduleName + "_PMin", Unit = "MPa", Value = gradientObject.PumpPMinMPa.ToString(CultureInfo.InvariantCulture) });
            parameters.Add(new ParameterType { Name = "Start-up time", ID = moduleName + "_StartUpTime", Unit = "min", Value = gradientObject.PumpStartTime.ToString(CultureInfo.InvariantCulture) });
            parameters.Add(new ParameterType { Name = "Eluent A", ID = moduleName + "_EluentA", Unit = "%", Value = gradientObject.GradientData.Gradient.EluentAStartPercentage.ToString(CultureInfo.InvariantCulture) });
            parameters.Add(new ParameterType { Name = "Eluent B", ID = moduleName + "_EluentB", Unit = "%", Value = gradientObject.GradientData.Gradient.EluentBStartPercentage.ToString(CultureInfo.InvariantCulture) });
            // Eluents C and D are listed only when the gradient has more than two or three pumps:
            // three pumps give A, B and C, two give only A and B. The same counts decide the
            // eluent columns of each time table line.
            if (gradientObject.GradientData.Gradient.AllPumps.Count > 2)
            {
                parameters.Add(new ParameterType { Name = "Eluent C", ID = moduleName + "_EluentC", Unit = "%", Value = gradientObject.GradientData.Gradient.EluentCStartPercentage.ToString(CultureInfo.InvariantCulture) });
            }
            if (gradientObject.GradientData.Gradient.AllPumps.Count > 3)
            {
                parameters.Add(new ParameterType { Name = "Eluent D", ID = moduleName + "_EluentD", Unit = "%", Value = gradientObject.GradientData.Gradient.EluentDStartPercentage.ToString(CultureInfo.InvariantCulture) });
            }

            if (gradientObject.GradientData.TimeTable.Count > 0)
            {
                // A second heading, the module name plus settings, comes before the time table
                // lines and only when at least one line exists; module Gradient gives ID
                // Gradient_Gradient_settings.
                parameters.Add(new ParameterType { Name = name + " settings", ID = moduleName + "_" + name + "_settings", Unit = "", Value = "" });
                CreateGradientProfileReportSection(moduleName, gradientObject.GradientData, parameters);
            }
        }

        /// <summary>
        ///     Creates the regeneration report section.
        /// </summary>
        /// <param name="objectToReport">The object to report.</param>
        /// <param name="moduleName">Name of the module.</param>
        /// <param name="parameters">The parameters.</param>
        private static void CreateRegenerationReportSection(object objectToReport, string moduleName, List<ParameterType> parameters)
        {
            // Unlike the other section builders this one gets the whole reported object, cast to
            // Virgo.Method.MethodDataObject, and reads its Regeneration; an object of another type
            // throws InvalidCastException. Each call writes entries for every MSM module in the
            // regeneration data, whichever list item triggered it.
            var regeneration = ((Virgo.Method.MethodDataObject)objectToReport).Regeneration;
            if (regeneration == null || regeneration.RegenerationData == null || regeneration.RegenerationData.MsmModules == null)
            {
                return;
            }
            for (int msmIdx = 0; msmIdx < regeneration.RegenerationData.MsmModules.Count; msmIdx++)
            {
                var msm = regeneration.RegenerationData.MsmModules[msmIdx];
                // Modules without a dosing device are skipped; the device index is shown
                // one-based, so Index 2 becomes Dosino 3.
                if (msm.DosingDevice != null)
                {
                    int msmDosino = msm.DosingDevice.Index + 1;
                    // The Dosino Regeneration heading is added only together with solution 1, so a
                    // module with only solution 2 active lists its Solution 2 entries without that
                    // heading.
                    if (msm.Solution1Active)
                    {
                        string name = string.Format("Dosino Regeneration {0} {1}", moduleName, msmIdx + 1);
                        parameters.Add(new ParameterType { Name = name, ID = moduleName + "_" + name, Unit = string.Empty, Value = string.Format("Dosino {0}", msmDosino) });

                        parameters.Add(new ParameterType { Name = "Solution 1", ID = moduleName + "_Solution_1", Unit = string.Empty, Value = string.Empty });
                        // Ports are passed by member name to EnumHelper.GetEnumDescription, and
                        // its result is the shown value. Volume and rate keep two decimals and
                        // time one: 1.5 ml is written 1.50 and 3 minutes 3.0.
                        parameters.Add(new ParameterType { Name = "Dosing Port", ID = moduleName + "_Solution_1_Dosing_Port", Unit = string.Empty, Value = EnumHelper<Velvivel.IC.Method.Instruments.Modules.Msm.DosinoPort>.GetEnumDescription(msm.DosingPortSolution1.ToString()) });
                        parameters.Add(new ParameterType { Name = "Volume", ID = moduleName + "_Solution_1_Volume", Unit = "ml", Value = msm.DosingVolumeSolution1.ToString("F2", CultureInfo.InvariantCulture) });
                        parameters.Add(new ParameterType { Name = "Time", ID = moduleName + "_Solution_1_Time", Unit = "min", Value = msm.DosingTimeSolution1.ToString("F1", CultureInfo.InvariantCulture) });
                        parameters.Add(new ParameterType { Name = "Dosing Rate", ID = moduleName + "_Solution_1_Dosing_Rate", Unit = "ml/min", Value = msm.DosingRateSolution1.ToString("F2", CultureInfo.InvariantCulture) });
                        parameters.Add(new ParameterType { Name = "Fill Port", ID = moduleName + "_Solution_1_Fill_Port", Unit = string.Empty, Value = EnumHelper<Velvivel.IC.Method.Instruments.Modules.Msm.DosinoPort>.GetEnumDescription(msm.FillPortSolution1.ToString()) });
                    }
                    if (msm.Solution2Active)
                    {
                        parameters.Add(new ParameterType { Name = "Solution 2", ID = moduleName + "_Solution_2", Unit = string.Empty, Value = string.Empty });
                        parameters.Add(new ParameterType { Name = "Dosing Port", ID = moduleName + "_Solution_2_Dosing_Port", Unit = string.Empty, Value = EnumHelper<Velvivel.IC.Method.Instruments.Modules.Msm.DosinoPort>.GetEnumDescription(msm.DosingPortSolution2.ToString()) });
                        parameters.Add(new ParameterType { Name = "Volume", ID = moduleName + "_Solution_2_Volume", Unit = "ml", Value = msm.DosingVolumeSolution2.ToString("F2", CultureInfo.InvariantCulture) });
                        parameters.Add(new ParameterType { Name = "Time", ID = moduleName + "_Solution_2_Time", Unit = "min", Value = msm.DosingTimeSolution2.ToString("F1", CultureInfo.InvariantCulture) });
                        parameters.Add(new ParameterType { Name = "Dosing Rate", ID = moduleName + "_Solution_2_Dosing_Rate", Unit = "ml/min", Value = msm.DosingRateSolution2.ToString("F2", CultureInfo.InvariantCulture) });
                        parameters.Add(new ParameterType { Name = "Fill Port", ID = moduleName + "_Solution_2_Fill_Port", Unit = string.Empty, Value = EnumHelper<Velvivel.IC.Method.Instruments.Modules.Msm.DosinoPort>.GetEnumDescription(msm.FillPortSolution2.ToString()) });
                    }
                }
            }
        }

        /// <summary>
        /// Creates the dose in gradient profile report section
        /// </summary>
        /// <param name="path"></param>
        /// <param name="doseInGradientData"></param>
        /// <param name="parameters">The parameters.</param>
        private static void CreateDoseInGradientProfileReportSection(string path, DoseInGradientData doseInGradientData, List<ParameterType> parameters)
        {
            // Each time table line adds three entries whose IDs repeat from line to line, so lines
            // are told apart only by their order. Flow and Total Volume come once, after all
            // lines.
            foreach (var gradientLine in doseInGradientData.TimeTable)
            {
                parameters.Add(new ParameterType { Name = "Time", ID = path + "_Time", Unit = "min", Value = gradientLine.Time.ToString(CultureInfo.InvariantCulture) });
                parameters.Add(new ParameterType { Name = "Ratio", ID = path + "_Ratio", Unit = "%", Value = gradientLine.Ratio.ToString(CultureInfo.InvariantCulture) });
                // Curve is converted with a plain ToString, without the invariant culture used for
                // the numeric fields.
                parameters.Add(new ParameterType { Name = "Curve", ID = path + "_Curve", Unit = "", Value = gradientLine.Curve.ToString() });
            }
            parameters.Add(new ParameterType { Name = "Flow", ID = path + "_Flow", Unit = "mL/min", Value = doseInGradientData.Flow.ToString(CultureInfo.InvariantCulture) });
            parameters.Add(new ParameterType { Name = "Total Volume", ID = path + "_TotalVolume", Unit = "mL", Value = doseInGradientData.TotalVolume.ToString(CultureInfo.InvariantCulture) });
        }

        /// <summary>
        ///     Creates the gradient profile report section.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="gradientPumpData">The gradient pump data.</param>
        /// <param name="parameters">The parameters.</param>
        private static void CreateGradientProfileReportSection(string path, Virgo.Gradient.GradientPumpData gradientPumpData, List<ParameterType> parameters)
        {
            // Each line writes Time, Eluent A and B, optionally C and D, then Curve and Flow. With
            // path Gradient the IDs are Gradient_Time, Gradient_EluentA and so on, the same on
            // every line. The pump count is read from gradientPumpData.Gradient on each line, and
            // the caller has already checked Gradient for null.
            foreach (var gradientLine in gradientPumpData.TimeTable)
            {
                parameters.Add(new ParameterType { Name = "Time", ID = path + "_Time", Unit = "min", Value = gradientLine.Time.ToString(CultureInfo.InvariantCulture) });
                parameters.Add(new ParameterType { Name = "Eluent A", ID = path + "_EluentA", Unit = "%", Value = gradientLine.EluentAPercentage.ToString(CultureInfo.InvariantCulture) });
                parameters.Add(new ParameterType { Name = "Eluent B", ID = path + "_EluentB", Unit = "%", Value = gradientLine.EluentBPercentage.ToString(CultureInfo.InvariantCulture) });
                if (gradientPumpData.Gradient.AllPumps.Count > 2)
                {
                    parameters.Add(new ParameterType { Name = "Eluent C", ID = path + "_EluentC", Unit = "%", Value = gradientLine.EluentCPercentage.ToString(CultureInfo.InvariantCulture) });
                }
                if (gradientPumpData.Gradient.AllPumps.Count > 3)
                {
                    parameters.Add(new ParameterType { Name = "Eluent D", ID = path + "_EluentD", Unit = "%", Value = gradientLine.EluentDPercentage.ToString(CultureInfo.InvariantCulture) });
                }
                parameters.Add(new ParameterType { Name = "Curve", ID = path + "_Curve", Unit = "", Value = gradientLine.Curve.ToString() });
                parameters.Add(new ParameterType { Name = "Flow", ID = path + "_Flow", Unit = "mL/min", Value = gradientLine.Flow.ToString(CultureInfo.InvariantCulture) });
            }
            // The comment closes the profile once, after all time lines, and is written as stored,
            // without conversion.
            parameters.Add(new ParameterType { Name = "Comment", ID = path + "_Comment", Unit = "", Value = gradientPumpData.Comment });
        }

        /// <summary>
        ///     Creates the Amperometric Detector profile report section.
        /// </summary>
        /// <param name="propertyInfo"></param>
        /// <param name="measuringMode">The measuring mode.</param>
        /// <param name="objectToReport">The object to report.</param>
        /// <param name="path">The path.</param>
        /// <param name="parentSection">The parent section.</param>
        private static void CreateProfileReportSection(PropertyInfo propertyInfo, AmperometricMeasuringMode measuringMode, object objectToReport, string path, ReportType parentSection)
        {

            // Builds one section for the active measuring mode. Plain values go to its parameter
            // list, and for PAD and IPAD the potential profile goes to a table with one row per
            // profile step.
            TableType table = null;
            var parameters = new List<ParameterType>();
            var sectionSetting = new SectionType();
            switch (measuringMode)
            {
                case AmperometricMeasuringMode.DC:
                    sectionSetting.Name = sectionSetting.ID = "DC Settings";
                    // propertyInfo is the settings property itself. It is read from
                    // objectToReport, which here is the detector field value, not the top-level
                    // reported object.
                    var setting = (DCSettings)propertyInfo.GetValue(objectToReport, null);
                    parameters.Add(new ParameterType { Name = "Damping", ID = path + "_Damping", Unit = "", Value = setting.Damping ? "On" : "Off" });
                    parameters.Add(new ParameterType { Name = "Potential", ID = path + "_Potential", Unit = ReportUnit.volt, Value = setting.Potential.ToString(CultureInfo.InvariantCulture) });
                    // The numeric range is shown as the key of the first selection entry whose
                    // value equals it; First throws InvalidOperationException if no entry matches.
                    var dcRangeSelection = DCSettings.GetRangeSelection().First(item => item.Value == setting.Range).Key;
                    parameters.Add(new ParameterType { Name = "Range", ID = path + "_Range", Unit = "", Value = dcRangeSelection });

                    break;
                case AmperometricMeasuringMode.PAD:
                    sectionSetting.Name = sectionSetting.ID = "PAD Settings";
                    var padSettings = (PADSettings)propertyInfo.GetValue(objectToReport, null);
                    parameters.Add(new ParameterType { Name = "Duration", ID = path + "_Duration", Unit = ReportUnit.ms, Value = padSettings.Duration.ToString() });
                    parameters.Add(new ParameterType { Name = "Range", ID = path + "_Range", Unit = "", Value = padSettings.RangeDescription });

                    table = new TableType();
                    table.Name = table.ID = "Potential Profile";
                    // Rows are sized to the profile length and indexed from 0, and every row
                    // repeats the same IDs; a three-step profile gives rows 0 to 2, each holding
                    // Duration and Potential.
                    var tableRows = new RowType[padSettings.Profile.Count];
                    for (var i = 0; i < padSettings.Profile.Count; i++)
                    {
                        tableRows[i] = new RowType();
                        tableRows[i].RowIndex = i;
                        tableRows[i].Parameter = new ParameterType[2];
                        tableRows[i].Parameter[0] = new ParameterType { Name = "Duration", ID = path + "_Duration", Unit = ReportUnit.ms, Value = padSettings.Profile[i].Duration.ToString() };
                        tableRows[i].Parameter[1] = new ParameterType { Name = "Potential", ID = path + "_Potential", Unit = ReportUnit.volt, Value = padSettings.Profile[i].Potential.ToString(CultureInfo.InvariantCulture) };
                    }
                    table.Row = tableRows;
                    break;
                case AmperometricMeasuringMode.IPAD:
                    sectionSetting.Name = sectionSetting.ID = "FlexIPAD Settings";
                    var flexIPADSettings = (FlexIPADSettings)propertyInfo.GetValue(objectToReport, null);
                    parameters.Add(new ParameterType { Name = "Start", ID = path + "_Start", Unit = ReportUnit.ms, Value = flexIPADSettings.Start.ToString() });
                    parameters.Add(new ParameterType { Name = "End", ID = path + "_End", Unit = ReportUnit.ms, Value = flexIPADSettings.End.ToString() });
                    parameters.Add(new ParameterType { Name = "Range", ID = path + "_Range", Unit = "", Value = flexIPADSettings.RangeDescription });

                    table = new TableType();
                    table.Name = table.ID = "Potential Profile";
                    var flexIPADRows = new RowType[flexIPADSettings.Profile.Count];
                    for (var i = 0; i < flexIPADSettings.Profile.Count; i++)
                    {
                        flexIPADRows[i] = new RowType();
                        flexIPADRows[i].RowIndex = i;
                        // FlexIPAD rows hold three cells: duration, start potential and end
                        // potential.
                        flexIPADRows[i].Parameter = new ParameterType[3];
                        flexIPADRows[i].Parameter[0] = new ParameterType { Name = "Duration", ID = path + "_Duration", Unit = ReportUnit.ms, Value = flexIPADSettings.Profile[i].Duration.ToString() };
                        flexIPADRows[i].Parameter[1] = new ParameterType { Name = "StartPotential", ID = path + "_StartPotential", Unit = ReportUnit.volt, Value = flexIPADSettings.Profile[i].StartPotential.ToString(CultureInfo.InvariantCulture) };
                        flexIPADRows[i].Parameter[2] = new ParameterType { Name = "EndPotential", ID = path + "_EndPotential", Unit = ReportUnit.volt, Value = flexIPADSettings.Profile[i].EndPotential.ToString(CultureInfo.InvariantCulture) };

                    }
                    table.Row = flexIPADRows;
                    break;
                default:
                    // Any mode other than the three handled ones throws, so a caller may pass only
                    // DC, PAD or IPAD.
                    throw new ArgumentOutOfRangeException("measuringMode", measuringMode, null);
            }

            sectionSetting.Parameter = parameters.ToArray();
            if (table != null)
            {
                sectionSetting.Table = new[] { table };
            }
            // The parent's Section is replaced, not appended to, so if several settings properties
            // reach this method only the last section built stays in the report.
            parentSection.Section = new[] { sectionSetting };
        }

        /// <summary>
        ///     Creates the section.
        /// </summary>
        /// <typeparam name="T">type param</typeparam>
        /// <param name="deviceType">Type of the device.</param>
        /// <param name="parentSection">The parent section.</param>
        /// <param name="configurationObject">The configuration object.</param>
        /// <param name="objectToReport">The object to report.</param>
        /// <param name="xml"></param>
        private static void CreateSection<T>(TimeTableUI.DeviceType deviceType, ReportType parentSection, ConfigurationObject configurationObject, T objectToReport, string xml)
        {
            // Top-level properties come from the static type T through GetPublicInstProperties,
            // while the TimeTableMethod branch reflects over the runtime type of objectToReport.
            var properties = typeof(T).GetPublicInstProperties();
            var parameters = new List<ParameterType>(properties.Length);
            // The measuring mode starts as DC and changes only when a property named
            // AmperometricDetectorMeasuringMode is reported. Settings properties met before it, in
            // reflection order, are judged against the mode known at that moment.
            var amperometricMeasuringMode = AmperometricMeasuringMode.DC;
            // Only detectors whose Name is exactly VADetector count, and with none every
            // Amperometric Detector field is skipped. The gradient pump count and the Dose-In pump
            // list are derived once here from the instrument's stored XML and decide whether those
            // sections are written.
            int amperometricDetectorCount = configurationObject.Instrument.Detectors.FindAll(det => det.Name == "VADetector").Count;
            int gradientPumpCount = GradientPumpsCount(configurationObject);
            List<int> doseInPumps = DoseInPumps(configurationObject);
            foreach (var prop in properties)
            {
                // Every property except TimeTableMethod is reported directly with an empty path.
                // TimeTableMethod itself is not reported; it starts the walk over the object's
                // public fields and then adds the time program rows.
                if (prop.Name == "TimeTableMethod")
                {
                    var type = objectToReport.GetType();
                    foreach (var field in type.GetFields())
                    {
                        if (field.ReflectedType != type)
                        {
                            continue;
                        }

                        // Array and generic fields are treated as lists of items. Their value is
                        // cast to IList and its Count is read, so such a field must hold a
                        // non-null IList.
                        if (field.FieldType.IsArray || field.FieldType.IsGenericType)
                        {
                            var arrayValue = (IList)field.GetValue(objectToReport);
                            for (int index = 0; index < arrayValue.Count; index++)
                            {
                                var arrayValueItem = arrayValue[index];
                                var itemType = arrayValueItem.GetType();
                                var itemProperties = itemType.GetProperties();
                                if (itemProperties.Length > 0)
                                {
                                    var descriptionAttributes = itemType.GetCustomAttributes(typeof(DescriptionAttribute), true);
                                    // An item is labelled with its type's Description or, without
                                    // one, with its type name.
                                    var name = descriptionAttributes.Length > 0 ? ((DescriptionAttribute)descriptionAttributes[0]).Description : itemType.Name;
                                    if (!string.IsNullOrEmpty(name))
                                    {
                                        // Inactive items are skipped by casting to the device
                                        // family's BaseDataObject; a continue here moves on to the
                                        // next list item. Device types not listed are not
                                        // filtered.
                                        switch (deviceType)
                                        {
                                            case TimeTableUI.DeviceType.Flamingo:
                                                if (((BaseDataObject)arrayValueItem).Active == false)
                                                { continue; }
                                                break;

                                            case TimeTableUI.DeviceType.Virgo:
                                                if (((Virgo.Method.BaseDataObject)arrayValueItem).Active == false)
                                                { continue; }
                                                break;

                                            case TimeTableUI.DeviceType.Alias:
                                                if (((Alias.BaseDataObject)arrayValueItem).Active == false)
                                                { continue; }
                                                break;

                                            case TimeTableUI.DeviceType.Lumen:
                                                if (((Lumen.Method.BaseDataObject)arrayValueItem).Active == false)
                                                { continue; }
                                                break;

                                            case TimeTableUI.DeviceType.EluentPM:
                                                if (((EluentPM.BaseDataObject)arrayValueItem).Active == false)
                                                { continue; }
                                                break;
                                        }
                                        
                                        // Active and PartOfTimeProgram are never reported; a
                                        // continue inside this switch skips to the item's next
                                        // property.
                                        foreach (var subProp in itemProperties)
                                        {
                                            switch (subProp.Name)
                                            {
                                                case "Active":
                                                    continue;
                                                case "PartOfTimeProgram":
                                                    continue;
                                                case "DeviceID":
                                                    // A DeviceID property in an item whose label
                                                    // contains MSM adds the regeneration entries of the
                                                    // whole object instead of the ID itself. DeviceID in
                                                    // any other item adds nothing.
                                                    if (name.Contains("MSM"))
                                                    {
                                                        CreateRegenerationReportSection(objectToReport, name, parameters);
                                                    }
                                                    break;
                                                default:
                                                    // The path is the label, the one-based position and
                                                    // a trailing space: the first item labelled Sensor
                                                    // gets Sensor 1 plus a space, and its properties get
                                                    // IDs like Sensor 1 _ModeType.
                                                    AddParameterType(configurationObject, arrayValueItem, subProp, string.Format("{0} {1} ", name, index + 1), parameters);
                                                    break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            var typeProperties = field.FieldType.GetProperties();
                            if (typeProperties.Length > 0)
                            {
                                //Skip type with DriverResourceIgnore to hide VADetector title
                                var shownProperties = typeProperties.Select(propInfo => new { propInfo, ignore = propInfo.GetCustomAttributes(typeof(DriverResourceIgnoreAttribute), true) })
                                    .Where(c => c.ignore.Length == 0)
                                    .Select(c => c.propInfo)
                                    .ToArray();

                                // The field type's Description, or its type name, labels the
                                // field. The checks below test substrings, so a label containing
                                // Gradient anywhere goes to the gradient section.
                                var descriptionAttributes = field.FieldType.GetCustomAttributes(typeof(DescriptionAttribute), true);
                                string name = descriptionAttributes.Length > 0 ? ((DescriptionAttribute)descriptionAttributes[0]).Description : field.FieldType.Name;
                                if (!string.IsNullOrEmpty(name))
                                {
                                    if (name.Contains("Amperometric Detector"))
                                    {
                                        // Amperometric fields are dropped when no VADetector is
                                        // configured. Otherwise the label always gets 1 appended
                                        // because index is fixed at 0, so Amperometric Detector
                                        // becomes Amperometric Detector 1.
                                        if (amperometricDetectorCount <= 0)
                                            continue;

                                        int index = 0;
                                        name = string.Format("{0} {1}", name, index + 1);
                                    }

                                    // Gradient, Dose-In and Regeneration fields never reach the
                                    // property loop. The first two are written by their own
                                    // builders, and only when the instrument has such pumps;
                                    // regeneration is written only through the MSM DeviceID path
                                    // above.
                                    if (name.Contains("Gradient"))
                                    {
                                        if (gradientPumpCount > 0)
                                            CreateGradientReportSection(field.GetValue(objectToReport), name, parameters);
                                        continue;
                                    }

                                    if (name.Contains("Dose-In"))
                                    {
                                        if (doseInPumps.Count > 0)
                                            CreateDoseInReportSection(field.GetValue(objectToReport), name, parameters);
                                        continue;
                                    }

                                    if (name.Contains("Regeneration"))
                                    {
                                        continue;
                                    }

                                    foreach (var subProp in shownProperties)
                                    {
                                        // A list-typed property is expanded item by item. Each
                                        // item must be a Lumen.Method.ChannelDataObject, and its
                                        // ChannelNumber, not its list position, forms the path, so
                                        // channel 2 gives Channel 2 plus a space.
                                        if (IsListProperty(subProp))
                                        {
                                            object fieldValue = field.GetValue(objectToReport);
                                            //Process ChannelDataObject of Vixen DAD
                                            foreach (var item in ((System.Collections.IList)subProp.GetValue(fieldValue, null)))
                                            {
                                                typeProperties = item.GetType().GetProperties();
                                                var fieldsProperties = typeProperties.Select(propInfo => new { propInfo, ignore = propInfo.GetCustomAttributes(typeof(DriverResourceIgnoreAttribute), true) })
                                                    .Where(c => c.ignore.Length == 0)
                                                    .Select(c => c.propInfo)
                                                    .ToArray();
                                                int index = ((Lumen.Method.ChannelDataObject)item).ChannelNumber;
                                                foreach (var element in fieldsProperties)
                                                {
                                                    switch (element.Name)
                                                    {
                                                        case "Active":
                                                            continue;
                                                        case "PartOfTimeProgram":
                                                            continue;
                                                        default:
                                                            AddParameterType(configurationObject, item, element, string.Format("Channel {0} ", index), parameters);
                                                            break;
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            var element = subProp.Name;
                                            switch (element)
                                            {
                                                case "Active":
                                                    continue;
                                                case "PartOfTimeProgram":
                                                    continue;
                                                // A settings property that matches the current mode
                                                // becomes a separate section when a detector exists
                                                // and is dropped when none exists. A settings
                                                // property of another mode breaks out of the switch
                                                // and is reported below like any other property.
                                                case "DCSettings":
                                                    if (amperometricMeasuringMode == AmperometricMeasuringMode.DC)
                                                    {
                                                        if (amperometricDetectorCount <= 0)
                                                            continue;

                                                        object fieldValue = field.GetValue(objectToReport);
                                                        CreateProfileReportSection(subProp, amperometricMeasuringMode, fieldValue, name + " ", parentSection);
                                                        continue;
                                                    }
                                                    break;
                                                case "PADSettings":
                                                    if (amperometricMeasuringMode == AmperometricMeasuringMode.PAD)
                                                    {
                                                        if (amperometricDetectorCount <= 0)
                                                            continue;

                                                        object fieldValue = field.GetValue(objectToReport);
                                                        CreateProfileReportSection(subProp, amperometricMeasuringMode, fieldValue, name + " ", parentSection);
                                                        continue;
                                                    }
                                                    break;
                                                case "FlexIPADSettings":
                                                    if (amperometricMeasuringMode == AmperometricMeasuringMode.IPAD)
                                                    {
                                                        if (amperometricDetectorCount <= 0)
                                                            continue;

                                                        object fieldValue = field.GetValue(objectToReport);
                                                        CreateProfileReportSection(subProp, amperometricMeasuringMode, fieldValue, name + " ", parentSection);
                                                        continue;
                                                    }
                                                    break;
                                            }

                                            // The field value is read again for each property. For
                                            // an Absorbance Detector field the label is cleared at
                                            // the first property, so its parameters get a path of
                                            // a single space and IDs made of a space, an
                                            // underscore and the property name.
                                            var value = field.GetValue(objectToReport);

                                            if (name.Contains("Absorbance Detector"))
                                            {
                                                name = string.Empty;
                                            }

                                            // The mode is parsed from the property's text by
                                            // member name or number, and Enum.Parse throws if the
                                            // text matches no member. The property is then still
                                            // reported as an ordinary parameter.
                                            if (subProp.Name == "AmperometricDetectorMeasuringMode")
                                            {
                                                amperometricMeasuringMode = (AmperometricMeasuringMode)Enum.Parse(typeof(AmperometricMeasuringMode), Convert.ToString(subProp.GetValue(value, null), CultureInfo.InvariantCulture));
                                            }
                                            
                                            AddParameterType(configurationObject, value, subProp, name + " ", parameters);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // The time program comes from a new TimeTableUI report built from xml for this
                    // device type; a null result adds nothing.
                    var sectionReport = new TimeTableUI().CreateReport(deviceType, xml);
                    if (sectionReport != null)
                    {
                        ParameterType parameterType;
                        // A Time Program heading is added once when the report has any section,
                        // and FilterEluentPMReport removes it by this ID.
                        if (sectionReport.Sections.Any())
                        {
                            //header row
                            parameterType = new ParameterType
                            {
                                Unit = string.Empty,
                                Name = "Time Program",
                                ID = "Time Program",
                                Value = string.Empty
                            };
                            parameters.Add(parameterType);
                        }

                        foreach (var activeSection in sectionReport.Sections)
                        {
                            foreach (var activeTable in activeSection.Tables)
                            {
                                foreach (var activeRow in activeTable.Rows)
                                {
                                    // Each row becomes one entry: the Function cell supplies name,
                                    // unit and ID, and the Parameter cell supplies the value and
                                    // adds the entry; later cells are ignored. A row without a
                                    // Parameter cell adds nothing, and if Parameter comes before
                                    // Function the entry is added without a name.
                                    parameterType = new ParameterType();
                                    foreach (var activeParameter in activeRow.Parameters)
                                    {
                                        if (activeParameter.Name == "Function")
                                        {
                                            parameterType.Unit = activeParameter.Unit;
                                            parameterType.Name = activeParameter.Value;
                                            parameterType.ID = activeParameter.ID;
                                        }
                                        else if (activeParameter.Name == "Parameter")
                                        {
                                            parameterType.Value = activeParameter.Value;
                                            parameters.Add(parameterType);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    AddParameterType(configurationObject, objectToReport, prop, "", parameters);
                }
            }

            // The collected list replaces any parameters already on the parent, while a detector
            // section set earlier stays on parentSection.Section.
            parentSection.Parameter = parameters.ToArray();
        }

        /// <summary>
        /// Returns the pump numbers of Dose-In channels that have both a pump and a dosino. Empty
        /// Dose-In XML, or a null parse result, gives an empty list. Only the first four entries of
        /// Pumps and Dosinos are read, so each array needs at least four elements when present.
        /// </summary>
        private static List<int> DoseInPumps(ConfigurationObject configurationObject)
        {
            List<int> pumps = new List<int>();
            if (string.IsNullOrEmpty(configurationObject.Instrument.DoseIn))
            {
                return pumps;
            }

            var doseInData = DoseInData.FromXml(configurationObject.Instrument.DoseIn);
            if (doseInData == null)
            {
                return pumps;
            }

            for (int i = 0; i < 4; i++)
            {
                // A channel counts only when both numbers are positive: Pumps {1,0,2,3} with
                // Dosinos {1,1,0,2} yields pumps 1 and 3.
                if (doseInData.Pumps != null && doseInData.Dosinos != null && doseInData.Pumps[i] > 0 && doseInData.Dosinos[i] > 0)
                {
                    pumps.Add(doseInData.Pumps[i]);
                }
            }

            return pumps;
        }

        /// <summary>
        /// Filter report of EluentPM
        /// </summary>
        /// <param name="report"></param>
        /// <returns></returns>
        private static ReportType FilterEluentPMReport(ReportType report)
        {
            // The clone is taken before the null check, and a report without parameters is
            // returned as that unchanged clone.
            var filteredReport = report.Clone<ReportType>();

            if (report == null || report.Parameter == null || report.Parameter.Length <= 0)
            {
                return filteredReport;
            }

            //remove post time & recording time
            filteredReport = RemoveReportParameter(filteredReport, "_PostTime");
            filteredReport = RemoveReportParameter(filteredReport, "_RecordingTime");
            //remove Time Program
            filteredReport = RemoveReportParameter(filteredReport, "Time Program");

            for (int i = 1; i <= 4; i++)
            {
                // Sensor modes are read from the unfiltered report, so removals made earlier in
                // the loop cannot hide them. Sensors 1 to 4 are handled independently, and a
                // missing mode gives an empty string and removes nothing.
                var mode = GetReportParameterValue(report, string.Format("Sensor {0} _ModeType", i));
                // Monitoring modes drop dilution factor, eluent volume and waiting time.
                // Production Empty drops only the action, and Production Full drops action, eluent
                // volume and waiting time. Any other mode, such as None, keeps everything.
                switch (mode)
                {
                    case "Monitoring Full":
                    case "Monitoring Empty":
                        filteredReport = RemoveReportParameter(filteredReport, string.Format("Sensor {0} _DilutionFactor", i));
                        filteredReport = RemoveReportParameter(filteredReport, string.Format("Sensor {0} _EluentVolume", i));
                        filteredReport = RemoveReportParameter(filteredReport, string.Format("Sensor {0} _WaitingTime", i));
                        break;
                    case "Production Empty":
                        filteredReport = RemoveReportParameter(filteredReport, string.Format("Sensor {0} _ActionType", i));
                        break;
                    case "Production Full":
                        filteredReport = RemoveReportParameter(filteredReport, string.Format("Sensor {0} _ActionType", i));
                        filteredReport = RemoveReportParameter(filteredReport, string.Format("Sensor {0} _EluentVolume", i));
                        filteredReport = RemoveReportParameter(filteredReport, string.Format("Sensor {0} _WaitingTime", i));
                        break;
                }
            }

            return filteredReport;
        }

        /// <summary>
        /// Get ReportParameter value
        /// </summary>
        /// <param name="report"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        private static string GetReportParameterValue(ReportType report, string id)
        {
            // Returns the value of the first parameter whose ID matches exactly, or an empty
            // string when the report has no parameters or none matches.
            string value = "";
            if (report == null || report.Parameter == null || report.Parameter.Length <= 0)
            {
                return value;
            }

            foreach (var reportParameter in report.Parameter)
            {
                if (reportParameter.ID == id)
                {
                    value = reportParameter.Value;
                    break;
                }
            }

            return value;
        }

        /// <summary>
        /// Counts the pumps flagged IsPartOfGradient in the instrument's gradient XML, so four
        /// pumps with two flagged gives 2. No XML, or a null parse result, gives 0.
        /// </summary>
        private static int GradientPumpsCount(ConfigurationObject configurationObject)
        {
            int gradientPumpsCount = 0;
            if (string.IsNullOrEmpty(configurationObject.Instrument.GradientPump))
            {
                return gradientPumpsCount;
            }

            var gradientData = Virgo.Gradient.GradientPumpData.FromXml(configurationObject.Instrument.GradientPump);
            if (gradientData == null)
            {
                return gradientPumpsCount;
            }

            // gradientData.Gradient is read without a null test, so a parsed result has to carry a
            // Gradient.
            foreach (var pump in gradientData.Gradient.AllPumps)
            {
                if (pump.IsPartOfGradient)
                {
                    ++gradientPumpsCount;
                }
            }

            return gradientPumpsCount;
        }

        private static bool IsListProperty(PropertyInfo property)
        {
            // True for arrays and for any type implementing the non-generic IList, such as
            // List<T>; strings do not implement IList and stay ordinary parameters.
            return typeof(IList).IsAssignableFrom(property.PropertyType);
        }

        private static ReportType RemoveReportParameter(ReportType report, string id)
        {
            // Each removal works on a fresh clone, so the report passed in is left as it is and
            // the caller has to use the returned one.
            var filteredReport = report.Clone<ReportType>();

            if (filteredReport == null || filteredReport.Parameter == null || filteredReport.Parameter.Length <= 0)
            {
                return filteredReport;
            }

            // Only the first parameter with a matching ID starts a removal. The Where drops every
            // slot holding that same object and runs fully before the assignment, so index i still
            // refers to the old array. A later parameter with the same ID but a different object
            // stays, such as repeated Gradient_Time entries.
            for (int i = 0; i < filteredReport.Parameter.Length; i++ )
            {
                if (filteredReport.Parameter[i].ID == id)
                {
                    //remove it
                    filteredReport.Parameter = filteredReport.Parameter.Where(w => w != filteredReport.Parameter[i]).ToArray();
                    break;
                }
            }

            return filteredReport;
        }
        
        #endregion
    }
}
