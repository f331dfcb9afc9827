/*
 * Dosino dose settings: the aspirate fields plus a separate double filling rate next to Rate.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Dosino
{
    internal interface ITTDose
    {
        int CylinderVolume { get; set; }

        double FillingRate { get; set; }

        int Index { get; set; }

        int Port { get; set; }

        double Rate { get; set; }

        double Volume { get; set; }

        int VolumeInput { get; set; }
    }
}
