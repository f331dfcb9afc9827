namespace Agilent.RapidControl.UI.PretreatInterfaces
{
    using System;
    using System.Runtime.InteropServices;
    using Agilent.RapidControl.Types;

    /// <summary>
    /// This interface contains all methods and event declarations that are universal
    /// to the different pretreatment UIs.  Do not implement this interface, rather
    /// implement the interfaces that are derived from this one.
    /// </summary>
    [Guid("240a5280-1815-4dea-8376-212020f3ab51"), ComVisible(true),
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCUIPretreatBase: IRCIFBase, IRCUIPretreatBaseEvents
    {
        /// <summary>
        /// Pretreatment Configuration.
        /// </summary>
        /// <param name="xmlConfigSettings">
        /// Pretreatment Configuration.
        /// </param>
        /// <remarks>
        /// Call this method after the UI is created, but before showing the UI.
        /// </remarks>
        void SetConfigSettings([In, MarshalAs(UnmanagedType.BStr)] string xmlConfigSettings);

        /// <summary>
        /// Pretreatment Settings Xml.
        /// </summary>
        /// <param name="xmlPretreatSettings">
        /// Pretreatment Settings Xml.
        /// </param>
        void SetPretreatSettings([In, MarshalAs(UnmanagedType.BStr)] string xmlPretreatSettings);

        /// <summary>
        /// Pretreatment Settings XML.
        /// </summary>
        /// <param name="xmlPretreatSettings">
        /// Pretreatment Settings Xml.
        /// </param>
        void GetPretreatSettings([Out, MarshalAs(UnmanagedType.BStr)] out string xmlPretreatSettings);

        /// <summary>
        /// This validation is done by a UI button, but can be called directly by
        /// the control interface.
        /// </summary>
        /// <returns>
        /// True if successful, false if not.
        /// </returns>
        bool ValidatePretreatSettings();

        /// <summary>
        /// Displays Help.  Inheriting UI for help is recommended over user guide, and
        /// the user guide is recommended over HTML doc.
        /// </summary>
        void ShowHelp();
    }
}
