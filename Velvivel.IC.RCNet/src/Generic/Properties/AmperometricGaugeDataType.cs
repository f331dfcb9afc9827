namespace Velvivel.IC.RCNet.Generic.Properties
{
    /// <summary>
    /// Quantity an amperometric detector gauge shows: the cell current (nA) or the charge (nC).
    /// </summary>
    public enum AmperometricGaugeDataType
    {
        Current,
        Charge
    }
}
