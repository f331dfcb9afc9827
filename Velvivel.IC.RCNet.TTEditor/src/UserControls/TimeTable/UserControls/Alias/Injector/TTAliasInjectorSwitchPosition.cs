/*
 * StartPosition is an int, and TTAliasInjectorStartPosition names the values 0 Inject and 1 Fill.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias.Injector
{
    public enum TTAliasInjectorStartPosition
    {
        Inject = 0,
        Fill = 1
    }

    public interface ITTAliasInjectorSwitchPosition
    {
        int StartPosition { get; set; }
    }
}
