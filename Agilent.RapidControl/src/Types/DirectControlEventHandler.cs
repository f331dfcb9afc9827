namespace Agilent.RapidControl.Types
{
    using System.Runtime.InteropServices;
    /// <summary>
    /// A direct control command to be sent to the instrument immediately.
    /// </summary>
    /// <param name="xmlData">CP_DATA_XML</param>
    [ComVisible(false)]
    public delegate void DirectControlEventHandler(string xmlData);
}
