/*
 * Dosino aspirate settings: cylinder volume and index, port, a double rate and volume, and an int
 * VolumeInput selector.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Dosino
{
    internal interface ITTAspirate
    {
        int CylinderVolume { get; set; }

        int Index { get; set; }

        int Port { get; set; }

        double Rate { get; set; }

        double Volume { get; set; }

        int VolumeInput { get; set; }
    }
}
