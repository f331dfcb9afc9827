namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Events
{
    public interface ITTEventWait
    {
        /// <summary>
        /// Name of the event waited for.
        /// </summary>
        string Name { get; set; }
    }
}
