/*
 * Prepare-step settings carry only a cylinder volume and an index, matching the empty contract.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino
{
    public interface IPrepareType
    {
        int CylinderVolume { get; set; }
        int Index { get; set; }
    }
}
