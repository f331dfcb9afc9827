/*
 * Turns parsed IC, SYS and changer configuration trees into the Module, MSBDevice and
 * ExtensionModule entries of an Instrument. The IC Add methods share a two-pass shape: a first
 * loop counts qualifying entries, and a second loop skips the rest, numbers descriptions when more
 * than one entry qualifies, and hands each one to AddModule. AddModule puts a module either
 * straight into Instrument.Modules or under an ExtensionModule found or created by extension
 * serial and device type. AddDosUnits and AddStirrers take ref counters, so device IDs continue
 * across calls that share the same variable. Extension module descriptions are looked up in
 * InstrumentConfigurations.xml next to the assembly, which is reloaded on every lookup.
 */
using Velvivel.IC.Configuration.Dictionary.Configuration;
using Velvivel.IC.Configuration.Dictionary.IC;
using Velvivel.IC.Configuration.Dictionary.SP;
using Velvivel.IC.Configuration.Dictionary.SYS.InfoObjects.AssemblyObjects;
using Velvivel.IC.Configuration.Dictionary.SYS;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using System;
using System.IO;

namespace Velvivel.IC.Configuration.Utilities
{
    internal static class Misc
    {
        /// <summary>
        /// Two passes over ic.Co2Suppressor: the first gathers the counts that decide numbering and
        /// extension-module suffixes, the second adds every suppressor whose own serial is longer
        /// than two characters and whose MSB port is not "-1".
        /// </summary>
        public static void AddCo2Suppressors(Dictionary.IC.IC ic, string instrumentType, ref Instrument instrument)
        {
            // Only added suppressors advance index, because skipped ones hit continue before the
            // increment, so the numbering has no gaps.
            var index = 0;
            var withSerialCount = 0;
            var onOtherExtensionCount = 0;
            var exModuleTypesCount = 0;
            // An empty first device type keeps this empty, so the next entry's type replaces it;
            // with types "", "A", "A", all three are counted.
            var firstExModuleType = string.Empty;

            foreach (var co2Suppressor in ic.Co2Suppressor)
            {
                if (firstExModuleType == string.Empty)
                {
                    firstExModuleType = co2Suppressor.Ident.ExtensionModul.DeviceType;
                }
                if (firstExModuleType == co2Suppressor.Ident.ExtensionModul.DeviceType)
                {
                    // The first entry always matches itself, so a non-empty list gives at least 1
                    // here, and AddModule then appends a number to each extension module it
                    // creates.
                    exModuleTypesCount++;
                }
                if (co2Suppressor.Ident.Serial.Length > 2)
                {
                    withSerialCount++;
                }
                // This is the same test AddModule uses to route a module into an extension module,
                // so entries that sit on another device count towards numbering even without their
                // own serial.
                if (co2Suppressor.Ident.ExtensionModul.Serial.Length > 2 &&
                    co2Suppressor.Ident.ExtensionModul.DeviceType != instrumentType &&
                    co2Suppressor.Ident.ExtensionModul.DeviceType != "xxxx.xxxx") onOtherExtensionCount++;
            }

            foreach (var co2Suppressor in ic.Co2Suppressor)
            {
                var name = co2Suppressor.GetType().Name;
                var type = co2Suppressor.Ident.BaugruppenNr.Replace(".", "");
                var exModuleSerial = co2Suppressor.Ident.ExtensionModul.Serial;
                var exModuleDeviceType = co2Suppressor.Ident.ExtensionModul.DeviceType;

                // A serial of two characters or fewer, such as "12", or port "-1" drops the entry
                // before it gets a description or an index.
                if (co2Suppressor.Ident.Serial.Length <= 2 || co2Suppressor.Ident.Msb.Port == "-1") continue;

                var description = ReplaceModuleDescription(name);
                // With two qualifying suppressors this gives "MCS 1" and "MCS 2"; a single one
                // stays "MCS".
                if (withSerialCount + onOtherExtensionCount > 1)
                {
                    description = description + " " + (index + 1);
                }

                AddModule(ref instrument, instrumentType, type, name, description, index, exModuleTypesCount,
                    exModuleSerial, exModuleDeviceType);

                index++;
            }
        }

