/*
 * Aspirate-step settings: cylinder volume, index, port, a double rate, a double volume, and how
 * that volume is entered.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino
{
    public interface IAspirateType
    {
        int CylinderVolume { get; set; }
        int Index { get; set; }
        int Port { get; set; }
        double Rate { get; set; }
        double Volume { get; set; }
        Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Dosino.TTDosinoVolumeInput VolumeInput { get; set; }
    }
}
