using System;

namespace Velvivel.IC.Method
{
    /// <summary>
    /// A state of the sample center as text; an error text starts with "Error : ".
    /// </summary>
    public class StateNotificationEventArgs : EventArgs
    {
        public string Description { get; set; }

        public int InstrumentID { get; set; }
    }
}
