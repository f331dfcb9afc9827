namespace Velvivel.IC.Lumen.Status
{
    /// <summary>
    /// The possible measurement modes.
    /// </summary>
    public enum MeasureMode { ModeNone = 0, Mode4L = 1, Mode100L = 2, ModeDAD = 3, ModeAbs = 4 }
}
