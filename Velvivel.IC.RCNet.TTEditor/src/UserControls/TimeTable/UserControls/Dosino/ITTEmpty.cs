/*
 * Dosino empty settings carry only cylinder volume and index.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Dosino
{
    internal interface ITTEmpty
    {
        int CylinderVolume { get; set; }

        int Index { get; set; }
    }
}
