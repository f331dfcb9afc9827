/*
 * Dose-step settings, the widest contract in this group. Besides cylinder volume, index, port,
 * volume and volume input, it keeps a separate FillingRate next to Rate.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino
{
    public interface IDoseType
    {
        int CylinderVolume { get; set; }
        double FillingRate { get; set; }
        int Index { get; set; }
        int Port { get; set; }
        double Rate { get; set; }
        double Volume { get; set; }
        Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Dosino.TTDosinoVolumeInput VolumeInput { get; set; }
    }
}
