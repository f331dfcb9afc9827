namespace Agilent.RapidControl.UI.PretreatInterfaces
{
    using System.Runtime.InteropServices;
    using Agilent.RapidControl.Types;
    
    /// <summary>
    /// This interface is used to enable access to the IRCUIPretreatBase interface,
    /// with events to allow firing of direct control and request response commands
    /// to the control interface for execution against the instrument.
    /// </summary>
    /// <remarks>
    /// <para>
    /// <i>Implementation Requirement:</i> A PretreatControl UI must support the Help and 
    /// ShowHelp methods.
    /// </para>
    /// <para>
    /// All methods that take a string as a parameter are typically XML assuming that there is a
    /// schema defined by the respective method interfaces.
    /// </para>
    /// </remarks>
    [Guid("65f3e7d1-f2ed-4b68-9c12-80d994cabd13"), ComVisible(true),
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCUIPretreatControl: IRCUIPretreatBase, IRCUIPretreatBaseEvents, IRCUIPretreatControlEvents
    {
        /// <summary>
        /// Specifies the status that the runtime window will display after
        /// the control has been generated.
        /// </summary>
        /// <param name="xmlStatus">results from a request response</param>
        /// <returns>
        /// Indicates whether or not the status was fully processed.
        /// This is intended to be used in the runtime phase.  If the
        /// tray or configuration interface attempts to display runtime
        /// status, and the control doesn't fully process it, this
        /// interface would want to return false.
        /// </returns>
        bool SetDeviceStatus([In, MarshalAs(UnmanagedType.BStr)]string xmlStatus);
        
        /// <summary>
        /// Returns the results of a Request Response from the Control Interface.
        /// </summary>
        /// <param name="xmlResponse">
        /// Attribute is "Results" which contains data returning from
        /// the instrument
        /// </param>
        void ReturnedRequestResponse([In, MarshalAs(UnmanagedType.BStr)]string xmlResponse);
    }
}
