using System;

namespace Velvivel.IC.Method
{
    /// <summary>
    /// Event data carrying an instrument id and an error value; both default to 0 until set.
    /// </summary>
    public class ConnectionChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The velvivel instrumentidentifier in the hplc
        /// </summary>
        public int InstrumentId
        {
            get;
            set;
        }

        public int Error
        {
            get;
            set;
        }
    }
}
