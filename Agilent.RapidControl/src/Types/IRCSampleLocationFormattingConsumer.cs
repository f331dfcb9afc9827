namespace Agilent.RapidControl.Types
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Consumer of a sample location formatter.
    /// </summary>
    [ComVisible(true), Guid("D5F1EE62-C38A-4168-912F-F33A89616E99"),
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCSampleLocationFormattingConsumer
    {
        /// <summary>
        /// Sets the formatter to use.
        /// </summary>
        /// <param name="formatter">the formatter</param>
        void SetSampleContainerLocationFormatter(IRCSampleContainerLocationFormatter formatter);
    }
}