        /// <summary>
        /// Adds a single heater module unless its ErrorInput reads "error" in any letter case. The
        /// type and extension serial are empty, so AddModule always puts it in Instrument.Modules.
        /// </summary>
        public static void AddColumnHeater(Dictionary.IC.IC ic, ref Instrument instrument)
        {
            var columnHeater = ic.ColumnHeater;
            if (columnHeater.Info.ErrorInput.ToUpper() == "ERROR") return;

            var name = columnHeater.GetType().Name;
            var type = string.Empty;
            var description = ReplaceModuleDescription(name);

            AddModule(ref instrument, string.Empty, type, name, description, 0, 0, string.Empty, string.Empty);
        }

        /// <summary>
        /// Same two-pass pattern as AddCo2Suppressors over ic.Degasser. ReplaceModuleDescription
        /// has no case for this class, so its type name is used unchanged as the description base.
        /// </summary>
        public static void AddDegassers(Dictionary.IC.IC ic, string instrumentType, ref Instrument instrument)
        {
            var index = 0;
            var withSerialCount = 0;
            var onOtherExtensionCount = 0;
            var exModuleTypesCount = 0;
            var firstExModuleType = string.Empty;

            foreach (var degasser in ic.Degasser)
            {
                if (firstExModuleType == string.Empty)
                {
                    firstExModuleType = degasser.Ident.ExtensionModul.DeviceType;
                }
                if (firstExModuleType == degasser.Ident.ExtensionModul.DeviceType)
                {
                    exModuleTypesCount++;
                }
                if (degasser.Ident.Serial.Length > 2)
                {
                    withSerialCount++;
                }
                if (degasser.Ident.ExtensionModul.Serial.Length > 2 &&
                    degasser.Ident.ExtensionModul.DeviceType != instrumentType &&
                    degasser.Ident.ExtensionModul.DeviceType != "xxxx.xxxx") onOtherExtensionCount++;
            }

            foreach (var degasser in ic.Degasser)
            {
                var name = degasser.GetType().Name;
                var type = degasser.Ident.BaugruppenNr.Replace(".", "");
                var exModuleSerial = degasser.Ident.ExtensionModul.Serial;
                var exModuleDeviceType = degasser.Ident.ExtensionModul.DeviceType;

                if (degasser.Ident.Serial.Length <= 2 || degasser.Ident.Msb.Port == "-1") continue;

                var description = ReplaceModuleDescription(name);
                if (withSerialCount + onOtherExtensionCount > 1)
                {
                    description = description + " " + (index + 1);
                }

                AddModule(ref instrument, instrumentType, type, name, description, index, exModuleTypesCount,
                    exModuleSerial, exModuleDeviceType);

                index++;
            }
        }

        /// <summary>
        /// Detectors are never routed to extension modules, since AddModule gets empty extension
        /// values.
        /// </summary>
        public static void AddDetectors(Dictionary.IC.IC ic, ref Instrument instrument)
        {
            var index = 0;
            // Counts only detectors with a serial longer than two characters; this count alone
            // decides whether descriptions are numbered.
            var count = ic.Detector.Count(detector => detector.Ident.Serial.Length > 2);

            foreach (var detector in ic.Detector)
            {
                if (detector.Ident.Serial.Length > 2)
                {
                    var name = detector.GetType().Name;
                    var type = detector.Ident.BaugruppenNr.Replace(".", "");
                    var description = ReplaceModuleDescription(name);
                    if (count > 1)
                    {
                        description = description + " " + (index + 1);
                    }

                    AddModule(ref instrument, string.Empty, type, name, description, index, 0, string.Empty, string.Empty);
                }

                // This runs for skipped detectors too, so positions match the list: for [no
                // serial, serial, serial] the two added detectors become "Conductivity Detector 2"
                // and "Conductivity Detector 3", with Index 1 and 2.
                index++;
            }
        }

