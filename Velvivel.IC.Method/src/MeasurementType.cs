namespace Velvivel.IC.Method
{
    /// <summary>
    /// Kind of value a data point or channel carries. Signal IDs write the number of the type as
    /// their first digit (ConfigurationObject.GetInfoFromSignalID reads one character), so the types
    /// used in signal IDs come first and stay below 10.
    /// </summary>
    public enum MeasurementType
    {
        Conductivity,
        NormAqc,
        Charge,
        Integrated,
        Pressure,
        Voltage,
        DAD,
        Spectrum,
        Current,
        Potential,
        Temperature,
        Absorbance,
        AbsorbanceDetector,
        UvVis,
        Conductance,
        OpticalCurrent,
        BackPressure,
        UPressure,
        PressurePump1,
        PeristalticPumpPressure,
        HPGP1,
        ColumnHeaterTemperature,
        ColumnHeaterRuntime,
        VACurrent,
        VAPotentialU,
        Action,
        AUC,
        Generic,
        Device,
        ChannelSignalDataForApi,
        OffsetChannelSignalData,
        Other,
        Unknown
    }
}
