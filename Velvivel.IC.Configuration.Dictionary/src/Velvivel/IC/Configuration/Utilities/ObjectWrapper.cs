/*
 * Turns line-based configuration text of "prefix.Path.To.Member=value" entries into dictionary
 * objects by reflection, and builds an Instruments tree from them. ToObject and ToXml pick the
 * SYS, IC or Changer parser from a prefix found in the text; each parser renames some paths,
 * strips the prefix and calls SetPropertyValue, which walks the dotted path through properties and
 * falls back to field and indexed-array helpers. GetConfiguration selects a builder by connection
 * type; each builder appends one Instrument to the given Instruments, creating one if null, and
 * fills its modules through Misc. The class keeps no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Velvivel.IC.Configuration.Dictionary.Configuration;
using Velvivel.IC.Configuration.Logging;
using Velvivel.IC.Configuration.Dictionary.SYS;
using Velvivel.IC.Configuration.Dictionary.SP;
using Instruments = Velvivel.IC.Configuration.Dictionary.Configuration.Instruments;
using Instrument = Velvivel.IC.Configuration.Dictionary.Configuration.Instrument;
using Module = Velvivel.IC.Configuration.Dictionary.Configuration.Module;
using ExtensionModule = Velvivel.IC.Configuration.Dictionary.Configuration.ExtensionModule;

namespace Velvivel.IC.Configuration.Utilities
{
    /// <summary>
    /// This class provides methods to convert object to individual dictionary.
    /// </summary>
    internal class ObjectWrapper
    {
        #region Methods

        /// <summary>
        /// Any exception from building yields null instead of propagating; a connection type with
        /// no builder, or an empty device type, returns parent unchanged, which may itself be null.
        /// </summary>
        public Instruments GetConfiguration(Instruments parent, ConnectionType connectionType, Int32 instrumentID, String sysConfiguration, String icConfiguration)
        {
            try
            {
                return GetInstrumentsConfiguration(parent, connectionType, instrumentID, sysConfiguration, icConfiguration);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Parses without checking for the 1.IC. prefix: lines lacking it keep their full path,
        /// which SetPropertyValue then tries to match as it stands.
        /// </summary>
        public String GetICXml(String configuration)
        {
            var dictionary = GetICDictionary(configuration);
            return dictionary.Xml();
        }

        public String GetSYSXml(String configuration)
        {
            var dictionary = GetSYSDictionary(configuration);
            return dictionary.Xml();
        }

        /// <summary>
        /// Prefixes are looked for anywhere in the text and tested in the order SYS, IC, Changer,
        /// so text containing both 0.SYS. and 1.IC. parses as SYS; text with none returns null, and
        /// null text throws NullReferenceException.
        /// </summary>
        public object ToObject(String configuration)
        {
            if (configuration.Contains("0.SYS."))
                return GetSYSDictionary(configuration);
            if (configuration.Contains("1.IC."))
                return GetICDictionary(configuration);
            if (configuration.Contains("1.Changer."))
                return GetChangerDictionary(configuration);
            return null;
        }

        /// <summary>
        /// Returns whatever Instruments.FromXml produces when called on a fresh instance.
        /// </summary>
        public Instruments ToConfiguration(String xml)
        {
            return GetDictionaryFromXML(xml);
        }

        /// <summary>
        /// Same prefix order as ToObject; returns null when no prefix is found.
        /// </summary>
        public String ToXml(String configuration)
        {
            if (configuration.Contains("0.SYS."))
            {
                var dictionary = GetSYSDictionary(configuration);
                return dictionary.Xml();
            }
            if (configuration.Contains("1.IC."))
            {
                var dictionary = GetICDictionary(configuration);
                return dictionary.Xml();
            }
            if (configuration.Contains("1.Changer."))
            {
                var dictionary = GetChangerDictionary(configuration);
                return dictionary.Xml();
            }
            return null;
        }

        private static Changer GetChangerDictionary(String configuration)
        {
            var dictionary = new Changer();
            // Entries must be separated by Environment.NewLine; text using another line break
            // stays one entry. Blank lines are dropped.
            var configurationParams = configuration.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var config in configurationParams)
            {
                // Lines without '=' carry no value and are skipped.
                if (!config.Contains("="))
                    continue;

                var line = Misc.ReplaceInvalidChar(config);
                // Moves these two paths under PosTabBase, e.g. 1.Changer.Setup.Rack.PosTab.Num=3
                // becomes path Setup.Rack.PosTabBase.Num with value 3 once the prefix is stripped
                // below.
                line = line.Replace("Setup.Rack.PosTab.RotAngle", "Setup.Rack.PosTabBase.RotAngle");
                line = line.Replace("Setup.Rack.PosTab.Num", "Setup.Rack.PosTabBase.Num");
                // Splits at every '=', so only the text between the first and second '=' becomes
                // the value: A=b=c assigns b.
                var configPair = line.Replace("1.Changer.", String.Empty).Split('=');
                if (configPair.Length == 0)
                    continue;

                // Values are assigned as strings without conversion, so a target property of
                // another type makes SetValue throw ArgumentException, which ends the parse.
                var found = false;
                SetPropertyValue(dictionary, configPair[0], configPair[1], ref found);
            }
            return dictionary;
        }

        private static Dictionary.IC.IC GetICDictionary(String configuration)
        {
            var dictionary = new Dictionary.IC.IC();
            var configurationParams = configuration.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var config in configurationParams)
            {
                if (!config.Contains("="))
                    continue;

                var line = Misc.ReplaceInvalidChar(config);
                // The three specific renames to GradientBase must run before the general
                // Pump.Gradient. rename, which would otherwise turn Pump.Gradient.Diff1 into
                // PumpBase.Gradient.Diff1 so these no longer match.
                line = line.Replace("Pump.Gradient.Diff1", "PumpBase.GradientBase.Diff1");
                line = line.Replace("Pump.Gradient.Diff2", "PumpBase.GradientBase.Diff2");
                line = line.Replace("Pump.Gradient.TimeIncrMin", "PumpBase.GradientBase.TimeIncrMin");
                // Remaining gradient paths move only the pump segment, e.g. Pump.Gradient.X
                // becomes PumpBase.Gradient.X.
                line = line.Replace("Pump.Gradient.", "PumpBase.Gradient.");
                // These renames redirect the reactor plate, column ID and detector version paths
                // to Base-suffixed names; each is a plain substring replace applied anywhere in
                // the line.
                line = line.Replace("PCRReactorPlate.Bytes", "PCRReactorPlateBase.Bytes");
                line = line.Replace("PCRReactorPlate.Plate.", "PCRReactorPlateBase.Plate.");
                line = line.Replace("PCRReactorPlate.Info.", "PCRReactorPlateBase.Info.");
                line = line.Replace("PCRReactorPlate.ChipApplication.", "PCRReactorPlateBase.ChipApplication.");
                line = line.Replace("ColumnId.Bytes", "ColumnIdBase.Bytes");
                line = line.Replace("Detector.Version", "DetectorBase.Version");
                // Strips the IC prefix wherever it occurs in the line, leaving the member path
                // before '=' and the value after it.
                var configPair = line.Replace("1.IC.", String.Empty).Split('=');
                if (configPair.Length == 0)
                    continue;

                var found = false;
                SetPropertyValue(dictionary, configPair[0], configPair[1], ref found);
            }
            return dictionary;
        }

        private static Instruments GetDictionaryFromXML(String xml)
        {
            var dictionary = new Instruments();
            return dictionary.FromXml(xml);
        }

        private Instruments GetInstrumentsConfiguration(Instruments parent, ConnectionType connectionType, Int32 instrumentID, String sysConfiguration, String icConfiguration)
        {
            var instruments = parent;

            try
            {
                // ICControl and Detector share the IC builder; Spark and UVVISDetector receive
                // sysConfiguration as the instrument type string itself rather than as parsed
                // text, and EluentProductionModule parses only the SYS text.
                switch (connectionType)
                {
                    case ConnectionType.ICControl:
                    case ConnectionType.Detector:
                        instruments = GetICConfiguration(parent, connectionType, instrumentID, sysConfiguration, icConfiguration);
                        break;
                    case ConnectionType.VelvivelOEM:
                        instruments = GetChangerConfiguration(parent, connectionType, instrumentID, sysConfiguration, icConfiguration);
                        break;
                    case ConnectionType.Spark:
                        instruments = GetSCConfiguration(parent, connectionType, instrumentID, sysConfiguration);
                        break;
                    case ConnectionType.UVVISDetector:
                        instruments = GetUvVisConfiguration(parent, connectionType, instrumentID, sysConfiguration);
                        break;
                    case ConnectionType.EluentProductionModule:
                        instruments = GetEluentPMConfiguration(parent, connectionType, instrumentID, sysConfiguration);
                        break;
                }
            }
            catch (Exception)
            {
                return null;
            }

            return instruments;
        }

        private Instruments GetChangerConfiguration(Instruments parent, ConnectionType connectionType, Int32 instrumentID, String sysConfiguration, String icConfiguration)
        {
            var instruments = parent;

            try
            {
                // If sysConfiguration matches no prefix, sysDictionary is null and reading Info
                // throws NullReferenceException; text of the wrong dictionary type makes a cast
                // throw InvalidCastException. The catch below turns either into null.
                var sysDictionary = (SYS)ToObject(sysConfiguration);
                var spDictionary = (Changer)ToObject(icConfiguration);
                var deviceType = sysDictionary.Info.Assembly.DeviceType;

                // An empty device type adds nothing and returns parent as given.
                if (!String.IsNullOrEmpty(deviceType))
                {
                    if (instruments == null)
                        instruments = new Instruments();
                    var description = Misc.GetInstrumentDescription(deviceType);
                    var instrument = new Instrument { ConnectionType = connectionType, Type = deviceType, Description = description, InstrumentID = instrumentID };
                    // The instrument joins the collection before its modules are filled in by the
                    // Misc calls that follow.
                    instruments.Items.Add(instrument);
                    Misc.AddPeristalticPump(spDictionary, deviceType, ref instrument);
                    Misc.AddTowers(spDictionary, deviceType, ref instrument);
                    Misc.AddRack(spDictionary, deviceType, ref instrument);

                    #region SY

                    // The same counter is passed by reference, so AddStirrers continues from
                    // whatever value AddDosUnits leaves.
                    var moduleIndex = 1;
                    Misc.AddDosUnits(sysDictionary, ref instrument, ref moduleIndex);
                    Misc.AddStirrers(sysDictionary, ref instrument, ref moduleIndex);

                    #endregion
                    Misc.AddRemBoxes(sysDictionary, ref instrument);
                }
            }
            catch (Exception)
            {
                // Any failure discards the whole result, including a non-null parent, so the
                // caller receives null.
                instruments = null;
            }

            return instruments;
        }

        /// <summary>
        /// instrumentType arrives as the raw sysConfiguration argument and is used directly as the
        /// device type; the modules added here do not depend on any parsed configuration.
        /// </summary>
        private Instruments GetSCConfiguration(Instruments parent, ConnectionType connectionType, Int32 instrumentID, String instrumentType)
        {
            var instruments = parent;

            try
            {
                if (!String.IsNullOrEmpty(instrumentType))
                {
                    if (instruments == null)
                        instruments = new Instruments();
                    var description = Misc.GetInstrumentDescription(instrumentType);
                    var instrument = new Instrument { ConnectionType = connectionType, Type = instrumentType, Description = description, InstrumentID = instrumentID };
                    instruments.Items.Add(instrument);
                    Misc.AddSyringe(ref instrument);
                    Misc.AddNeedle(ref instrument);
                    Misc.AddInjector(ref instrument);
                    Misc.AddRack(ref instrument);
                    Misc.AddCooling(ref instrument);
                    Misc.AddCompressor(ref instrument);
                    Misc.AddWash(ref instrument);
                }
            }
            catch (Exception)
            {
                instruments = null;
            }

            return instruments;
        }

        /// <summary>
        /// Adds the same module sequence as GetSCConfiguration, again taking the device type
        /// directly from the passed string.
        /// </summary>
        private Instruments GetUvVisConfiguration(Instruments parent, ConnectionType connectionType, Int32 instrumentID, String instrumentType)
        {
            var instruments = parent;

            try
            {
                if (!String.IsNullOrEmpty(instrumentType))
                {
                    if (instruments == null)
                        instruments = new Instruments();
                    var description = Misc.GetInstrumentDescription(instrumentType);
                    var instrument = new Instrument { ConnectionType = connectionType, Type = instrumentType, Description = description, InstrumentID = instrumentID };
                    instruments.Items.Add(instrument);
                    Misc.AddSyringe(ref instrument);
                    Misc.AddNeedle(ref instrument);
                    Misc.AddInjector(ref instrument);
                    Misc.AddRack(ref instrument);
                    Misc.AddCooling(ref instrument);
                    Misc.AddCompressor(ref instrument);
                    Misc.AddWash(ref instrument);
                }
            }
            catch (Exception)
            {
                instruments = null;
            }

            return instruments;
        }

        private Instruments GetICConfiguration(Instruments parent, ConnectionType connectionType, Int32 instrumentID, String sysConfiguration, String icConfiguration)
        {
            var instruments = parent;

            try
            {
                #region Variables

                // A text matching no prefix leaves sysDictionary null, so reading Info throws and
                // the catch returns null; text of the wrong dictionary type makes a cast throw
                // InvalidCastException.
                var sysDictionary = (SYS)ToObject(sysConfiguration);
                var icDictionary = (Dictionary.IC.IC)ToObject(icConfiguration);
                var deviceType = sysDictionary.Info.Assembly.DeviceType;

                #endregion

                if (!String.IsNullOrEmpty(deviceType))
                {
                    if (instruments == null)
                        instruments = new Instruments();
                    var description = Misc.GetInstrumentDescription(deviceType);
                    var instrument = new Instrument { ConnectionType = connectionType, Type = deviceType, Description = description, InstrumentID = instrumentID };
                    instruments.Items.Add(instrument);
                    Misc.AddPumps(icDictionary, deviceType, ref instrument);
                    Misc.AddInjectors(icDictionary, deviceType, ref instrument);
                    Misc.AddSuppressors(icDictionary, deviceType, ref instrument);
                    Misc.AddPerPumps(icDictionary, deviceType, ref instrument);
                    Misc.AddDegassers(icDictionary, deviceType, ref instrument);
                    Misc.AddCo2Suppressors(icDictionary, deviceType, ref instrument);
                    Misc.AddDetectors(icDictionary, ref instrument);
                    Misc.AddVADetectors(icDictionary, ref instrument);
                    Misc.AddColumnHeater(icDictionary, ref instrument);
                    // Orders the modules added so far by Description with ordinal comparison,
                    // where uppercase sorts before lowercase, e.g. Pump before detector; anything
                    // the later calls add is not part of this sort. List.Sort is unstable, so
                    // equal descriptions may swap.
                    instrument.Modules.Sort((Module x, Module y) => String.Compare(x.Description, y.Description, StringComparison.Ordinal));
                    #region SY

                    var moduleIndex = 1;
                    Misc.AddDosUnits(sysDictionary, ref instrument, ref moduleIndex);

                    #endregion
                    Misc.AddRemBoxes(sysDictionary, ref instrument);
                    // Extension modules are sorted the same way after all Misc calls; a null list,
                    // or an extension module with null Modules, is skipped.
                    if (instrument.ExtensionModules != null)
                    {
                        foreach (var extensionmodule in instrument.ExtensionModules)
                            extensionmodule.Modules?.Sort((Module x, Module y) => String.Compare(x.Description, y.Description, StringComparison.Ordinal));
                    }
                }
            }
            catch (Exception)
            {
                instruments = null;
            }

            return instruments;
        }

        private Instruments GetEluentPMConfiguration(Instruments parent, ConnectionType connectionType, Int32 instrumentID, String sysConfiguration)
        {
            var instruments = parent;

            try
            {
                #region Variables

                var sysDictionary = (SYS)ToObject(sysConfiguration);
                // Only the SYS text is parsed for this type; the device type comes from the same
                // Info.Assembly.DeviceType path as in the other builders.
                var deviceType = sysDictionary.Info.Assembly.DeviceType;

                #endregion

                if (!String.IsNullOrEmpty(deviceType))
                {
                    if (instruments == null)
                    {
                        instruments = new Instruments();
                    }
                    var description = Misc.GetInstrumentDescription(deviceType);
                    var instrument = new Instrument
                    {
                        ConnectionType = connectionType,
                        Type = deviceType,
                        Description = description,
                        InstrumentID = instrumentID
                    };
                    instruments.Items.Add(instrument);
                    #region SY

                    // AddEluentModules runs first and does not take the counter, so AddDosUnits
                    // starts from 1.
                    var moduleIndex = 1;
                    Misc.AddEluentModules(ref instrument);
                    Misc.AddDosUnits(sysDictionary, ref instrument, ref moduleIndex);

                    #endregion
                }
            }
            catch (Exception)
            {
                instruments = null;
            }

            return instruments;
        }

        private static SYS GetSYSDictionary(String configuration)
        {
            var dictionary = new SYS();
            var configurationParams = configuration.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var config in configurationParams)
            {
                if (!config.Contains("="))
                    continue;

                var line = Misc.ReplaceInvalidChar(config);
                // The PolledInput rename must run before the general "RemBox.Pol" rename, which
                // would otherwise turn it into "RemBoxBase.PolledInput" and miss PolledInputs.
                line = line.Replace("RemBox.PolledInput", "RemBoxBase.PolledInputs");
                line = line.Replace("RemBox.Pol", "RemBoxBase.Pol");
                // Strips the SYS prefix, e.g. 0.SYS.Info.Assembly.DeviceType=X yields path
                // Info.Assembly.DeviceType, the member the builders read back as the device type.
                var configPair = line.Replace("0.SYS.", String.Empty).Split('=');
                if (configPair.Length == 0)
                    continue;

                var found = false;
                SetPropertyValue(dictionary, configPair[0], configPair[1], ref found);
            }
            return dictionary;
        }

        /// <summary>
        /// Walks a dotted path one segment per call. For SYS and Info.Assembly.DeviceType it finds
        /// the non-array property Info, reads its value and recurses with Assembly.DeviceType, then
        /// DeviceType, which at depth 1 is set directly. An empty path or null value does nothing.
        /// </summary>
        private static void SetPropertyValue(Object obj, String propertyName, Object value, ref Boolean found)
        {
            if (String.IsNullOrEmpty(propertyName) || value == null)
                return;

            var pName = propertyName.Split('.')[0];
            // Counts public non-array properties named exactly like the first segment,
            // case-sensitively; array-typed properties and public fields count as absent and go to
            // the array and field fallback.
            var propertyCount = obj.GetType().GetProperties().Count(p => p.Name == pName && !p.PropertyType.IsArray);
            if (propertyCount == 0)
            {
                if (!found)
                    SetTypeArrayPropertyValue(obj, propertyName, value, ref found);
                return;
            }

            var depth = propertyName.Split('.').Length;
            // A single remaining segment names the property to set, and the value is assigned as
            // it stands.
            if (depth == 1)
            {
                var directProperty = obj.GetType().GetProperty(propertyName);
                if (directProperty != null)
                {
                    directProperty.SetValue(obj, value, null);
                    found = true;
                    return;
                }
            }

            var property = obj.GetType().GetProperty(pName);
            if (property == null)
                return;
            // Drops the first segment and its dot, e.g. Assembly.DeviceType becomes DeviceType.
            propertyName = propertyName.Substring(propertyName.IndexOf('.') + 1, propertyName.Length - (propertyName.IndexOf('.') + 1));
            // The child is read from the property; if it is null, the recursive call throws
            // NullReferenceException on obj.GetType(), which aborts the whole parse.
            SetPropertyValue(property.GetValue(obj, null), propertyName, value, ref found);
        }
        /// <summary>
        /// This method is used to set the class property value of class object
        /// Example: obj[PosTabVals] and propertyname = RotType.BarcodeStr.A value. code will get reference of RotType
        /// </summary>
        /// <param name="obj">Object</param>
        /// <param name="propertyName">Property Name</param>
        /// <param name="value">Property</param>
        private static void SetTypeArrayPropertyValue(Object obj, String propertyName, Object value, ref Boolean found)
        {
            // Paths of three or more segments with an integer second segment address an array
            // element, e.g. X.2.Y sets Y on element 2; a non-integer second segment sets nothing.
            // Two-segment paths go to the class-field helper, and single segments are ignored.
            var splitArray = propertyName.Split('.');
            #region For Array Object
            if (splitArray.Length > 2)
            {
                int index;
                if (int.TryParse(splitArray[1], out index))
                {
                    // First tries public fields whose name matches the first segment ignoring
                    // case; such a field must hold an array of reference types for the object[]
                    // cast to succeed.
                    foreach (FieldInfo fi in obj.GetType().GetFields())
                    {
                        if (fi.Name.ToUpper() == splitArray[0].ToUpper())
                        {
                            var typeArray = (Object[])fi.GetValue(obj);
                            // Out-of-range indexes and null elements are passed over, e.g. index 2
                            // needs at least 3 elements.
                            if (typeArray.Length >= index + 1)
                            {
                                var typeClass = typeArray.GetValue(index);
                                if (typeClass != null)
                                {
                                    foreach (PropertyInfo t in typeClass.GetType().GetProperties())
                                    {
                                        // Only the third segment is used on this field route; any
                                        // further segments are ignored.
                                        if (t.Name.ToUpper() == splitArray[2].ToUpper())
                                        {
                                            t.SetValue(typeClass, value, null);
                                            found = true;
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Reached when no field match set a value; retries the same path against
                    // public properties, which supports up to five segments.
                    SetTypeObjectPropertyValue(obj, splitArray, value, index, ref found);
                }
            }
            #endregion For Array Object
            #region For Class Object
            else if (splitArray.Length > 1)
            {
                SetTypeClassPropertyValue(obj, propertyName, value, ref found);
            }
            #endregion For Class Object
        }
        /// <summary>
        /// This method is used to set the class property value of class object
        /// </summary>
        /// <param name="obj">Class</param>
        /// <param name="propertyName">Property name</param>
        /// <param name="value">Property Vlaue</param>
        private static void SetTypeClassPropertyValue(Object obj, String propertyName, Object value, ref Boolean found)
        {
            // Called only with exactly two segments: the first names a public field, matched
            // ignoring case, and the second a property of that field's object; a null field or no
            // match leaves found false and sets nothing.
            var splitArray = propertyName.Split('.');
            #region For Class Object
            if (splitArray.Length > 1)
            {
                foreach (FieldInfo fi in obj.GetType().GetFields())
                {
                    if (fi.Name.ToUpper() == splitArray[0].ToUpper())
                    {
                        var typeClass = fi.GetValue(obj);
                        if (typeClass != null)
                        {
                            foreach (PropertyInfo t in typeClass.GetType().GetProperties())
                            {
                                if (t.Name.ToUpper() == splitArray[1].ToUpper())
                                {
                                    t.SetValue(typeClass, value, null);
                                    found = true;
                                    return;
                                }
                            }
                        }
                    }
                }
            }
            #endregion For Class Object
        }
        /// <summary>
        /// This method is used to set the class property value of array object
        /// </summary>
        /// <param name="obj">Class</param>
        /// <param name="splitArray">String Array of propertyname</param>
        /// <param name="value">Property Value</param>
        /// <param name="index">Array index</param>
        private static void SetTypeObjectPropertyValue(Object obj, String[] splitArray, Object value, Int32 index, ref Boolean found)
        {
            // Matches every segment ignoring case: the array property, the element at index, its
            // property, then optionally one and two levels deeper, e.g. X.0.Y.Z sets Z on the
            // object held in Y of element 0; segments past the fifth are ignored.
            foreach (PropertyInfo pi in obj.GetType().GetProperties())
            {
                if (pi.Name.ToUpper() == splitArray[0].ToUpper())
                {
                    // The array is read through the property getter and cast to object[], so it
                    // must be an array of reference types.
                    var typeArray = (Object[])pi.GetValue(obj, null);
                    if (typeArray.Length >= index + 1)
                    {
                        var typeClass = typeArray.GetValue(index);
                        if (typeClass != null)
                        {
                            foreach (PropertyInfo t in typeClass.GetType().GetProperties())
                            {
                                if (t.Name.ToUpper() == splitArray[2].ToUpper())
                                {
                                    // Four or more segments descend into the third segment's
                                    // value; otherwise that property itself receives the value.
                                    if (splitArray.Length > 3)
                                    {
                                        var typeObject = t.GetValue(typeClass, null);
                                        if (typeObject != null)
                                        {
                                            foreach (PropertyInfo subProperty in typeObject.GetType().GetProperties())
                                            {
                                                if (subProperty.Name.ToUpper() == splitArray[3].ToUpper())
                                                {
                                                    if (splitArray.Length > 4)
                                                    {
                                                        var subObject = subProperty.GetValue(typeObject, null);
                                                        if (subObject != null)
                                                        {
                                                            foreach (PropertyInfo leafProperty in subObject.GetType().GetProperties())
                                                            {
                                                                if (leafProperty.Name.ToUpper() == splitArray[4].ToUpper())
                                                                {
                                                                    leafProperty.SetValue(subObject, value, null);
                                                                    found = true;
                                                                    return;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        subProperty.SetValue(typeObject, value, null);
                                                        found = true;
                                                        return;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        t.SetValue(typeClass, value, null);
                                        found = true;
                                        return;
                                    }
                                    // Once the third segment has matched, the search ends here
                                    // whether or not a deeper property was set, so no other
                                    // property or array is tried.
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion Methods
    }
}
