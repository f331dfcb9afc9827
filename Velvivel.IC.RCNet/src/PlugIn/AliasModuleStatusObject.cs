/*
 * Holds one snapshot of an alias module's rack, cooling, wash, compressor and position status as
 * public fields. Clone makes a shallow copy, and because every field is a value type or an
 * immutable string, the copy shares no mutable state.
 */
namespace Velvivel.IC.RCNet.PlugIn
{
    public class AliasModuleStatusObject
    {
        public int Index;

        public string RackLeftType;
        public string RackRightType;
        public bool CoolingAvailable;
        public bool CoolingIsOn;
        public bool WashInProgress;
        public bool CompressorIsOn;
        public bool ManualControlIsExecuted;
        public string RackPosition;
        public string InjectorPosition;
        public string NeedlePosition;
        public string SyringePosition;
        public int CoolingSetPoint;
        public float CoolingTemperature;
        public int Status;

        public virtual AliasModuleStatusObject Clone() => (AliasModuleStatusObject)MemberwiseClone();
    }
}
