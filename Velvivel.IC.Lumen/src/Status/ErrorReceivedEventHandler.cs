using Velvivel.IC.Lumen.Utility;

namespace Velvivel.IC.Lumen.Status
{
    /// <summary>
    /// Used for handling data that has been received and checked.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e">Error event parameters</param>
    public delegate void ErrorReceivedEventHandler(object sender, ErrorEventArgs e);
}
