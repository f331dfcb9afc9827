namespace Agilent.RapidControl.Types
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// This interface is used to describe a setting of how SmartController should
    /// react to the error identified by the ID property if errors occur while 
    /// executing the sequence.
    /// </summary>
    [ComVisible(true)]
    [Guid("8bc97349-c14e-49b6-a078-76a61423fbaa")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCRecoverableErrorBehavior
    {
        /// <summary>
        /// This is the identifier for a particular ConfigurableErrorBehavior
        /// CP_ERROR_ID
        /// </summary>
        string ID {get;}

        /// <summary>
        /// Reaction, one of ConfigurableErrorReaction
        /// </summary>
        ConfigurableErrorReaction Reaction {get;}
    }
}
