/*
 * Dose-in-gradient settings carry only cylinder volume and index.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Dosino
{
    internal interface ITTDoseInGradient
    {
        int CylinderVolume { get; set; }

        int Index { get; set; }
    }
}
