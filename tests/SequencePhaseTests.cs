/*
 * Checks that a UnifiedControlIF holding one Virgo configuration enforces the order of the
 * sequence phases. Initializing the post-sequence phase and performing the pre-sequence phase both
 * throw RCFatalException until the pre-sequence phase is initialized. After that, pre and post
 * phases each initialize and perform in turn. The control is disposed in finally, even when an
 * assertion fails.
 */
using System;
using Agilent.RapidControl.Types;
using Agilent.RapidControl.UnifiedControlInterfaces;
using Velvivel.IC.RCNet;
using Xunit;

namespace Velvivel.IC.Tests
{
    /// <summary>The pre- and post-sequence phases through the UnifiedControlIF the host creates, with a Virgo driver configured.</summary>
    public class SequencePhaseTests
    {
        [Fact]
        public void PostSequencePhaseIsRefusedUntilThePreSequencePhaseHasRun()
        {
            IRCUnifiedControlRun control = Answer.UnifiedControl();
            try
            {
                var config = new ConfigurationObject("config", DeviceControl.DeviceTypeEnum.Virgo) { DeviceID = "0456BB76-84CE-4C24-A33A-A8CE99F9595F" };
                config.Instrument.FirmwareReplyType = "0930.1100";
                SerializableHelper.GetXml(config, out string xml);
                // The configuration sits in device slot 1.
                control.SetConfigSettings(1, xml);
                // Both phase interfaces are casts of the same control, so they share its phase
                // state.
                var pre = (IRCUnifiedControlPreSequencePhase)control;
                var post = (IRCUnifiedControlPostSequencePhase)control;

                // Only this refusal has its message text checked.
                Assert.Equal("illegal call sequence.", Assert.Throws<RCFatalException>(() => post.InitializeDeviceForPostSequencePhase()).Message);
                Assert.Throws<RCFatalException>(() => pre.PerformPreSequencePhase());
                pre.InitializeDeviceForPreSequencePhase();
                Assert.True(pre.IsDeviceInitializedForPreSequencePhase());
                pre.PerformPreSequencePhase();
                Assert.True(pre.IsPreSequencePhaseComplete());
                // Accepted now, because the pre-sequence phase has completed.
                post.InitializeDeviceForPostSequencePhase();
                post.PerformPostSequencePhase();
                Assert.True(post.IsPostSequencePhaseComplete());
            }
            finally
            {
                (control as IDisposable)?.Dispose();
            }
        }
    }
}
