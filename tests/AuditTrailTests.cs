/*
 * Checks two ways of building an audit trail. CompareObjects gets two instances of a plain class
 * where one of the two properties differs, and must give exactly one Changed entry that holds the
 * old and new value. TimeTableUI.CreateAuditTrail gets two method XML strings that differ by one
 * timetable entry, and must give exactly one Deleted entry.
 */
using Velvivel.IC.RCNet.TTEditor;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig;
using Xunit;

namespace Velvivel.IC.Tests
{
    /// <summary>
    /// The audit trail of a driver method (Velvivel.IC.RCNet.TTEditor's AuditTrailHelper, called by the drivers with their
    /// plain method objects): only the values that changed give an entry.
    /// </summary>
    public class AuditTrailTests
    {
        /// <summary>
        /// Name stays the same in both instances, so only Temperature can produce an entry.
        /// </summary>
        public class PlainMethod
        {
            public int Temperature { get; set; }

            public string Name { get; set; }
        }

        [Fact]
        public void ChangedValueOfPlainMethodGivesOneChangedEntry()
        {
            var entries = AuditTrailHelper.CompareObjects(
                new PlainMethod { Temperature = 35, Name = "A" },
                new PlainMethod { Temperature = 40, Name = "A" });

            var entry = Assert.Single(entries);
            Assert.Equal("Temperature", entry.ID);
            Assert.Equal(OperationEnum.Changed, entry.Operation);
            Assert.Equal(35, entry.OldObject);
            Assert.Equal(40, entry.NewObject);
        }

        [Fact]
        public void DeletedTimetableEntryGivesARemovedLine()
        {
            // Both documents share this head and the tail, so the Wait entry is their only
            // difference.
            const string head = "<FlexCubeMethod ModuleType=\"G4227A\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"><Timetable>";
            const string wait = "<TimetableEntry xsi:type=\"Wait\"><Time>1</Time><Parallel>false</Parallel><WaitTime>5</WaitTime></TimetableEntry>";
            const string tail = "</Timetable><Pump><Flow>1000</Flow><HighPressureLimit>60</HighPressureLimit><LowPressureLimit>0</LowPressureLimit></Pump></FlexCubeMethod>";

            using (var ui = new TimeTableUI())
            {
                // The old XML holds the Wait entry and the new one lacks it, so the trail should
                // record one removal.
                var trail = ui.CreateAuditTrail(TimeTableUI.DeviceType.Virgo, head + wait + tail, head + tail);

                var entry = Assert.Single(trail.Entries);
                Assert.Equal(OperationEnum.Deleted, entry.Operation);
                Assert.StartsWith("Removed entry", entry.AuditTrailText);
            }
        }
    }
}
