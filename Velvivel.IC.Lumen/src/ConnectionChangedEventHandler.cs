namespace Velvivel.IC.Lumen
{
    /// <summary>
    /// Handler incomming events on connection changed
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e">Event parameters</param>
    public delegate void ConnectionChangedEventHandler(object sender, ConnectionEventArgs e);
}
