/*
 * Holds a single read-write setting: the start position that an injector switch step uses.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Injector
{
    public interface IAliasInjectorSwitchPositionType
    {
        Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias.Injector.TTAliasInjectorStartPosition StartPosition { get; set; }
    }
}
