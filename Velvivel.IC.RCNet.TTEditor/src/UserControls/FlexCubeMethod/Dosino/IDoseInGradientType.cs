/*
 * Dose-in-gradient step settings carry only an integer cylinder volume and an index.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino
{
    public interface IDoseInGradientType
    {
        int CylinderVolume { get; set; }
        int Index { get; set; }
    }
}
