namespace Agilent.RapidControl.Types
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Formatting information that maps indices to location IDs.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsDual), ComVisible(true),
    Guid("F2FF39FB-0F3B-4B2B-AD9B-AFE1BD8C6CC1")]
    public interface IRCSampleContainerIndex2IDFormattingInfo : IRCSampleContainerDeviceFormattingInfo
    {
        /// <summary>
        /// Location ID to index mappings.
        /// </summary>
        IRCLocationID2IndexMapping[] LocationID2IndexMapping {get;}
    }
}
