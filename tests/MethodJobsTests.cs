/*
 * Runs the instrument drivers' method jobs in-process, in the way the host calls them. A ProcessIF
 * or MethodUI is given a configuration XML serialized from a ConfigurationObject, then a method
 * XML whose TimeTableMethod element carries the timetable as text. The results are checked as XML,
 * report parameters, an audit trail or resource values. Private controls and methods of the method
 * UIs are reached by reflection, so renaming those members breaks these tests. Message boxes that
 * appear while a method is validated or loaded are read and closed by a WinForms timer.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Agilent.RapidControl.ProcessInterfaces;
using Agilent.RapidControl.UI.MethodInterfaces;
using Agilent.RapidControl.UnifiedControlInterfaces;
using Infragistics.Win.UltraWinGrid;
using Velvivel.IC.RCNet;
using Xunit;
using VirgoMethodUI = Velvivel.IC.RCNet.Virgo.Method.MethodUI;

namespace Velvivel.IC.Tests
{
    /// <summary>
    /// The method jobs as the host drives them: a Virgo method edited in its MethodUI (timetable and pump flow),
    /// processed by its ProcessIF (report), refused when out of range, and the pretreat settings
    /// downloaded to and uploaded from the driver through UnifiedControlIF.
    /// </summary>
    public class MethodJobsTests
    {
        /// <summary>
        /// These flags reach public and private instance members. Field and the reflective calls to
        /// AddRow, RemoveRow, CopyRow, PasteRow and IsMethodValid use them.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        /// <summary>
        /// Timetable entries give their concrete type in this namespace's type attribute, and
        /// Entries reads that attribute.
        /// </summary>
        private static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";

        /// <summary>The Virgo configuration the host hands in: a 930 IC, the instrument type set as autoconfig does.</summary>
        private static string VirgoConfig()
        {
            // The same configuration is passed to the ProcessIF and to the MethodUI so that both
            // check the method against one instrument.
            var config = new ConfigurationObject("config", DeviceControl.DeviceTypeEnum.Virgo) { DeviceID = "0456BB76-84CE-4C24-A33A-A8CE99F9595F" };
            config.Instrument.FirmwareReplyType = "0930.1100";
            // SerializableHelper turns the object into the XML string that SetConfigSettings
            // takes.
            SerializableHelper.GetXml(config, out string xml);
            return xml;
        }

        /// <summary>
        /// Invariant formatting keeps 3.5 as "3.5" under any current culture. The last element is
        /// named after field and holds value.
        /// </summary>
        private static string Entry(string type, double time, string field, object value) => string.Format(CultureInfo.InvariantCulture,
            "<TimetableEntry xsi:type=\"{0}\"><Time>{1}</Time><Parallel>false</Parallel><{2}>{3}</{2}></TimetableEntry>", type, time, field, value);

        /// <summary>The ProcessIF's default method with a timetable of three entries.</summary>
        private static string VirgoMethod(IRCProcessIFMethod process)
        {
            // The method starts as the ProcessIF's default, so every element other than the
            // timetable is one the driver produced itself.
            process.GetDefaultMethodSettings(out string xml);
            XDocument method = XDocument.Parse(xml);
            // Setting Value stores the markup as escaped text, not as child elements. The
            // timetable therefore travels as a string inside the method, and Entries has to parse
            // it a second time.
            method.Root.Element("TimeTableMethod").Value =
                "<FlexCubeMethod ModuleType=\"G4227A\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"><Timetable>"
                + Entry("Wait", 1, "WaitTime", 5) + Entry("EventSet", 2, "Name", "Start") + Entry("Wait", 3.5, "WaitTime", 7.25)
                + "</Timetable><Pump><Flow>1000</Flow><HighPressureLimit>60</HighPressureLimit><LowPressureLimit>0</LowPressureLimit></Pump></FlexCubeMethod>";
            return method.ToString();
        }

        /// <summary>
        /// GetField returns null for an unknown name, so a renamed control makes this throw rather
        /// than return a default.
        /// </summary>
        private static T Field<T>(object owner, string name) => (T)owner.GetType().GetField(name, Any).GetValue(owner);

        /// <summary>
        /// The method is parsed first, and then the text of its TimeTableMethod as a document of
        /// its own. Each entry becomes "type|time", such as "Wait|3.5".
        /// </summary>
        private static string[] Entries(string methodXml) => XDocument.Parse((string)XDocument.Parse(methodXml).Root.Element("TimeTableMethod"))
            .Descendants("TimetableEntry").Select(e => (string)e.Attribute(Xsi + "type") + "|" + (string)e.Element("Time")).ToArray();

        [Fact]
        public void VirgoMethodEditedInMethodUIComesBackWithItsTimetable()
        {
            var process = new Velvivel.IC.RCNet.Virgo.ProcessIF();
            process.SetConfigSettings(VirgoConfig());
            string method = VirgoMethod(process);
            using (var ui = new VirgoMethodUI())
            {
                ((IRCUIMethodBase)ui).SetConfigSettings(VirgoConfig());
                ((IRCUIMethodBase)ui).SetMethodSettings(method);

                // The user changes pump 1's flow.
                Field<TextBox>(ui, "textBoxPump1Flow").Text = 0.8.ToString(CultureInfo.CurrentCulture);

                // Validation comes before GetMethodSettings, as the host calls them. A flow of 0.8
                // lies inside the 0 to 2 mL/min range the UI allows.
                Assert.True(((IRCUIMethodBase)ui).ValidateMethodSettings());
                ((IRCUIMethodBase)ui).GetMethodSettings(out string edited);

                Assert.Equal(new[] { "Wait|1", "EventSet|2", "Wait|3.5" }, Entries(edited));
                // The flow is typed in the current culture's format but comes back written with a
                // dot.
                Assert.Equal("0.8", (string)XDocument.Parse(edited).Root.Element("Pumps").Elements().First().Element("PumpFlow"));

                process.SetMethodSettings(edited);
                process.GetMethodSettings(out string stored);
                // Storing the UI's output in the ProcessIF and reading it back leaves the
                // timetable unchanged.
                Assert.Equal(Entries(edited), Entries(stored));
                // The report's time program has a row per timetable entry: its function and its parameter.
                var rows = XDocument.Parse(process.FormatMethodSettingsXML()).Descendants("Parameter")
                    .Where(p => (string)p.Element("ID") == "Timetable_TimetableEntry_Function").Select(p => (string)p.Element("Value")).ToArray();
                // There is one row for each of the three entries. The second row is the EventSet,
                // whose value ends with its Name.
                Assert.Equal(3, rows.Length);
                Assert.EndsWith("Start", rows[1]);
            }
        }

        [Fact]
        public void VirgoMethodResourceReadsTheMethodLoadedLast()
        {
            var process = new Velvivel.IC.RCNet.Virgo.ProcessIF();
            process.SetConfigSettings(VirgoConfig());
            XDocument method = XDocument.Parse(VirgoMethod(process));
            // RecordingTime is changed before the method is loaded, so the resource can only
            // report 7 if it reads the loaded method.
            method.Root.Element("RecordingTime").Value = "7";
            process.SetMethodSettings(method.ToString());

            ((Agilent.RapidControl.ResourceInterfaces.IRCResourcesProvider)process).GetResourceInterface("method", out var resources);
            // The "method" resource exposes the method's properties by name, and RecordingTime is
            // given as a double.
            resources.GetResourceProperty("RecordingTime", out var time);
            Assert.Equal(7.0, ((Agilent.RapidControl.KeyValueInterfaces.IRCKeyValueDouble)time).Value);
        }

        /// <summary>
        /// Each case names the text box to corrupt, the value to put in it and the exact text the
        /// refusal must show.
        /// </summary>
        [Theory]
        [InlineData("textBoxPostTime", "100000", "Please enter positive time for \"Post time\" in \"Post time\" data windows")]
        [InlineData("textBoxPump1Flow", "25", "Please enter a value between 0~2 mL/min  for 'Flow' in 'Pump 1' zone")]
        public void OutOfRangeValueIsRefusedWithTheCodesMessage(string textBox, string value, string message)
        {
            // This ProcessIF only supplies a default method and is never configured.
            var process = new Velvivel.IC.RCNet.Virgo.ProcessIF();
            using (var ui = new VirgoMethodUI())
            using (var timer = new Timer { Interval = 200 })
            {
                ((IRCUIMethodBase)ui).SetConfigSettings(VirgoConfig());
                ((IRCUIMethodBase)ui).SetMethodSettings(VirgoMethod(process));
                Field<TextBox>(ui, textBox).Text = value;

                // The refusal is a message box; it is read and closed as the user would.
                string shown = null;
                // The handler finds the open box by its type name, reads its private msgbox_text
                // and closes it. This lets ValidateMethodSettings return, which would otherwise
                // wait for a click.
                timer.Tick += (s, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        shown = (string)box.GetType().GetField("msgbox_text", Any).GetValue(box);
                        box.Close();
                    }
                };
                // The timer is started before validation so that it is already ticking when the
                // box opens.
                timer.Start();

                Assert.False(((IRCUIMethodBase)ui).ValidateMethodSettings());
                // shown stays null if no box appeared, so this also checks that a box was shown.
                Assert.Equal(message, shown);
            }
        }

        [Fact]
        public void TimetableEntriesAddedChangedAndDeletedInTheGridReachTheSavedMethodAndItsAuditTrail()
        {
            var process = new Velvivel.IC.RCNet.Virgo.ProcessIF();
            process.SetConfigSettings(VirgoConfig());
            string method = VirgoMethod(process);
            using (var ui = new VirgoMethodUI())
            {
                ((IRCUIMethodBase)ui).SetConfigSettings(VirgoConfig());
                ((IRCUIMethodBase)ui).SetMethodSettings(method);
                // The grid sits two private controls deep: timeTableUI1 holds timeTableUserCtrl1,
                // which holds the grid.
                var editor = Field<UserControl>(Field<UserControl>(ui, "timeTableUI1"), "timeTableUserCtrl1");
                var grid = Field<UltraGrid>(editor, "timeTableUltraGrid");
                // Cell editing goes through the grid's non-public View, which is a DataGridView.
                var view = (DataGridView)typeof(UltraGrid).GetProperty("View", Any).GetValue(grid);

                // Add: a new row (an empty field) becomes the active row; its function is changed to Wait in the
                // Function cell's list.
                editor.GetType().GetMethod("AddRow", Any).Invoke(editor, null);
                // The Function cell is made active before BeginEdit so that the editing control is
                // that cell's list.
                grid.ActiveCell = grid.ActiveRow.Cells["Function"];
                view.BeginEdit(true);
                ((ComboBox)view.EditingControl).SelectedValue = "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.General.Wait";
                // EndEdit commits the selected function to the new row.
                view.EndEdit();

                // Delete: the EventSet row.
                grid.ActiveRow = grid.Rows[1];
                // RemoveRow removes the active row, which is row 1, the EventSet at time 2.
                editor.GetType().GetMethod("RemoveRow", Any).Invoke(editor, null);

                ((IRCUIMethodBase)ui).GetMethodSettings(out string edited);
                // Only Wait entries remain, so the EventSet has gone and the added row has become
                // a Wait.
                Assert.Equal(new[] { "Wait|1", "Wait|2", "Wait|3" }, Entries(edited));

                // The audit trail compares the method as loaded with the edited one and records
                // the new row as Added.
                string audit = process.GetMethodSettingsAuditTrailXML(method, edited);
                Assert.Contains("<Operation>Added</Operation><AuditTrailText>Added new Wait", audit);
            }
        }

        [Fact]
        public void RowsPastedIntoATimetableOneEntryBelowItsLimitStopAtTheLimit()
        {
            var process = new Velvivel.IC.RCNet.Virgo.ProcessIF();
            process.SetConfigSettings(VirgoConfig());
            process.GetDefaultMethodSettings(out string xml);
            XDocument method = XDocument.Parse(xml);
            // 99 entries: one below the 100 a timetable holds.
            method.Root.Element("TimeTableMethod").Value =
                "<FlexCubeMethod ModuleType=\"G4227A\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"><Timetable>"
                + string.Concat(Enumerable.Range(1, 99).Select(i => Entry("Wait", i, "WaitTime", 1)))
                + "</Timetable><Pump><Flow>1000</Flow><HighPressureLimit>60</HighPressureLimit><LowPressureLimit>0</LowPressureLimit></Pump></FlexCubeMethod>";
            using (var ui = new VirgoMethodUI())
            {
                ((IRCUIMethodBase)ui).SetConfigSettings(VirgoConfig());
                ((IRCUIMethodBase)ui).SetMethodSettings(method.ToString());
                var editor = Field<UserControl>(Field<UserControl>(ui, "timeTableUI1"), "timeTableUserCtrl1");
                var grid = Field<UltraGrid>(editor, "timeTableUltraGrid");
                var view = (DataGridView)typeof(UltraGrid).GetProperty("View", Any).GetValue(grid);

                // The user copies the first two rows and pastes them.
                grid.ActiveRow = grid.Rows[0];
                // Two rows are selected in the view to be copied, while the grid's active row
                // stays on the first.
                view.Rows[0].Selected = true;
                view.Rows[1].Selected = true;
                editor.GetType().GetMethod("CopyRow", Any).Invoke(editor, null);
                // Pasting two rows into room for one must stop after the first row.
                editor.GetType().GetMethod("PasteRow", Any).Invoke(editor, null);

                ((IRCUIMethodBase)ui).GetMethodSettings(out string edited);
                // The count is 99 + 1 = 100, not the 101 that pasting both rows would give.
                Assert.Equal(100, Entries(edited).Length);
            }
        }

        [Fact]
        public void PretreatDownloadedToTheDriverIsUploadedAsTheDriverKeepsIt()
        {
            // UnifiedControlIF is looked up by name in the assembly of ConfigurationObject.
            // Passing true makes a missing type throw, and CreateInstance with true also accepts a
            // non-public constructor.
            Type type = typeof(ConfigurationObject).Assembly.GetType("Velvivel.IC.RCNet.UnifiedControlIF", true);
            var control = Activator.CreateInstance(type, true);
            try
            {
                ((IRCUnifiedControlRun)control).SetConfigSettings(1, VirgoConfig());
                var process = new Velvivel.IC.RCNet.Virgo.ProcessIF();
                // The ProcessIF's default pretreatment is what is downloaded. Instrument index 1
                // matches the index given to SetConfigSettings.
                process.GetDefaultPretreatSettings(out string pretreat);

                ((IRCUnifiedControlAutosampler)control).DownloadPretreatSettings(1, pretreat);
                ((IRCUnifiedControlPretreatUpload)control).UploadPretreatSettings(1, out string uploaded);

                // The Virgo driver keeps its own default pretreatment: what comes back is a pretreat the ProcessIF takes.
                Assert.Equal("MethodDataObject", XDocument.Parse(uploaded).Root.Name.LocalName);
                // Loading the upload into the ProcessIF must not fail, and the ProcessIF must then
                // call it consistent.
                process.SetPretreatSettings(uploaded);
                Assert.Equal(EConsistentPretreat.cpConsistent, process.IsConsistentPretreat(uploaded, out _));
            }
            finally
            {
                (control as IDisposable)?.Dispose();
            }
        }

        [Fact]
        public void FlamingoMethodSavedInItsMethodUIWithTheConfiguredRackLoadsAgainWithoutWarnings()
        {
            // An 858 as autoconfig reports it: rack 1, no peristaltic pump (0858.0010), no stirrer.
            var config = new ConfigurationObject("config", DeviceControl.DeviceTypeEnum.Flamingo) { DeviceID = "27C61BC6-86DC-4800-A796-E0DD5B603F7B" };
            config.Instrument.FirmwareReplyType = "0858.0010";
            config.Instrument.RackCode = 1;
            SerializableHelper.GetXml(config, out string configXml);
            // The default method comes from an unconfigured Flamingo ProcessIF.
            new Velvivel.IC.RCNet.Flamingo.ProcessIF().GetDefaultMethodSettings(out string xml);
            XDocument method = XDocument.Parse(xml);
            // The Move entry is written by hand because Entry can only hold one field. It moves to
            // vial 5.
            method.Root.Element("TimeTableMethod").Value = "<FlexCubeMethod ModuleType=\"G4227A\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"><Timetable>"
                + Entry("Wait", 1, "WaitTime", 5) + "<TimetableEntry xsi:type=\"Move\"><Time>3</Time><Parallel>false</Parallel><Vial>5</Vial><ExternalPosition>0</ExternalPosition>"
                + "<Depth>0</Depth><PositionType>1</PositionType><LiftPosition>1</LiftPosition></TimetableEntry></Timetable></FlexCubeMethod>";
            using (var ui = new Velvivel.IC.RCNet.Flamingo.MethodUI())
            using (var timer = new Timer { Interval = 200 })
            {
                // The += collects the text of every box shown during loading, and shown stays null
                // only if none appeared.
                string shown = null;
                timer.Tick += (s, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        shown += (string)box.GetType().GetField("msgbox_text", Any).GetValue(box);
                        box.Close();
                    }
                };
                // The timer starts before the configuration is set, so a box raised at any later
                // step is caught.
                timer.Start();
                ((IRCUIMethodBase)ui).SetConfigSettings(configXml);
                ((IRCUIMethodBase)ui).SetMethodSettings(method.ToString());
                ((IRCUIMethodBase)ui).GetMethodSettings(out string saved);

                // Loaded again, the saved method is checked against the configuration and its modules.
                ((IRCUIMethodBase)ui).SetMethodSettings(saved);
                ((IRCUIMethodBase)ui).GetMethodSettings(out string again);

                // No warning is expected when the saved method is loaded again, and its two
                // entries must come back unchanged.
                Assert.Null(shown);
                Assert.Equal(new[] { "Wait|1", "Move|3" }, Entries(again));
            }
        }

        [Fact]
        public void FlamingoMethodUIWithAClearedRateBoxTakesACheckBoxClickAndStaysInvalid()
        {
            var config = new ConfigurationObject("config", DeviceControl.DeviceTypeEnum.Flamingo) { DeviceID = "27C61BC6-86DC-4800-A796-E0DD5B603F7B" };
            config.Instrument.FirmwareReplyType = "0858.0010";
            config.Instrument.RackCode = 1;
            SerializableHelper.GetXml(config, out string configXml);
            new Velvivel.IC.RCNet.Flamingo.ProcessIF().GetDefaultMethodSettings(out string xml);
            using (var ui = new Velvivel.IC.RCNet.Flamingo.MethodUI())
            {
                ((IRCUIMethodBase)ui).SetConfigSettings(configXml);
                ((IRCUIMethodBase)ui).SetMethodSettings(xml);

                // The user empties the pump rate box, then ticks the stirrer.
                Field<TextBox>(ui, "textBoxPerPumpRate").Text = "";
                // Ticking the box with the rate box empty must not throw.
                Field<CheckBox>(ui, "checkBoxStirrerOn").Checked = true;

                // IsMethodValid is private and is called by reflection. The method stays invalid
                // while the rate box is empty.
                Assert.False((bool)ui.GetType().GetMethod("IsMethodValid", Any).Invoke(ui, null));
            }
        }

        [Fact]
        public void AliasMethodReportHasARowPerTimetableEntry()
        {
            var config = new ConfigurationObject("config", DeviceControl.DeviceTypeEnum.Alias) { DeviceID = "2DABD1D5-BFE6-4227-81A9-27802547EE3E" };
            config.Instrument.FirmwareReplyType = "0889.0020";
            SerializableHelper.GetXml(config, out string configXml);
            var process = new Velvivel.IC.RCNet.Alias.ProcessIF();
            process.SetConfigSettings(configXml);
            process.GetDefaultMethodSettings(out string xml);
            XDocument method = XDocument.Parse(xml);
            // Both entries sit at time 0, each with one field of its own.
            method.Root.Element("TimeTableMethod").Value = "<FlexCubeMethod ModuleType=\"G4227A\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"><Timetable>"
                + Entry("AliasMove", 0, "Depth", 6) + Entry("AliasFullLoopInjection", 0, "RinsingVolume", 10) + "</Timetable></FlexCubeMethod>";
            process.SetMethodSettings(method.ToString());

            // The report's time program: a row per entry, named after its function.
            var rows = XDocument.Parse(process.FormatMethodSettingsXML()).Descendants("Parameter")
                .Where(p => (string)p.Element("ID") == "Timetable_TimetableEntry_Function").Select(p => (string)p.Element("Name")).ToArray();
            // Each row is named after its entry type, spelled out with spaces.
            Assert.Equal(new[] { "Alias Move", "Alias Full Loop Injection" }, rows);
        }

        [Fact]
        public void VirgoGradientProgramReportShowsTheFlowOfEachLine()
        {
            // A 930 IC with a two-pump gradient, and a method whose gradient program has one line at 0.8 mL/min.
            var gradient = new Velvivel.IC.Method.Instruments.Modules.Gradient { NumberOfPumps = 2 };
            // Both pumps are part of the gradient, matching NumberOfPumps of 2.
            gradient.AllPumps.Add(new Velvivel.IC.Method.Instruments.Modules.Pump { IsPartOfGradient = true });
            gradient.AllPumps.Add(new Velvivel.IC.Method.Instruments.Modules.Pump { IsPartOfGradient = true });
            var program = new Velvivel.IC.RCNet.Virgo.Gradient.GradientPumpData { Gradient = gradient };
            // The single line at time 2 mixes eluents A and B as 60 to 40.
            program.TimeTable.Add(new Velvivel.IC.Method.TimeProgram.TimeProgramData.Gradient.GradientLine(gradient, "") { Time = 2, Flow = 0.8f, EluentAPercentage = 60, EluentBPercentage = 40 });
            var config = new ConfigurationObject("config", DeviceControl.DeviceTypeEnum.Virgo) { DeviceID = "0456BB76-84CE-4C24-A33A-A8CE99F9595F" };
            config.Instrument.FirmwareReplyType = "0930.1100";
            // The gradient program's XML is kept in the configuration, and the method gets a copy
            // of it below.
            config.Instrument.GradientPump = program.Xml();
            SerializableHelper.GetXml(config, out string configXml);
            var process = new Velvivel.IC.RCNet.Virgo.ProcessIF();
            process.SetConfigSettings(configXml);
            process.GetDefaultMethodSettings(out string xml);
            XDocument method = XDocument.Parse(xml);
            XElement data = XElement.Parse(program.Xml());
            // The program's root is renamed to GradientData before it goes under the method's
            // GradientPump element.
            data.Name = "GradientData";
            method.Root.Element("GradientPump").Add(data);
            process.SetMethodSettings(method.ToString());

            // The report lists the pump's flow, then the line's.
            var flows = XDocument.Parse(process.FormatMethodSettingsXML()).Descendants("Parameter")
                .Where(p => (string)p.Element("ID") == "Gradient_Flow").Select(p => (string)p.Element("Value")).ToArray();
            // The float 0.8f is expected to be shown as "0.8" in the report.
            Assert.Equal("0.8", flows.Last());
        }
    }
}
