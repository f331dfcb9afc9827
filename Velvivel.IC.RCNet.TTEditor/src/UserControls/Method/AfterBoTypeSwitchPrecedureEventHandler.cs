/*
 * Parameterless void delegate, so handlers receive no sender and no event data.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public delegate void AfterBoTypeSwitchPrecedureEventHandler();
}