        /// <summary>
        /// Mirrors AddDetectors over ic.VADetector, with "Amperometric Detector" as the description
        /// base and the same list-position indices.
        /// </summary>
        public static void AddVADetectors(Dictionary.IC.IC ic, ref Instrument instrument)
        {
            var index = 0;
            var count = ic.VADetector.Count(detector => detector.Ident.Serial.Length > 2);

            foreach (var detector in ic.VADetector)
            {
                if (detector.Ident.Serial.Length > 2)
                {
                    var name = detector.GetType().Name;
                    var type = detector.Ident.BaugruppenNr.Replace(".", "");
                    var description = ReplaceModuleDescription(name);
                    if (count > 1)
                    {
                        description = description + " " + (index + 1);
                    }

                    AddModule(ref instrument, string.Empty, type, name, description, index, 0, string.Empty, string.Empty);
                }

                index++;
            }
        }

        /// <summary>
        /// Adds dosing units as MSBDevice entries, not modules. dosinoDeviceID is a running counter
        /// owned by the caller and shared with later calls.
        /// </summary>
        public static void AddDosUnits(Dictionary.SYS.SYS sys, ref Instrument instrument, ref int dosinoDeviceID)
        {
            var index = 0;
            var units = sys.Info.Assembly.DosUnits.ToList(); //don't count units with zero length type or serial
            // A unit needs both type and serial longer than one character to count. This count
            // only selects the description format.
            var count = units.Count(unit => (unit.type.Length > 1 && unit.Serial.Length > 1));
            // For this connection type numbering restarts at 0; otherwise it continues from
            // whatever the caller passes in.
            if (instrument.ConnectionType == ConnectionType.EluentProductionModule)
            {
                dosinoDeviceID = 0;
            }
            foreach (var unit in sys.Info.Assembly.DosUnits)
            {
                var description = unit.type;
                var serial = unit.Serial;
                if (description.Length > 1 && serial.Length > 1) //don't add units with zero length type or serial
                {
                    int unitDeviceID;
                    // A DeviceID that fails to parse and an explicit "0" both leave 0, so both
                    // fall back to the running counter.
                    int.TryParse(unit.DeviceID, out unitDeviceID);
                    if (unitDeviceID == 0)
                    {
                        unitDeviceID = dosinoDeviceID;
                    }
                    var name = unit.GetType().Name;
                    var volume = unit.ExV;
                    // msbIndex comes from the list position, which also advances for skipped
                    // units, so the MSB number follows the unit's place in DosUnits.
                    var msbIndex = index + 1;
                    // With count 2, the second unit gives "Dosino 2 (MSB 2)" when the unit's type
                    // name is DosUnits; with count 1, the first gives "Dosino (MSB 1)".
                    var msbDeviceDescription = String.Format(count > 1 ? "{0} {1} (MSB {1})" : "{0} (MSB {1})", ReplaceModuleDescription(name), msbIndex);
                    var device = new MSBDevice
                    {
                        Description = msbDeviceDescription,
                        InstrumentID = instrument.InstrumentID,
                        InstrumentType = instrument.Type,
                        DeviceID = unitDeviceID,
                        Index = index,
                        Name = name,
                        Serial = serial,
                        Type = description,
                        Volume = volume,
                    };
                    instrument.MSBDevices.Add(device);
                    // The counter advances for every added unit, even one that kept its own
                    // DeviceID, so a later unit that falls back gets the number of units added so
                    // far.
                    dosinoDeviceID++;
                }
                index++;
            }
        }

        /// <summary>
        /// Same two-pass pattern as AddCo2Suppressors over ic.PerPump, with "Peristaltic Pump" as
        /// the description base.
        /// </summary>
        public static void AddPerPumps(Dictionary.IC.IC ic, string instrumentType, ref Instrument instrument)
        {
            var index = 0;
            var withSerialCount = 0;
            var onOtherExtensionCount = 0;
            var exModuleTypesCount = 0;
            var firstExModuleType = string.Empty;

            foreach (var perPump in ic.PerPump)
            {
                if (firstExModuleType == string.Empty)
                {
                    firstExModuleType = perPump.Ident.ExtensionModul.DeviceType;
                }
                if (firstExModuleType == perPump.Ident.ExtensionModul.DeviceType)
                {
                    exModuleTypesCount++;
                }
                if (perPump.Ident.Serial.Length > 2)
                {
                    withSerialCount++;
                }
                if (perPump.Ident.ExtensionModul.Serial.Length > 2 &&
                    perPump.Ident.ExtensionModul.DeviceType != instrumentType &&
                    perPump.Ident.ExtensionModul.DeviceType != "xxxx.xxxx") onOtherExtensionCount++;
            }

            foreach (var perPump in ic.PerPump)
            {
                var name = perPump.GetType().Name;
                var type = perPump.Ident.BaugruppenNr.Replace(".", "");
                var exModuleSerial = perPump.Ident.ExtensionModul.Serial;
                var exModuleDeviceType = perPump.Ident.ExtensionModul.DeviceType;

                if (perPump.Ident.Serial.Length <= 2 || perPump.Ident.Msb.Port == "-1") continue;

                var description = ReplaceModuleDescription(name);
                if (withSerialCount + onOtherExtensionCount > 1)
                {
                    description = description + " " + (index + 1);
                }

                AddModule(ref instrument, instrumentType, type, name, description, index, exModuleTypesCount,
                    exModuleSerial, exModuleDeviceType);

                index++;
            }
        }

