/*
 * Holds one snapshot of a dosing unit's signals, serial number, volumes, rate, cock and piston
 * positions and status codes as public fields. The alias names the ManualControlUI
 * DosinoDataSource type, whose nested ControlModeEnum types DosinoControlMode. Clone returns a
 * shallow copy.
 */
using Velvivel.IC.RCNet.Generic.ManualControlUI.DataSource;
using DosinoDataSource = Velvivel.IC.RCNet.Generic.ManualControlUI.DataSource.DosinoDataSource;

namespace Velvivel.IC.RCNet.PlugIn
{
    public class MSBStatusObject
    {
        public int Index;
        public string InputSignal;
        public string OutputSignal;
        public string SerialNumber;
        public string CylinderVolume;
        public double DosedVolume;
        public double DosingRate;
        public string CockPosition;
        public int PistonPosition;
        public int DosinoStatus;
        public int DosinoDoseInGradientStatus;
        public int DosinoRegenerationStatus;
        public DosinoDataSource.ControlModeEnum DosinoControlMode;

        public virtual MSBStatusObject Clone() => (MSBStatusObject)MemberwiseClone();
    }
}
