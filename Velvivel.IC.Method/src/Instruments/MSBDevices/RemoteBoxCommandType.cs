namespace Velvivel.IC.Method.Instruments.MSBDevices
{
    /// <summary>
    /// The remote box command a method entry uses: wait for input lines, or set output lines.
    /// </summary>
    public enum RemoteBoxCommandType
    {
        ScanLines,
        SetLines
    }
}
