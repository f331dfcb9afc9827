namespace Agilent.RapidControl.UI.MethodInterfaces
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Method UI with modify state.
    /// </summary>
    [Guid("7F4E5D9D-E95C-4a6d-9703-B55A49655BF6"), ComVisible(true),
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCUIMethodModifyState : IRCUIMethodBase, IRCUIMethodBaseEvents, IRCUIMethodModifyStateEvents, IRCIFBase
    {
        /// <summary>
        /// Check if the method has been changed.
        /// </summary>
        /// <returns>true if changed.</returns>
        bool IsDirty();

        /// <summary>
        /// Set the readonly mode.
        /// </summary>
        /// <param name="readOnly">true to put ui in readonly mode</param>
        void SetReadOnlyMode(bool readOnly);
    }
}