        /// <summary>
        /// Same two-pass pattern over ic.Pump. It also sets up a gradient when more than one pump
        /// is added.
        /// </summary>
        public static void AddPumps(Dictionary.IC.IC ic, string instrumentType, ref Instrument instrument)
        {
            var index = 0;
            var withSerialCount = 0;
            var onOtherExtensionCount = 0;
            var exModuleTypesCount = 0;
            var firstExModuleType = string.Empty;

            foreach (var pump in ic.Pump)
            {
                if (firstExModuleType == string.Empty)
                {
                    firstExModuleType = pump.Ident.ExtensionModul.DeviceType;
                }
                if (firstExModuleType == pump.Ident.ExtensionModul.DeviceType)
                {
                    exModuleTypesCount++;
                }
                if (pump.Ident.Serial.Length > 2)
                {
                    withSerialCount++;
                }
                if (pump.Ident.ExtensionModul.Serial.Length > 2 &&
                    pump.Ident.ExtensionModul.DeviceType != instrumentType &&
                    pump.Ident.ExtensionModul.DeviceType != "xxxx.xxxx") onOtherExtensionCount++;
            }

            foreach (var pump in ic.Pump)
            {
                var name = pump.GetType().Name;
                var type = pump.Ident.BaugruppenNr.Replace(".", "");
                var exModuleSerial = pump.Ident.ExtensionModul.Serial;
                var exModuleDeviceType = pump.Ident.ExtensionModul.DeviceType;

                // Pumps skipped here do not advance index, so the gradient check below counts only
                // pumps that were added.
                if (pump.Ident.Serial.Length <= 2 || pump.Ident.Msb.Port == "-1") continue;

                var description = ReplaceModuleDescription(name);
                if (withSerialCount + onOtherExtensionCount > 1)
                {
                    description = description + " " + (index + 1);
                }

                AddModule(ref instrument, instrumentType, type, name, description, index, exModuleTypesCount,
                    exModuleSerial, exModuleDeviceType);

                index++;
            }

            // Two or more added pumps create a Gradient with DeviceID and Index 0. With fewer,
            // instrument.Gradient is left as it was.
            if (index > 1)
            {
                instrument.Gradient = new Gradient {InstrumentID = instrument.InstrumentID, DeviceID = 0, Index = 0};
            }
        }

        /// <summary>
        /// Adds remote boxes as MSBDevice entries with DeviceID -1 and empty serial and volume.
        /// Only the type length decides whether a box is added.
        /// </summary>
        public static void AddRemBoxes(Dictionary.SYS.SYS sys, ref Instrument instrument)
        {
            var index = 0;
            var remBoxes = sys.Info.Assembly.RemBox.ToList(); //don't count remote boxes with zero length type
            var count = remBoxes.Count(remoteBox => remoteBox.Type.Length > 1);

            foreach (var remBox in sys.Info.Assembly.RemBox)
            {
                var type = remBox.Type;
                if (type.Length > 1) //don't add remote boxes with zero length type
                {
                    var name = remBox.GetType().Name;
                    var serial = string.Empty;
                    var volume = string.Empty;
                    // Built from the list position, so a skipped box still uses up an MSB number.
                    var msbIndex = index + 1;
                    var description = String.Format(count > 1 ? "{0} {1} (MSB {1})" : "{0} (MSB {1})", ReplaceModuleDescription(name), msbIndex);

                    var device = new MSBDevice
                    {
                        Description = description,
                        InstrumentID = instrument.InstrumentID,
                        InstrumentType = instrument.Type,
                        DeviceID = -1,
                        Index = index,
                        Name = name,
                        Serial = serial,
                        Type = type,
                        Volume = volume
                    };
                    instrument.MSBDevices.Add(device);
                }
                index++;
            }
        }

