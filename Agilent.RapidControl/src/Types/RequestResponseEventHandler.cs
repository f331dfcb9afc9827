namespace Agilent.RapidControl.Types
{
    using System.Runtime.InteropServices;
    /// <summary>
    ///All UI interface events use unified signatures to ensure reuse in unified tray.
    /// </summary>
    /// <param name="xmlData">CP_DATA_XML</param>
    [ComVisible(false)]
    public delegate void RequestResponseEventHandler(string xmlData);
}
