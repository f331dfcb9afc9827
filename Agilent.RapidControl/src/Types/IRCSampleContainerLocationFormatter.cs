namespace Agilent.RapidControl.Types
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Formats and parses sample locations.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsDual), ComVisible(true),
    Guid("4E2666B0-94B9-447E-839B-5F93B6EE1EF9")]
    public interface IRCSampleContainerLocationFormatter
    {
        /// <summary>
        /// Formats a sample location.
        /// </summary>
        /// <param name="address">sample location</param>
        /// <param name="sampleContainerDeviceFormattingInfo">formatting information</param>
        /// <returns>formatted location</returns>
        string Format(IRCSampleLocationIdentifier address, IRCSampleContainerDeviceFormattingInfo sampleContainerDeviceFormattingInfo);

        /// <summary>
        /// Parses a sample location.
        /// </summary>
        /// <param name="addressString">formatted location</param>
        /// <param name="sampleContainerDeviceFormattingInfo">formatting information</param>
        /// <returns>sample location</returns>
        IRCSampleLocationIdentifier Parse(string addressString, IRCSampleContainerDeviceFormattingInfo sampleContainerDeviceFormattingInfo);
    }
}
