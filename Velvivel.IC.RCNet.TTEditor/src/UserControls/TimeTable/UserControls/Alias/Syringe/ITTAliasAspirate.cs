/*
 * Syringe aspirate settings: port, speed, volume and a VolumeInput selector, each an int.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias.Syringe
{
    internal interface ITTAliasAspirate
    {
        int SyringePort { get; set; }

        int SyringeSpeed { get; set; }

        int Volume { get; set; }

        int VolumeInput { get; set; }
    }
}
