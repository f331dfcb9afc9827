namespace Agilent.RapidControl.Types
{
    using System.Runtime.InteropServices;
    /// <summary>
    /// The settings of a UI have been modified.
    /// </summary>
    [ComVisible(false)]
    public delegate void DirtyEventHandler();
}
