namespace Velvivel.IC.RCNet.Helper
{
    /// <summary>
    /// How a time program dialog opens: New starts from a fresh default table, Edit shows the
    /// table it was given.
    /// </summary>
    public enum EditMode
    {
        New,
        Edit
    }
}
