/*
 * Eject-step settings: cylinder volume, index, port and a double rate. These are the same members
 * as in the fill contract.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino
{
    public interface IEjectType
    {
        int CylinderVolume { get; set; }
        int Index { get; set; }
        int Port { get; set; }
        double Rate { get; set; }
    }
}
