namespace IC.SampleCenter
{
    /// <summary>
    /// Why the connection to the sample center changed.
    /// </summary>
    public enum Reason
    {
        SUCCESS,
        GENERAL_IO_ERROR,
        DeviceNotResponding,
        Disconnected
    }

    /// <summary>
    /// Connection changes of the PFC link (PfcAccessor).
    /// </summary>
    public delegate void ScConnectionChangedHandler(ScConnectionChangedEventArgs e);
}
