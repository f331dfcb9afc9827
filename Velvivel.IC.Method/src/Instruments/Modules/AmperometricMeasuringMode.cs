namespace Velvivel.IC.Method.Instruments.Modules
{
    /// <summary>
    /// How the amperometric detector measures: DC (constant potential), PAD or IPAD (pulsed).
    /// </summary>
    public enum AmperometricMeasuringMode
    {
        DC,
        PAD,
        IPAD
    }
}
