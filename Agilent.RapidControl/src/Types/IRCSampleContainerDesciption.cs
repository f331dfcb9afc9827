namespace Agilent.RapidControl.Types
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Description of a sample container.
    /// </summary>
    [ComVisible(true), Guid("853E2374-C85B-4768-822C-0373AAA13251"),
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCSampleContainerDesciption
    {
        /// <summary>
        /// Container ID.
        /// </summary>
        string ContainerID {get;}
    }
}
