namespace Velvivel.IC.Method.Instruments.MSBDevices
{
    /// <summary>
    /// Marks the settings classes of a device on the MSB (dosing units, remote boxes).
    /// </summary>
    public interface IMSBDevice
    {
    }
}
