/*
 * Holds one snapshot of a Flamingo module's pump, stirrer, arm, lift and rack status as public
 * fields. Clone returns a shallow copy, and because every field is a value type or an immutable
 * string, the copy can be changed without touching the original.
 */
namespace Velvivel.IC.RCNet.PlugIn
{
    public class FlamingoModuleStatusObject
    {
        public int Index;

        public int PeristalticPumpRate;
        public string PeristalticPumpState;
        public string PeristalticPumpDirection;
        public int StirrerRate;
        public string StirrerState;
        public string StirrerDirection;
        public string StirrerOnOffState;
        public string RackType;
        public string PeristalticPumpOnOffState;
        public bool PeristalticPumpIsOn;
        public bool ManualControlIsExecuted;
        public bool StirrerIsOn;
        public int ArmPosition;
        public int LiftPosition;
        public string RackPosition;
        public string RackName;
        public int Status;

        public virtual FlamingoModuleStatusObject Clone() => (FlamingoModuleStatusObject)MemberwiseClone();
    }
}
