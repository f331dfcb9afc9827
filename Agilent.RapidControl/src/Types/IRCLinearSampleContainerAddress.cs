namespace Agilent.RapidControl.Types
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Address in a linear sample container.
    /// </summary>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsDual),
    Guid("5A7D7511-2A93-4EBD-AA7B-CC875BED2115")]
    public interface IRCLinearSampleContainerAddress : IRCSampleContainerAddress
    {
        /// <summary>
        /// Sample address.
        /// </summary>
        uint SampleAddress {get;}
    }
}