        /// <summary>
        /// Adds stirrers as plain modules, taking device IDs from the caller's shared counter. A
        /// stirrer needs a type longer than one character and a non-empty address.
        /// </summary>
        public static void AddStirrers(Dictionary.SYS.SYS sys, ref Instrument instrument, ref int deviceID)
        {
            var index = 0;

            foreach (var stirrer in sys.Info.Assembly.Stirrer)
            {
                var type = stirrer.Type;
                var address = stirrer.Address;
                if (type.Length > 1 && address.Length > 0)
                {
                    var name = stirrer.GetType().Name;
                    // Renaming the class name "Stirrer" to "TowerStirrer" lets
                    // ReplaceModuleDescription map it to "Tower Stirrer".
                    name = ReplaceModuleName(name);
                    var count = string.Empty;
                    // The suffix comes from the list position, so it starts at " 2" with the
                    // second stirrer in the list, whether or not the first one was added.
                    if (index > 0)
                    {
                        count = " " + (index + 1);
                    }
                    var description = ReplaceModuleDescription(name) + " " + count;

                    var module = new Module
                    {
                        Description = description, 
                        InstrumentID = instrument.InstrumentID,
                        DeviceID = deviceID, 
                        Index = index, 
                        Name = name, 
                        Type = type, 
                        Visible = true
                    };
                    instrument.Modules.Add(module);
                    deviceID++;
                }
                index++;
            }
        }

        /// <summary>
        /// Same two-pass pattern as the other IC methods, plus special names for injectors that
        /// share MSB port "2".
        /// </summary>
        public static void AddInjectors(Dictionary.IC.IC ic, string instrumentType, ref Instrument instrument)
        {
            var index = 0;
            var withSerialCount = 0;
            var onPort2Count = 0;
            var onOtherExtensionCount = 0;
            var exModuleTypesCount = 0;
            var firstExModuleType = string.Empty;

            foreach (var injector in ic.Injector)
            {
                if (firstExModuleType == string.Empty)
                {
                    firstExModuleType = injector.Ident.ExtensionModul.DeviceType;
                }
                if (firstExModuleType == injector.Ident.ExtensionModul.DeviceType)
                {
                    exModuleTypesCount++;
                }
                // Counted before the serial check, so injectors without a usable serial still
                // count as occupying port 2.
                if (injector.Ident.Msb.Port == "2")
                {
                    onPort2Count++;
                }
                if (injector.Ident.Serial.Length > 2)
                {
                    withSerialCount++;
                }
                if (injector.Ident.ExtensionModul.Serial.Length > 2 &&
                    injector.Ident.ExtensionModul.DeviceType != instrumentType &&
                    injector.Ident.ExtensionModul.DeviceType != "xxxx.xxxx") onOtherExtensionCount++;
            }

            foreach (var injector in ic.Injector)
            {
                var name = injector.GetType().Name;
                var type = injector.Ident.BaugruppenNr.Replace(".", "");
                var exModuleSerial = injector.Ident.ExtensionModul.Serial;
                var exModuleDeviceType = injector.Ident.ExtensionModul.DeviceType;

                if (injector.Ident.Serial.Length <= 2 || injector.Ident.Msb.Port == "-1") continue;

                var description = ReplaceModuleDescription(name);
                if (withSerialCount + onOtherExtensionCount > 1)
                {
                    // Only when numbering is active and at least two injectors are on port 2: the
                    // one with Pos "0" becomes "Injector 2" and any other position becomes
                    // "Injector 1". All others get the usual index suffix.
                    if (onPort2Count > 1 && injector.Ident.Msb.Port == "2")
                        description = injector.Ident.Msb.Pos == "0" ? "Injector 2" : "Injector 1";
                    else
                        description = description + " " + (index + 1);
                }

                AddModule(ref instrument, instrumentType, type, name, description, index, exModuleTypesCount,
                    exModuleSerial, exModuleDeviceType);

                index++;
            }
        }

