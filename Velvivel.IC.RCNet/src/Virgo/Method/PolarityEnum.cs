namespace Velvivel.IC.RCNet.Virgo.Method
{
    /// <summary>
    /// Polarity of a conductivity detector. The value is the index in the polarity combo box and
    /// the number stored in ConductivityDetectorDataObject.Polarity: "+" first, then "-".
    /// </summary>
    public enum PolarityEnum
    {
        Positive = 0,
        Negative = 1
    }
}
