using Agilent.RapidControl.UI.MethodInterfaces;
using Velvivel.IC.RCNet.Helper;

namespace Velvivel.IC.RCNet.Virgo.Method
{
    public partial class MethodUI : WinFormsControlBase, IRCUIMethodModifyState, IRCUIMethodControl, IRCUIMethodResolution
    {
    }
}
