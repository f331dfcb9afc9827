namespace Agilent.RapidControl.Types
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Maps a location ID to an index.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsDual), ComVisible(true),
    Guid("38650164-2F78-47DC-8895-32F5904D6666")]
    public interface IRCLocationID2IndexMapping
    {
        /// <summary>
        /// Index.
        /// </summary>
        uint Index {get;}

        /// <summary>
        /// Location ID.
        /// </summary>
        string LocationID {get;}
    }
}
