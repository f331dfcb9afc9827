/*
 * Syringe fill settings, with the same port and speed pair as eject.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias.Syringe
{
    internal interface ITTAliasFill
    {
        int SyringePort { get; set; }

        int SyringeSpeed { get; set; }
    }
}
