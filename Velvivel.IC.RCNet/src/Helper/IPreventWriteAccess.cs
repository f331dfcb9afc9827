namespace Velvivel.IC.RCNet.Helper
{
    /// <summary>
    /// Marks a helper whose values are read-only: its setters throw instead of changing them.
    /// </summary>
    internal interface IPreventWriteAccess
    {
    }
}
