namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod
{
    /// <summary>
    /// Timetable of a LC method.
    /// </summary>
    public interface ILCTimetable : ITimetable
    {
    }
}
