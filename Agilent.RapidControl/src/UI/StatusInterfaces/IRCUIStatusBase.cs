namespace Agilent.RapidControl.UI.StatusInterfaces
{
    using System;
    using System.Runtime.InteropServices;
    using Agilent.RapidControl.Types;

    /// <summary>
    /// This interface contains all methods and event declarations that are universal
    /// to the different status dashboards.  Do not implement this interface, rather
    /// implement the interfaces that are derived from this one.
    /// </summary>
    [Guid("341bc13b-94f8-4e59-a0a5-69070737ef8a"), ComVisible(true),
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCUIStatusBase: IRCIFBase, IRCUIStatusBaseEvents
    {
        /// <summary>
        /// Acquisition Configuration
        /// </summary>
        /// <param name="xmlConfigSettings">
        /// Acquisition Configuration Xml from control.
        /// </param>
        /// <remarks>
        ///See <see cref="IRCConfigXmlSchema" />.
        /// </remarks>
        new void SetConfigSettings([In, MarshalAs(UnmanagedType.BStr)] string xmlConfigSettings);

        /// <summary>
        /// Sets the device status Xml.
        /// </summary>
        /// <param name="xmlStatus">
        /// Status Xml
        /// </param>
        /// <remarks>
        ///See <see cref="IRCDeviceStatusXmlSchema" />.
        /// </remarks>
        void SetDeviceStatus([In, MarshalAs(UnmanagedType.BStr)] string xmlStatus);

        /// <summary>
        /// Displays Help.  Inheriting UI for help is recommended over user guide, and
        /// the user guide is recommended over HTML doc.
        /// </summary>
        /// <remarks>
        /// IRCIFBase.Help needs to be called first before this method can be called.
        /// </remarks>
        void ShowHelp();
    }
}
