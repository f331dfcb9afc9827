/*
 * Dosino fill settings share the eject fields: cylinder volume, index, port and rate.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Dosino
{
    internal interface ITTFill
    {
        int CylinderVolume { get; set; }

        int Index { get; set; }

        int Port { get; set; }

        double Rate { get; set; }
    }
}
