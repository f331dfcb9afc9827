namespace Agilent.RapidControl.Types
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Row and column address in a sample container.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsDual), ComVisible(true),
    Guid("6B6D8957-4326-492B-8F35-E07A985201DB")]
    public interface IRCRowColumnSampleContainerAddress : IRCSampleContainerAddress
    {
        /// <summary>
        /// Row.
        /// </summary>
        uint Row {get;}

        /// <summary>
        /// Column.
        /// </summary>
        uint Column {get;}
    }
}
