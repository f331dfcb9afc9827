/*
 * Dosino port change settings: cylinder volume, index and port.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Dosino
{
    internal interface ITTChangePort
    {
        int CylinderVolume { get; set; }

        int Index { get; set; }

        int Port { get; set; }
    }
}