        /// <summary>
        /// Same as AddInjectors over ic.Suppressor; the two port-2 suppressors are named "MSM 2"
        /// for Pos "0" and "MSM 1" otherwise.
        /// </summary>
        public static void AddSuppressors(Dictionary.IC.IC ic, string instrumentType, ref Instrument instrument)
        {
            var index = 0;
            var withSerialCount = 0;
            var onPort2Count = 0;
            var onOtherExtensionCount = 0;
            var exModuleTypesCount = 0;
            var firstExModuleType = string.Empty;

            foreach (var suppressor in ic.Suppressor)
            {
                if (firstExModuleType == string.Empty)
                {
                    firstExModuleType = suppressor.Ident.ExtensionModul.DeviceType;
                }
                if (firstExModuleType == suppressor.Ident.ExtensionModul.DeviceType)
                {
                    exModuleTypesCount++;
                }
                if (suppressor.Ident.Msb.Port == "2")
                {
                    onPort2Count++;
                }
                if (suppressor.Ident.Serial.Length > 2)
                {
                    withSerialCount++;
                }
                if (suppressor.Ident.ExtensionModul.Serial.Length > 2 &&
                    suppressor.Ident.ExtensionModul.DeviceType != instrumentType &&
                    suppressor.Ident.ExtensionModul.DeviceType != "xxxx.xxxx") onOtherExtensionCount++;
            }

            foreach (var suppressor in ic.Suppressor)
            {
                var name = suppressor.GetType().Name;
                var type = suppressor.Ident.BaugruppenNr.Replace(".", "");
                var exModuleSerial = suppressor.Ident.ExtensionModul.Serial;
                var exModuleDeviceType = suppressor.Ident.ExtensionModul.DeviceType;

                if (suppressor.Ident.Serial.Length <= 2 || suppressor.Ident.Msb.Port == "-1") continue;

                var description = ReplaceModuleDescription(name);
                if (withSerialCount + onOtherExtensionCount > 1)
                {
                    if (onPort2Count > 1 && suppressor.Ident.Msb.Port == "2")
                        description = suppressor.Ident.Msb.Pos == "0" ? "MSM 2" : "MSM 1";
                    else
                        description = description + " " + (index + 1);
                }

                AddModule(ref instrument, instrumentType, type, name, description, index, exModuleTypesCount,
                    exModuleSerial, exModuleDeviceType);

                index++;
            }
        }

        /// <summary>
        /// Adds one pump module, with fixed type "38503200" and index 0, when the changer's pump
        /// State has text. Empty extension values keep it in Instrument.Modules.
        /// </summary>
        public static void AddPeristalticPump(Changer changer, string instrumentType, ref Instrument instrument)
        {
            if ((string.IsNullOrEmpty(changer.Info.PeristalticPump.State)) ||
                (string.IsNullOrEmpty(changer.Info.PeristalticPump.State))) return;

            var name = changer.Info.PeristalticPump.GetType().Name;
            var exModuleSerial = String.Empty;
            var exModuleDeviceType = String.Empty;

            AddModule(ref instrument, instrumentType, "38503200", name, "Peristaltic Pump", 0, 0, exModuleSerial,
                exModuleDeviceType);
        }

        public static void AddSyringe(ref Instrument instrument)
        {
        }

        public static void AddNeedle(ref Instrument instrument)
        {
        }

        public static void AddInjector(ref Instrument instrument)
        {
        }

        public static void AddRack(ref Instrument instrument)
        {
        }

        public static void AddCooling(ref Instrument instrument)
        {
        }

        public static void AddCompressor(ref Instrument instrument)
        {
        }

        public static void AddWash(ref Instrument instrument)
        {
        }

        /// <summary>
        /// Adds four modules named "EluentLevelSensor", with indices 1 to 4 and type "0".
        /// </summary>
        public static void AddEluentModules(ref Instrument instrument)
        {
            const string type = "0";
            var instrumentType = instrument.Type;
            for (var index = 1; index <= 4; index++)
            {
                var description = "Level sensor " + index;
                AddModule(ref instrument, instrumentType, type, "EluentLevelSensor", description, index, 0, string.Empty, string.Empty);
            }
            // This sorts the whole Modules list by description with ordinal comparison, so modules
            // added earlier are reordered as well.
            instrument.Modules?.Sort((x, y) => string.Compare(x.Description, y.Description, StringComparison.Ordinal));
        }

