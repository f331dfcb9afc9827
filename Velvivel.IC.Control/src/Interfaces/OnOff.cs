using System.Runtime.InteropServices;

namespace Velvivel.IC.Control.Interfaces
{
    /// <summary>
    /// Switch state passed to the module on/off commands; Off is 0 and On is 1.
    /// </summary>
    [ComVisible(true)]
    public enum OnOff
    {
        Off,
        On
    }
}
