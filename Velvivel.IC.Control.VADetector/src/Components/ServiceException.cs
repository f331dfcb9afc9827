/*
 * Carries a numeric error code, and optionally the id of the device whose service call failed.
 * Callers read both back through the getters.
 */
using System;

namespace Velvivel.IC.Control.VADetector.Components
{
    [Serializable]
    public class ServiceException : Exception
    {
        /// <summary>
        /// These are connection-level codes. RSProt throws code 10 when its serial port is closed
        /// or gives no answer in time.
        /// </summary>
        public const int NO_CONNECTION = 10;
        public const int COMM_ERROR = 20;
        public const int COMM_LOST = 30;

        /// <summary>
        /// These request-level codes lie in 1 to 4, kept apart from the connection codes 10, 20 and
        /// 30.
        /// </summary>
        public const int VALUE_OUT_OF_RANGE = 1;
        public const int PATH_NOT_FOUND = 2;
        public const int READ_ONLY = 3;
        public const int PROTOCOL_NOT_FOUND = 4;

        private readonly int errorNo;
        private readonly string deviceId;

        /// <summary>
        /// deviceId stays null with this constructor, so getDeviceId returns null.
        /// </summary>
        public ServiceException(int errorNo)
        {
            this.errorNo = errorNo;
        }

        public ServiceException(int errorNo, string deviceId)
        {
            this.errorNo = errorNo;
            this.deviceId = deviceId;
        }

        public int getExceptionNo()
        {
            return errorNo;
        }

        public string getDeviceId()
        {
            return deviceId;
        }
    }
}