        /// <summary>
        /// Needs both a rack code and a rack type. The rack is added as a hidden module, and its
        /// code is stored on the instrument.
        /// </summary>
        public static void AddRack(Changer changer, string instrumentType, ref Instrument instrument)
        {
            var rackCode = changer.Info.Rack.Code;
            var type = changer.Info.Rack.Type;

            if (String.IsNullOrEmpty(rackCode) || String.IsNullOrEmpty(type)) return;

            var name = changer.Info.Rack.GetType().Name;
            var exModuleSerial = string.Empty;
            var exModuleDeviceType = string.Empty;

            AddModule(ref instrument, instrumentType, type, name, "Rack", 0, 0, exModuleSerial, exModuleDeviceType,
              false);

            instrument.RackCode = rackCode;
        }

        /// <summary>
        /// Adds a "Peripherals Tower" module for each tower that has neither a lift nor a swinghead
        /// marked "1". index advances only for towers that are added.
        /// </summary>
        public static void AddTowers(Changer changer, string instrumentType, ref Instrument instrument)
        {
            var index = 0;

            foreach (var tower in changer.Info.Tower)
            {
                if (tower.Lift.Exist == "1" || tower.Swinghead.Exist == "1") continue;

                var name = tower.GetType().Name;
                var exModuleSerial = String.Empty;
                var exModuleDeviceType = String.Empty;

                AddModule(ref instrument, instrumentType, "38503200", name, "Peripherals Tower", index, 0,
                    exModuleSerial, exModuleDeviceType);

                index++;
            }
        }

        /// <summary>
        /// Maps a firmware reply type to the Description of the first matching Instrument element.
        /// No match returns null, while any failure to load or query the file returns an empty
        /// string.
        /// </summary>
        public static string GetInstrumentDescription(string type)
        {
            string result;
            try
            {
                var instrumentConfigurations = LoadInstrumentConfigurations();
                var instruments = from instrument in instrumentConfigurations.Descendants("Instrument")
                    where ((instrument.Attribute("FirmwareReplyType") != null) &&
                           instrument.Attribute("FirmwareReplyType").Value.Equals(type))
                    select instrument.Attribute("Description")?.Value;
                result = instruments.FirstOrDefault();
            }

            catch (Exception)
            {
                result = string.Empty;
            }
            return result;
        }

        /// <summary>
        /// The reverse lookup: maps an InstrumentType attribute to its FirmwareReplyType, with the
        /// same null-on-no-match and empty-on-failure results.
        /// </summary>
        public static string GetInstrumentFirmwareReplyType(string type)
        {
            string result;
            try
            {
                var instrumentConfigurations = LoadInstrumentConfigurations();
                var instruments = from instrument in instrumentConfigurations.Descendants("Instrument")
                    where ((instrument.Attribute("InstrumentType") != null) &&
                           instrument.Attribute("InstrumentType").Value.Equals(type))
                    select instrument.Attribute("FirmwareReplyType")?.Value;
                result = instruments.FirstOrDefault();
            }
            catch (Exception)
            {
                result = string.Empty;
            }
            return result;
        }

        /// <summary>
        /// Strips every character other than word characters, '.', '=' and '-'; for example "a
        /// b/c.1" becomes "abc.1".
        /// </summary>
        public static string ReplaceInvalidChar(string input)
        {
            return Regex.Replace(input, "[^\\w.=-]", "", RegexOptions.Compiled);
        }

