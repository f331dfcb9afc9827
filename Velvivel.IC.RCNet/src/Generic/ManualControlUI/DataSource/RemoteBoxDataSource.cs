namespace Velvivel.IC.RCNet.Generic.ManualControlUI.DataSource
{
    /// <summary>
    /// Source for RemoteBoxSetLinesManualControlUI. 
    /// This is for the simplify way to exchange some required data  for all UI
    /// </summary>
    public class RemoteBoxDataSource
    {
        public RemoteBoxDataSource()
        {
            // default value for the output is 14 "*" characters
            this.OutputSignal = "**************";
            // Default pulse length shown in the pulse length box, labelled in ms.
            this.PulseLength = 200;
        }

        public string OutputSignal
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the pulse length. It is also be the duration time
        /// </summary>
        public int PulseLength
        {
            get;
            set;
        }
    }
}
