namespace Agilent.RapidControl.UI.DashboardPlugInInterfaces
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Visible panes of a plug-in area.
    /// </summary>
    [ComVisible(false)]
    public enum PluginAreaVisibilityEnum
    {
        /// <summary>
        /// Only the upper pane is visible.
        /// </summary>
        UpperPaneVisibleOnly = 0,

        /// <summary>
        /// Only the lower pane is visible.
        /// </summary>
        LowerPaneVisibleOnly = 1,

        /// <summary>
        /// Both panes are visible.
        /// </summary>
        UpperAndLowerPaneVisible = 2,

        // Further names the drivers (012) use.
        Attributes = 3,
        Status = 4
    }
}
