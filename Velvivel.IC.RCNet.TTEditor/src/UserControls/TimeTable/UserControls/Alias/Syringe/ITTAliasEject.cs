/*
 * Syringe eject settings, holding only the syringe port and speed.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias.Syringe
{
    internal interface ITTAliasEject
    {
        int SyringePort { get; set; }

        int SyringeSpeed { get; set; }
    }
}
