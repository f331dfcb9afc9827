/*
 * Change-port step settings: cylinder volume, index and the target port, all integers.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino
{
    public interface IChangePortType
    {
        int CylinderVolume { get; set; }
        int Index { get; set; }
        int Port { get; set; }
    }
}