        /// <summary>
        /// Builds the module with DeviceID 0 and places it in one of two spots. An extension serial
        /// longer than two characters, whose device type differs from the instrument type and the
        /// excluded placeholder, sends it under an ExtensionModule; anything else goes into
        /// Instrument.Modules.
        /// </summary>
        private static void AddModule(ref Instrument instrument, string instrumentType, string type, string name,
            string description, int index, int exModuleTypesCount, string exModuleSerial, string exModuleDeviceType, bool visible = true)
        {
            var module = new Module
            {
                Type = type,
                Description = description,
                Name = name,
                InstrumentID = instrument.InstrumentID,
                DeviceID = 0,
                Index = index,
                Visible = visible
            };

            if (exModuleSerial.Length > 2 && exModuleDeviceType != instrumentType &&
                exModuleDeviceType != "xxxx.xxxx")
            {
                var firmwareReplyType = exModuleDeviceType;
                // With no extension modules yet, there is nothing to search, so the first one is
                // created directly.
                if (instrument.ExtensionModules.Count == 0)
                {
                    // From here description is reused for the extension module's own label; the
                    // module built above keeps the description it was given.
                    description = GetInstrumentDescription(firmwareReplyType);
                    if (exModuleTypesCount > 0)
                    {
                        // The suffix is the module's position: the first extension module becomes
                        // "<description> 1", and a second one with a different serial becomes
                        // "<description> 2".
                        description = $"{description} {instrument.ExtensionModules.Count + 1}";
                    }

                    var extensionModule = new ExtensionModule
                    {
                        Serial = exModuleSerial,
                        Type = firmwareReplyType,
                        Description = description
                    };

                    extensionModule.Modules.Add(module);
                    instrument.ExtensionModules.Add(extensionModule);
                }
                else
                {
                    var found = false;

                    foreach (var extensionModule in instrument.ExtensionModules)
                    {
                        // An extension module matches only when both serial and type agree, and
                        // the first match takes the module.
                        if (extensionModule.Serial != exModuleSerial || extensionModule.Type != firmwareReplyType)
                            continue;

                        found = true;
                        extensionModule.Modules.Add(module);
                        break;
                    }

                    // No match creates a new extension module, labelled the same way as the first
                    // one, so two devices of the same type with different serials get separate
                    // entries.
                    if (!found)
                    {
                        description = GetInstrumentDescription(firmwareReplyType);
                        if (exModuleTypesCount > 0)
                        {
                            description = $"{description} {instrument.ExtensionModules.Count + 1}";
                        }
                        var extensionModule = new ExtensionModule
                        {
                            Serial = exModuleSerial,
                            Type = firmwareReplyType,
                            Description = description
                        };

                        extensionModule.Modules.Add(module);
                        instrument.ExtensionModules.Add(extensionModule);
                    }
                }
            }
            else
            {
                instrument.Modules.Add(module);
            }
        }

        /// <summary>
        /// Looks for InstrumentConfigurations.xml in the directory of the executing assembly's
        /// first module. Any load failure propagates to the two lookup methods, which turn it into
        /// an empty string.
        /// </summary>
        private static XDocument LoadInstrumentConfigurations()
        {
            var filePath = string.Empty;
            var module = System.Reflection.Assembly.GetExecutingAssembly().GetModules();
            var fileName = module[0].FullyQualifiedName;
            var directoryName = Path.GetDirectoryName(fileName);
            if (directoryName != null)
            {
                filePath = Path.Combine(directoryName, "InstrumentConfigurations.xml");
            }

            return XDocument.Load(filePath);
        }

        /// <summary>
        /// Maps class names to display names; any name without a case, such as "Pump", is returned
        /// unchanged.
        /// </summary>
        private static string ReplaceModuleDescription(string name)
        {
            var result = name;

            switch (name)
            {
                case "Co2Suppressor":
                    result = "MCS";
                    break;
                case "ColumnHeater":
                    result = "Column Heater";
                    break;
                case "Detector":
                    result = "Conductivity Detector";
                    break;
                case "VADetector":
                    result = "Amperometric Detector";
                    break;
                case "DosUnits":
                    result = "Dosino";
                    break;
                case "PerPump":
                    result = "Peristaltic Pump";
                    break;
                case "RemBox":
                    result = "Remote Box";
                    break;
                case "TowerStirrer":
                    result = "Tower Stirrer";
                    break;
                case "Suppressor":
                    result = "MSM";
                    break;
            }

            return result;
        }

        /// <summary>
        /// Only "Stirrer" is renamed; every other name passes through.
        /// </summary>
        private static string ReplaceModuleName(string name)
        {
            var result = name;

            switch (name)
            {
                case "Stirrer":
                    result = "TowerStirrer";
                    break;
            }

            return result;
        }
    }
}
