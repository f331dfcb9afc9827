using Velvivel.IC.Control.Utility;
using Velvivel.IC.Method;
using Velvivel.IC.Method.ChannelData;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Velvivel.IC.Control.Devices
{
    /// <summary>
    /// Data information indexed by device ID and index for each data item storage
    /// </summary>
    public class ChannelDataBuffer
    {
        #region - Constructors -

        /// <summary>
        /// Constructor
        /// </summary>
        public ChannelDataBuffer()
        {
            // A new buffer is empty and not collecting. DeviceID, Index and MeasurementType keep
            // their default values until set.
            DataPoints = new List<IDataPoint>();
            IsCollecting = false;
        }
        #endregion
        #region - Properties -
        /// <summary>
        /// Data List
        /// </summary>
        public List<IDataPoint> DataPoints { get; set; }
        /// <summary>
        /// DeviceId
        /// </summary>
        public int DeviceID { get; set; }
        /// <summary>
        /// Index
        /// </summary>
        public int Index { get; set; }
        /// <summary>
        /// IsCollecting
        /// </summary>
        public bool IsCollecting { get; set; }
        /// <summary>
        /// Measurement Type
        /// </summary>
        public MeasurementType MeasurementType { get; set; }
        /// <summary>
        /// Time Difference
        /// </summary>
        public long TimeDiff { get; set; }
        #endregion
        #region - Public Methods -
        /// <summary>
        /// Reset
        /// </summary>
        public void Reset()
        {
            Debug.GetInstance().LogFormat(Debug.L_DEBUG, "start DeviceID={0}, Index={1}, MeasurementType={2}", this.DeviceID,
                this.Index, this.MeasurementType);
            // Reset clears the points and TimeDiff but leaves IsCollecting unchanged, whereas
            // StartCollecting and StopCollecting leave TimeDiff as it is.
            TimeDiff = 0;
            this.DataPoints.Clear();
        }
        /// <summary>
        /// Call when starting to collect data
        /// </summary>
        public void StartCollecting()
        {
            Debug.GetInstance().LogFormat(Debug.L_DEBUG, "start DeviceID={0}, Index={1}, MeasurementType={2}", this.DeviceID,
                this.Index, this.MeasurementType);
            // The list is cleared before the flag is set, so points left from an earlier run are
            // not mixed into the new collection.
            this.DataPoints.Clear();
            this.IsCollecting = true;
        }
        /// <summary>
        /// Call when stopping data acquisition
        /// </summary>
        public void StopCollecting()
        {
            Debug.GetInstance().LogFormat(Debug.L_DEBUG, "start DeviceID={0}, Index={1}, MeasurementType={2}", this.DeviceID,
                this.Index, this.MeasurementType);
            IsCollecting = false;
            this.DataPoints.Clear();
        }
        #endregion
    }
}
