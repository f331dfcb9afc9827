using System;
using Velvivel.IC.Lumen.Utility;
using Velvivel.IC.Lumen.Functions;
using Velvivel.IC.Lumen.Data;

namespace Velvivel.IC.Lumen.Data
{
    /// <summary>
    /// Used for handling received data.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void SpectrumReceivedEventHandler(Object sender, SpectrumReceivedEventArgs e);
}
