#region Using Directives

using System;
using Agilent.RapidControl.DataInterfaces;
using Velvivel.IC.RCNet.Helper;

#endregion

namespace Velvivel.IC.RCNet
{
    /// <summary>
    /// This class describes extra information about a Trace point.
    /// </summary>
    public abstract class TraceInfoEx : TraceBase, IRCTraceInfoEx
    {
        #region Define Constants

        /// <summary>
        /// Detector Position
        /// </summary>
        public const string DETECTOR_POSITION_ID = "NA";

        #endregion

        #region Fields

        private string deviceShortName;
        private int signalIndex;

        #endregion

        #region Properties

        /// <summary>
        /// Signal Trace Index
        /// </summary>
        public int SignalIndex
        {
            get
            {
                return this.signalIndex;

            }
            set
            {
                this.signalIndex = value;
            }
        }

        /// <summary>
        /// Signal Custom ID
        /// </summary>
        public string SignalID { get; set; }

        /// <summary>
        /// Device Short Name
        /// </summary>
        public string DeviceShortName
        {
            get
            {
                return this.deviceShortName;
            }
            set
            {
                // A null value is stored as an empty string, so the getter returns null only
                // before the first set.
                if (null == value)
                {
                    value = string.Empty;
                }
                this.deviceShortName = value;
            }
        }

        /// <summary>
        /// Detector Position ID
        /// </summary>
        public string DetectorPositionID { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// constructor
        /// </summary>
        protected TraceInfoEx(TraceDataType traceDataType)
            : base(traceDataType)
        { 
            // DetectorPositionID starts as DETECTOR_POSITION_ID. Unlike DeviceShortName, its
            // setter accepts null, and SignalID starts as null.
            this.DetectorPositionID = DETECTOR_POSITION_ID;
        }

        #endregion
    }
}
