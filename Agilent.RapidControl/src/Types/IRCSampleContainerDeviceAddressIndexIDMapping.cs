namespace Agilent.RapidControl.Types
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Sample container device address with an index.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsDual), ComVisible(true),
    Guid("0D301FEF-4ED5-416B-A7A0-1DE251B14D74")]
    public interface IRCSampleContainerDeviceAddressIndexIDMapping : IRCSampleContainerDeviceAddress
    {
        /// <summary>
        /// Index.
        /// </summary>
        uint Index {get;}
    }
}
