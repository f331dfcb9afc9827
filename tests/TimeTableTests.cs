/*
 * A method's timetable XML goes into the TimeTableUI editor and is read back to check what the
 * editor keeps, loses or rejects. Method and Entry build that XML, with invariant culture so that
 * fractional times and values are written with a dot. Other tests build editor-side objects, some
 * through non-public constructors: expected traces computed from a method, capability cloning,
 * unit descriptions read from a serializer or copied, and the Dosino entry editors, which are
 * built against an UltraGrid.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Velvivel.IC.RCNet.TTEditor;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Dosino;
using Xunit;

namespace Velvivel.IC.Tests
{
    /// <summary>
    /// The timetable editor (Velvivel.IC.RCNet.TTEditor): a method's timetable goes in through SetMethodSettings and comes
    /// back through GetMethodSettings, checked against the limits of the method.
    /// </summary>
    public class TimeTableTests
    {
        /// <summary>
        /// The xsi namespace, needed to read each entry's xsi:type attribute back from the returned
        /// XML.
        /// </summary>
        private static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";

        /// <summary>
        /// Wraps the entries in a Timetable followed by a fixed Pump block; the root declares the
        /// xsi prefix so that every entry's xsi:type resolves.
        /// </summary>
        private static string Method(params string[] entries)
        {
            return "<FlexCubeMethod ModuleType=\"G4227A\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"><Timetable>"
                   + string.Concat(entries)
                   + "</Timetable><Pump><Flow>1000</Flow><HighPressureLimit>60</HighPressureLimit><LowPressureLimit>0</LowPressureLimit></Pump></FlexCubeMethod>";
        }

        /// <summary>
        /// Invariant culture writes the time and value with a dot: Entry("Wait", 3.5, "WaitTime",
        /// 7.25) gives an entry of xsi:type "Wait" with Time 3.5, Parallel false and WaitTime 7.25.
        /// </summary>
        private static string Entry(string type, double time, string field, object value)
        {
            return string.Format(CultureInfo.InvariantCulture,
                "<TimetableEntry xsi:type=\"{0}\"><Time>{1}</Time><Parallel>false</Parallel><{2}>{3}</{2}></TimetableEntry>",
                type, time, field, value);
        }

        [Fact]
        public void EntriesSetAreReadBackUnchanged()
        {
            using (var ui = new TimeTableUI())
            {
                ui.SetMethodSettings(TimeTableUI.DeviceType.Virgo,
                    Method(Entry("Wait", 1, "WaitTime", 5), Entry("EventSet", 2, "Name", "Start"), Entry("Wait", 3.5, "WaitTime", 7.25)),
                    new ConfigurationObject());

                string settings = ui.GetMethodSettings();

                Assert.NotEqual(string.Empty, settings);
                // Each entry comes back as "type|time|value", where value is WaitTime or else
                // Name, whichever the entry carries.
                var entries = XDocument.Parse(settings).Descendants("TimetableEntry")
                    .Select(e => string.Join("|", (string)e.Attribute(Xsi + "type"), (string)e.Element("Time"),
                        (string)(e.Element("WaitTime") ?? e.Element("Name"))))
                    .ToArray();
                // Order, types and the decimal values 3.5 and 7.25 must all come back exactly as
                // written.
                Assert.Equal(new[] { "Wait|1|5", "EventSet|2|Start", "Wait|3.5|7.25" }, entries);
            }
        }

        [Fact]
        public void EventNameWithAmpersandIsReadBackUnchanged()
        {
            using (var ui = new TimeTableUI())
            {
                // "&amp;" is the ampersand escaped in the source XML; read back through XDocument
                // it must decode to a single "&", so the editor must neither drop nor
                // double-escape it.
                ui.SetMethodSettings(TimeTableUI.DeviceType.Virgo,
                    Method(Entry("EventSet", 2, "Name", "Rinse &amp; Wait")),
                    new ConfigurationObject());

                string settings = ui.GetMethodSettings();

                Assert.Equal("Rinse & Wait", (string)XDocument.Parse(settings).Descendants("Name").Single());
            }
        }

        [Fact]
        public void EntryWithTimeOutOfRangeIsRejected()
        {
            using (var ui = new TimeTableUI())
            {
                // A second entry at time 5000 is outside the method's limits; one such entry makes
                // GetMethodSettings return an empty string for the whole method.
                ui.SetMethodSettings(TimeTableUI.DeviceType.Virgo,
                    Method(Entry("Wait", 1, "WaitTime", 5), Entry("Wait", 5000, "WaitTime", 5)),
                    new ConfigurationObject());

                Assert.Equal(string.Empty, ui.GetMethodSettings());
            }
        }

        [Fact]
        public void ExpectedTraceStepsOnStepUpAndSlopesOnRampUp()
        {
            using (var ui = new TimeTableUI())
            {
                ui.SetMethodSettings(TimeTableUI.DeviceType.Virgo,
                    Method(Entry("Wait", 1, "WaitTime", 5), Entry("Wait", 3, "WaitTime", 7)),
                    new ConfigurationObject());
                // MethodBO is a non-public property, so it is read through reflection to reach the
                // method object behind the editor.
                var method = ((IGenericMethodBO)typeof(TimeTableUI).GetProperty("MethodBO", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(ui)).Method;
                var trace = new ConfigExpectedTracesProperties(null)
                {
                    TTEntryType = typeof(Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.General.Wait).FullName,
                    TTEntryProperty = "WaitTime",
                    MethodProperty_Home = "Wait.WaitTime",
                };

                trace.TraceRampType = ExpectedTracesRampTypeEnum.StepUp;
                // The expected traces run to time 10; the returned times are 60 times the entry
                // times: 1 gives 60, 3 gives 180 and the end 10 gives 600.
                method.GetExpectedTraceData(trace, 10, out double[] stepTime, out double[] stepData);
                trace.TraceRampType = ExpectedTracesRampTypeEnum.RampUp;
                method.GetExpectedTraceData(trace, 10, out double[] rampTime, out double[] rampData);

                // StepUp doubles each entry's time so the value jumps vertically there (60, 60 and
                // 180, 180), while RampUp lists each time once and slopes between them; the
                // leading values before the first entry are skipped, not checked.
                Assert.Equal(new double[] { 0, 60, 60, 180, 180, 600 }, stepTime);
                Assert.Equal(new double[] { 5, 5, 7, 7 }, stepData.Skip(2).ToArray());
                Assert.Equal(new double[] { 0, 60, 180, 600 }, rampTime);
                Assert.Equal(new double[] { 5, 7, 7 }, rampData.Skip(1).ToArray());
            }
        }

        [Fact]
        public void DeviceCapabilityCloneKeepsItsAsyncTraces()
        {
            var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
            // Both capability types have only non-public constructors, so they are created through
            // Activator with NonPublic binding flags.
            var root = (FlexCubeDeviceCapabilities)Activator.CreateInstance(typeof(FlexCubeDeviceCapabilities), flags, null, new object[] { null, null }, null);
            var capability = (FlexCubeDeviceCapabilityType)Activator.CreateInstance(typeof(FlexCubeDeviceCapabilityType), flags, null, new object[] { root }, null);
            capability.AsyncTraces.Add(new AsyncResultCapabilityInfo(root, "SPECTRUM", 7, true, false, true));

            // The deep clone is reached through IDeviceCapability, and its async traces are read
            // through a separate interface to check that the SPECTRUM trace on channel 7 was
            // carried over.
            var clone = (IAsyncResultCapabilitySupport)((IDeviceCapability)capability).CreateDeepClone();

            var trace = Assert.Single(clone.AsyncTraces);
            Assert.Equal("SPECTRUM", trace.ResultType);
            Assert.Equal(7, trace.DataChannel);
        }

        [Fact]
        public void UnitDescriptionReadWithoutFirmwareFormatHasNone()
        {
            var unit = (UnitDescriptionType)Activator.CreateInstance(typeof(UnitDescriptionType),
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, new object[] { null }, null);
            // Reads a description with a firmware format first, so the second read below has to
            // clear it.
            unit.FromSerializer(new SerializerUnitDescriptionType { FormatString = "F2", FirmwareFormatString = "F3" });

            unit.FromSerializer(new SerializerUnitDescriptionType { FormatString = "F2", FirmwareFormatString = string.Empty });

            // An empty FirmwareFormatString must leave Specified false and the value empty, not
            // keep the "F3" from the first read.
            Assert.False(unit.FirmwareFormatStringSpecified);
            Assert.Equal(string.Empty, unit.FirmwareFormatString);
        }

        [Fact]
        public void UnitDescriptionCopiedFromOneWithoutFirmwareFormatEqualsIt()
        {
            var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
            var source = (UnitDescriptionType)Activator.CreateInstance(typeof(UnitDescriptionType), flags, null, new object[] { null }, null);
            var target = (UnitDescriptionType)Activator.CreateInstance(typeof(UnitDescriptionType), flags, null, new object[] { null }, null);
            source.FromSerializer(new SerializerUnitDescriptionType { FormatString = "F2" });
            target.FromSerializer(new SerializerUnitDescriptionType { FormatString = "F2", FirmwareFormatString = "F3" });

            // The source never had a firmware format, so copying must clear the target's "F3" and
            // its Specified flag together.
            target.CopyFrom(source);

            Assert.False(target.FirmwareFormatStringSpecified);
            Assert.Equal(source.FirmwareFormatString, target.FirmwareFormatString);
        }

        [Fact]
        public void DosinoEditorsOpenWithoutTheirKindOfDosino()
        {
            var onlyDefault = new InstrumentMsbDevice { Type = "800", Index = "0", Volume = "10", ConfigurationType = InstrumentMsbDevice.MsbDeviceType.Default };
            var onlyInGradient = new InstrumentMsbDevice { Type = "800", Index = "0", Volume = "10", ConfigurationType = InstrumentMsbDevice.MsbDeviceType.DoseInGradient };
            // Each editor gets a configuration whose only Dosino has the other configuration type,
            // so none of them finds its own kind; constructing and disposing each must not throw.
            var editors = new (Type Editor, Type Entry, InstrumentMsbDevice Device)[]
            {
                (typeof(TTAspirateControl), typeof(Aspirate), onlyInGradient),
                (typeof(TTEjectControl), typeof(Eject), onlyInGradient),
                (typeof(TTDoseControl), typeof(Dose), onlyInGradient),
                (typeof(TTChangePortControl), typeof(ChangePort), onlyInGradient),
                (typeof(TTEmptyControl), typeof(Empty), onlyInGradient),
                (typeof(TTPrepareControl), typeof(Prepare), onlyInGradient),
                (typeof(TTDoseInGradientControl), typeof(DoseInGradient), onlyDefault),
            };

            // One grid serves as the host for every editor built in the loop.
            using (var grid = new Infragistics.Win.UltraWinGrid.UltraGrid())
            {
                foreach (var (editor, entryType, device) in editors)
                {
                    var config = new ConfigurationObject { MsbDevices = new System.Collections.Generic.List<InstrumentMsbDevice> { device } };
                    // Each entry type is built with a null first argument and DataType.Default.
                    var entry = Activator.CreateInstance(entryType, null, MethodPart.DataType.Default);

                    ((IDisposable)Activator.CreateInstance(editor, entry, grid, config)).Dispose();
                }
            }
        }

        [Fact]
        public void DosinoEditorsTakeTheUnitPickedInTheirCombo()
        {
            foreach (var (editor, entryType) in new[] { (typeof(TTEjectControl), typeof(Eject)), (typeof(TTAspirateControl), typeof(Aspirate)), (typeof(TTDoseControl), typeof(Dose)), (typeof(TTFillControl), typeof(Fill)) })
            {
                var config = new ConfigurationObject
                {
                    MsbDevices = new System.Collections.Generic.List<InstrumentMsbDevice>
                    {
                        new InstrumentMsbDevice { Type = "800", Index = "0", Volume = "10", ConfigurationType = InstrumentMsbDevice.MsbDeviceType.Default },
                        new InstrumentMsbDevice { Type = "800", Index = "1", Volume = "20", ConfigurationType = InstrumentMsbDevice.MsbDeviceType.Default },
                    },
                };
                // dynamic lets the test set Index and read CylinderVolume on all four entry types
                // without naming each one.
                dynamic entry = Activator.CreateInstance(entryType, null, MethodPart.DataType.Default);
                entry.Index = 1;

                using (var grid = new Infragistics.Win.UltraWinGrid.UltraGrid())
                using (var control = (System.Windows.Forms.Control)Activator.CreateInstance(editor, entry, grid, config))
                {
                    var combo = (Infragistics.Win.UltraWinEditors.UltraComboEditor)editor.GetField("ultraComboEditorIndex", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(control);
                    // The exception is rethrown with the editor's name, so a failure shows which
                    // of the four editors went wrong.
                    try { combo.Value = 2; } catch (Exception e) { throw new Exception(editor.Name + ": " + e.Message); }

                    // Picking 2 in the combo must give the entry Index 2 and the volume 20 of the
                    // Dosino listed with Index "1".
                    Assert.Equal(2, (int)entry.Index);
                    Assert.Equal(20, (int)entry.CylinderVolume);
                }
            }
        }
    }
}
