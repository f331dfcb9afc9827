namespace Velvivel.IC.Lumen.Status
{
    /// <summary>
    /// Used for handling data that has been read in.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void StatusChangedEventHandler(object sender, StatusEventArgs e);
}
