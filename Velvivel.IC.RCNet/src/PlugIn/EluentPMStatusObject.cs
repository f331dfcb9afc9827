/*
 * Holds one snapshot of an eluent PM status as public fields. The using static import lets
 * MonitoringAction and State use types nested in RunTimeEluentPMStatusHelper. Clone returns a
 * shallow copy.
 */
using static Velvivel.IC.RCNet.PlugIn.RunTimeEluentPMStatusHelper;

namespace Velvivel.IC.RCNet.PlugIn
{
    public class EluentPMStatusObject
    {
        public string DosingDevice;
        public double EluentVolume;
        public double EjectedVolume;
        public EluentPMMonitoringAction MonitoringAction;
        public int Port;
        public int SensorStatus;
        public EluentPMState State;
        public int ProductionMode;

        public virtual EluentPMStatusObject Clone() => (EluentPMStatusObject)MemberwiseClone();
    }
}
