namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias.Wash
{
    /// <summary>
    /// The wash step has no parameters of its own, only the time and parallel flag of every entry.
    /// </summary>
    internal interface ITTAliasWash
    {
    }
}
