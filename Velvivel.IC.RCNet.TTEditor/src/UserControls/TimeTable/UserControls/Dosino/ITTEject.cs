/*
 * Dosino eject settings: cylinder volume, index, port and a double rate.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Dosino
{
    internal interface ITTEject
    {
        int CylinderVolume { get; set; }

        int Index { get; set; }

        int Port { get; set; }

        double Rate { get; set; }
    }
}
