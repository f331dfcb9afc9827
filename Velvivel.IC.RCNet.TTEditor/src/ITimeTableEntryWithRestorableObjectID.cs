/*
 * An entry with a restorable object ID that also exposes its time.
 */
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
namespace Velvivel.IC.RCNet.TTEditor
{
    public interface ITimeTableEntryWithRestorableObjectID : IEntryWithRestorableObjectID
    {
        double Time { get; }
    }
}
