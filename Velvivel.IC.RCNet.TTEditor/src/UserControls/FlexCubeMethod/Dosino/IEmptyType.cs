/*
 * Empty-step settings carry only an integer cylinder volume and an index, like the prepare
 * contract.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino
{
    public interface IEmptyType
    {
        int CylinderVolume { get; set; }
        int Index { get; set; }
    }
}
