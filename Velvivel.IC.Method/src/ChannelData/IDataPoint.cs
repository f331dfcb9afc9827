namespace Velvivel.IC.Method.ChannelData
{
    /// <summary>
    /// One measured value of a channel: its kind, the instrument time stamp and the value.
    /// </summary>
    public interface IDataPoint
    {
        MeasurementType MeasurementType { get; set; }

        long Time { get; set; }

        float Value { get; set; }
    }
}
