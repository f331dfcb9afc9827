/*
 * Has the same three members as the MSM step contract, but no base interfaces.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Virgo.MSM
{
    public interface ITTMsmStep
    {
        int Index { get; set; }
        double RegenerationTime { get; set; }
        bool ExecutionCondition { get; set; }
    }
}
