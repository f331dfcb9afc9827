namespace Velvivel.IC.RCNet.Virgo.Method
{
    /// <summary>
    /// Cell of the amperometric (VA) detector. The values are those of the method's
    /// AmperometricCellState and of direct command parameter 4000.
    /// </summary>
    public enum CellState
    {
        Off = 0,
        On = 1
    }
}
