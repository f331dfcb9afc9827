using Velvivel.IC.RCNet.TTEditor;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig;
using Xunit;

namespace Velvivel.IC.Tests
{
    /// <summary>
    /// The audit trail of a driver method (013 AuditTrailHelper, called by the drivers with their
    /// plain method objects): only the values that changed give an entry.
    /// </summary>
    public class AuditTrailTests
    {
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
    }
}
