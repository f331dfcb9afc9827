namespace Velvivel.IC.RCNet.TTEditor.DriverBaseBO
{
    /// <summary>
    /// Interface for components that support help.
    /// </summary>
    public interface IComponentWithHelp
    {
        /// <summary>
        /// Gets a value indicating whether fetching help is supported.
        /// </summary>
        /// <value>
        /// <c>true</c> if fetching help is supported; otherwise, <c>false</c>.
        /// </value>
        bool HelpSupported { get; }

        /// <summary>
        /// Sets the help file and the page shown by default when help is requested for this
        /// component.
        /// </summary>
        void SetHelpInfo(string helpFile, string defaultHelpPage);
            
        /// <summary>
        /// Show help.
        /// </summary>
        void ShowHelp();
    }
}
