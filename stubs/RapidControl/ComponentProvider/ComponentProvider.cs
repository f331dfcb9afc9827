// Stand-in for the host's RapidControl API (Agilent.RapidControl.ComponentProvider): the base of the components a
// driver provides to the host for all its devices (status dashboard plug-in providers), and the run time change
// they report.
using System;
using Agilent.RapidControl.Types;
using Agilent.RapidControl.UI.PlugInProviderInterfaces;

namespace Agilent.RapidControl.ComponentProvider
{
    public interface IRCComponentProviderBaseEvents
    {
        event UnifiedDriverRequestEventHandler DriverRequest;

        event UnifiedLogEntryEventHandler LogEntry;
    }

    public interface IRCComponentProviderBase
    {
        void BeginConfiguration();

        void SetConfigSettings(int deviceId, string xmlConfigSettings);

        void UpdateConfigSettings(int deviceId, string xmlConfigSettings);

        void EndConfiguration();
    }

    public class RuntimeChangedEventArgs : EventArgs
    {
        public RuntimeChangedEventArgs(RuntimeStateEnum runtimeState, TimeToCompleteModeEnum timeToCompleteMode, double runtime, double elapsedRuntime, string tooltip)
        {
            RuntimeState = runtimeState;
            TimeToCompleteMode = timeToCompleteMode;
            Runtime = runtime;
            ElapsedRuntime = elapsedRuntime;
            Tooltip = tooltip;
        }

        public RuntimeStateEnum RuntimeState { get; }

        public TimeToCompleteModeEnum TimeToCompleteMode { get; }

        public double Runtime { get; }

        public double ElapsedRuntime { get; }

        public string Tooltip { get; }
    }
}
