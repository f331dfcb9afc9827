/*
 * Holds a device ID, an index and a 32-bit integer time as one settable record, with no logic of
 * its own.
 */
using System;

namespace IC.SampleCenter
{
    internal class SCTime
    {
        #region Properties
        public int DeviceID { get; set; }

        public int Index { get; set; }

        public int Time { get; set; }
        #endregion
    }
}
