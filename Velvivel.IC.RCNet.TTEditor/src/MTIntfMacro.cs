using System;

namespace Velvivel.IC.RCNet.TTEditor
{
    public enum LANConfigEnum
    {
        IsCap = 0x00,
        NoLan = 0x01
    }

    public delegate void PrepareBoTypeSwitchPrecedureEventHandler();

    public enum UnitEnum
    {
        Undefined = 0x00,
        NoUnit = 0x01,
        Time_h = 0x02,
        Time_m = 0x03,
        Time_s = 0x04,
        Time_ms = 0x05,
        Time_mus = 0x06,
        Pressure_mbar = 0x07,
        Pressure_bar = 0x08,
        Pressure_psi = 0x09,
        Volume_l = 0x0A,
        Volume_ml = 0x0B,
        Volume_mul = 0x0C,
        Flow_ml_min = 0x0D,
        Flow_mul_min = 0x0E,
        FlowRamp_ml_min2 = 0x0F,
        Percent = 0x10,
        Compress_1_bar = 0x11,
        Temperature_C = 0x12,
        Wavelength_nm = 0x13,
        Absorbance_mAU = 0x14,
        Absorbance_AU = 0x15,
        Luminescence_LU = 0x16,
        RefractiveIndex_nRIU = 0x17,
        Counts = 0x18,
        Length_cm = 0x19,
        Length_mm = 0x1A,
        Length_mum = 0x1B,
        Pressure_kPa = 0x1C,
        Voltage_V = 0x1D,
        Voltage_mV = 0x1E,
        Current_A = 0x1F,
        Current_mA = 0x20,
        Current_muA = 0x21,
        Voltage_KV = 0x22,
        Power_W = 0x23,
        Power_mW = 0x24,
        Pressure_MPa = 0x25,
        Viscosity_cP = 0x26,
        Molarity_mM = 0x27,
        Volume_nl = 0x28,
        Flow_nl_min = 0x29,
        Angstrom = 0x2A,
        Compress_1_GPa = 0x2B,
        Absorbance_mAU_cm = 0x2C,
        Frequency_Hz = 0x2D
    }

    public enum OperationEnum
    {
        Added = 0x00,
        Deleted = 0x01,
        Changed = 0x02,
        Moved = 0x03
    }

    public enum TextAlignment
    {
        Left = 0x00,
        Right = 0x01
    }

    public enum ResolutionEnum
    {
        Consistent = 0x00,
        AutomaticallyResolvable = 0x01,
        ManualResolutionRecommended = 0x02,
        ManualResolutionRequired = 0x03
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
    [System.SerializableAttribute()]
    public enum SerializerExpectedTracesPropertiesTraceRampType
    {
        RampUp = 0x00,
        StepUp = 0x01
    }

    public enum SpectrumTypeEnum
    {
        Spectrum2D = 0x00,
        Spectrum3D = 0x01
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
    [System.SerializableAttribute()]
    public enum LicopTypeEnum
    {
        /// <remarks/>
        ComLicop = 0x00,
        
        /// <remarks/>
        DotNetLicop = 0x01
    }

    public delegate void ObjectChangedSuspendedEventHandler();
    public delegate void ObjectChangedResumedEventHandler();
    public enum SchemaResolutionCheckEnum
    {
        Consistent = 0x00,
        Resolvable = 0x01,
        NotResolvable = 0x02
    }
}
