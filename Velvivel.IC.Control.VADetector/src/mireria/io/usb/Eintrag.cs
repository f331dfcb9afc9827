/*
 * Holds one immutable row of the USB device table: the vendor and product IDs a device must match,
 * the device ID given back on a match, a device number and a text identifier. UsbDeviceMapper
 * scans its list of rows in order. Its Map method treats a product ID of 0 as matching any product
 * of the vendor, and GetFileId finds the identifier by device number.
 */
namespace Velvivel.IC.Control.VADetector.mireria.io.usb
{
    internal class Eintrag
    {
        private readonly int mVid;
        private readonly int mPid;
        /// <summary>
        /// This is the value Map returns when the vendor and product match, such as MDEVICE or PW.
        /// </summary>
        private readonly int mDevId;
        /// <summary>
        /// Map copies this into the static GERAETE_ID for each row it scans, so after a match
        /// GERAETE_ID holds the matched row's number.
        /// </summary>
        private readonly int mGeraetId;
        private readonly string mFileId;

        public virtual int Vid
        {
            get
            {
                return mVid;
            }
        }

        public virtual int Pid
        {
            get
            {
                return mPid;
            }
        }

        public virtual int DevId
        {
            get
            {
                return mDevId;
            }
        }

        public virtual int GeraetId
        {
            get
            {
                return mGeraetId;
            }
        }

        public virtual string FileId
        {
            get
            {
                return mFileId;
            }
        }

        internal Eintrag(int vid, int pid, int devId, int geraetId, string fileId)
        {
            mVid = vid;
            mPid = pid;
            mDevId = devId;
            mGeraetId = geraetId;
            mFileId = fileId;
        }

        /// <summary>
        /// Entry with the fixed VendorId=0x8B0.
        /// </summary>
        /// <param name="pid">product ID.</param>
        /// <param name="devId">device ID. </param>
        /// <param name="geraetId">device number.</param>
        /// <param name="fileId">name identifier.</param>

        internal Eintrag(int pid, int devId, int geraetId, string fileId) : this(0x8B0, pid, devId, geraetId, fileId)
        {
        }
    }
}
