/*
 * Syringe dispense settings: port, speed and volume, as for aspirate but without VolumeInput.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias.Syringe
{
    internal interface ITTAliasDispense
    {
        int SyringePort { get; set; }

        int SyringeSpeed { get; set; }

        int Volume { get; set; }
    }
}
