using System;
using System.Runtime.InteropServices;

using Agilent.RapidControl.Types;

namespace Agilent.RapidControl.ConfigInterfaces
{
    /// <summary>
    /// Allows a control module to report its configurable recoverable errors.
    /// </summary>
    [ComVisible(true)]
    [Guid("7D190E49-1FF2-41AF-AE66-9B494A4CCE98"),
        InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCConfigRecoverableErrors
    {
        /// <summary>
        /// Returns an array of recoverable errors that can be configured to perform system behaviors.
        /// </summary>
        /// <returns></returns>
        IRCRecoverableError[] GetRecoverableErrors();
    }

    /// <summary>
    /// Defines the properties of a configurable recoverable error.
    /// </summary>
    [ComVisible(true)]
    [Guid("23C2CFF7-CC01-4239-98CD-7A79140900A3"), 
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCRecoverableError
    {
        /// <summary>
        /// An identifier of the recoverable error.
        /// </summary>
        string ID
        {
            // Serves as the key that ties this error to a configured behavior, so it should stay
            // stable across runs.
            get;
        }
        /// <summary>
        /// The name of the recoverable error.
        /// </summary>
        string Name
        {
            // Name and Description are text for display only; the system does not match on them.
            get;
        }
        /// <summary>
        /// A description of the recoverable error.
        /// </summary>
        string Description
        {
            // May be shown to the user when choosing a reaction, so it should say what happens in
            // the device.
            get;
        }
        /// <summary>
        /// Returns an array of possible system behaviors that the recoverable error can be reconfigured to.
        /// </summary>
        ConfigurableErrorReaction[] PossibleReactions
        {
            // The choices offered for this error are limited to this list; an empty array leaves
            // nothing to reconfigure.
            get;
        }
        /// <summary>
        /// Returns the default reaction of the recoverable error.
        /// </summary>
        ConfigurableErrorReaction DefaultReaction
        {
            // Should be one of the values in PossibleReactions so that the default is also a
            // choice the user can pick.
            get;
        }
    }
}
