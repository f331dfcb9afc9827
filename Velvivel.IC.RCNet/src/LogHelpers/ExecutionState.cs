/*
 * Three execution outcomes; succeeded is 0, the enum's default value.
 */
namespace Velvivel.IC.RCNet.LogHelpers
{
    public enum ExecutionState
    {
       succeeded,
       failed,
       cancelled
    }
}
