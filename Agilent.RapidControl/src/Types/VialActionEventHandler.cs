namespace Agilent.RapidControl.Types
{
    using System;
    using System.Runtime.InteropServices;
    /// <summary>
    /// A vial action in the tray UI.
    /// </summary>
    /// <param name="strVial">vial</param>
    /// <param name="Action">action</param>
    [ComVisible(false)]
    [Obsolete("The TrayUI interfaces have been depreciated.")]
    public delegate void VialActionEventHandler(string strVial, ERCVialActions Action);
}
