/*
 * Holds one snapshot of an IC module's pump, injector, degasser, column, conductivity, MSM and
 * detector cell status as public members. Clone returns a shallow copy for handing the snapshot
 * on, and because every member is a value type or a string, the copy shares nothing mutable with
 * the original.
 */
namespace Velvivel.IC.RCNet.PlugIn
{
    public class ICModuleStatusObject
    {
        public int Index;
        /// <summary>
        /// ColumnIDOperationTime is the only auto-property here. The MemberwiseClone call in Clone
        /// still copies its hidden backing field, so clones keep the value.
        /// </summary>
        public string ColumnIDOperationTime { get; set; }

        public double PumpGradientInfoFlow;
        public double PumpFlow;
        public double PumpPMinBar;
        public double PumpPMaxBar;
        public double PumpPressureBar;
        public string InjectorState;
        public string DegasserState;
        public string MCSState;
        public string MSMState;
        public string MSMAutoStepState;
        public string ColumnIDName;
        public string ColumnIDComment;
        public string ColumnIDType;
        public string ColumnIDCatNo;
        public string ColumnIDSerial;
        public string ColumnIDInnenDM;
        public string ColumnIDLength;
        public double ColumnIDMaximumPressureBar;
        public string ColumnIDInjectCount;
        public string ColumnIDParticel;
        public double ConductivityDetectorConductivity;
        public int PeristalticMSMRate;
        public string PeristalticMSMState;
        public string PeristalticMSMDirection;
        public double MSMLastStepping;
        public bool PumpIsOn;
        public bool PeristalticPumpIsOn;
        public bool VaDetectorCellIsOn;
        public string VaDetectorCellState;
        public double VaDetectorInfoCharge;
        public double VaDetectorInfoCurrent;
        public double VaDetectorInfoPotential;
        public double VaDetectorInfoTemp;

        public virtual ICModuleStatusObject Clone() => (ICModuleStatusObject)MemberwiseClone();

    }
}
