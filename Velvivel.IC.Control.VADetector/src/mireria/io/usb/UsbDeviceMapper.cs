namespace Velvivel.IC.Control.VADetector.mireria.io.usb
{
    using System;
    using System.Collections;


    /// <summary> Maps the USB vendor ID and device ID to a numerical value.
    /// </summary>
    public sealed class UsbDeviceMapper
    {
        /// <summary>
        /// Sets simulated device (when developing and no hardware is connected)
        /// </summary>
        public static int SimulatedDevice
        {
            // Takes effect only for mappers created afterwards, because the constructor reads it
            // once through AddSimDevEntry.
            set
            {
                mSimDevId = value;
            }
        }

        public const int MDEVICE = 1001;
        public const int MRS232 = 1002;
        public const int PW = 1003;
        public const int ETHERNET_ADAPTER = 1005;
        public const int BLUETOOTH_ADAPTER = 1006;
        public const int MOUSE = 1007;
        public const int SERVICE_TOOLS = 1008;

        public const string NA = "n/a         ";

        private readonly ArrayList mList = new ArrayList();

        /// <summary>
        /// the number of the actual device
        /// </summary>
        public static int GERAETE_ID = 0;

        /// <summary>
        /// The default 89 matches the LCS1 089 entry, which the constructor already adds, so by
        /// default that entry is listed twice.
        /// </summary>
        private static int mSimDevId = 89;

        /// <summary>
        /// Maps the USB vendor ID and device ID to a numerical value.
        /// </summary>
        public UsbDeviceMapper()
        {
            // Order matters: Map returns the first entry whose vendor and product match, so an
            // earlier entry hides any later one with the same pair.
            mList.Add(new Eintrag(1, MDEVICE, 808, "TIT1 808/809"));
            mList.Add(new Eintrag(1, MDEVICE, 809, "TIT1 808/809"));
            mList.Add(new Eintrag(6, PW, 814, "SMP1 814    "));
            mList.Add(new Eintrag(7, PW, 815, "SMP1 815    "));
            mList.Add(new Eintrag(8, MDEVICE, 835, "TIT1 835    "));
            mList.Add(new Eintrag(9, MDEVICE, 836, "TIT1 836    "));
            mList.Add(new Eintrag(10, MDEVICE, 841, "KFT1 841    "));
            mList.Add(new Eintrag(13, MDEVICE, 846, "DOS1 846    "));
            mList.Add(new Eintrag(11, MDEVICE, 842, "STAT1 842   "));
            mList.Add(new Eintrag(16, PW, 855, "SMP1 855    "));
            mList.Add(new Eintrag(17, ETHERNET_ADAPTER, 847, NA));
            mList.Add(new Eintrag(21, MDEVICE, 857, "TIT1 857    "));
            mList.Add(new Eintrag(22, MDEVICE, 856, "KOND1 856   "));
            mList.Add(new Eintrag(25, MDEVICE, 851, "COUL1 851   "));
            mList.Add(new Eintrag(26, MDEVICE, 852, "COUL1 852   "));
            mList.Add(new Eintrag(19, PW, 858, "SMP1 858    "));
            mList.Add(new Eintrag(27, PW, 874, "SMP1 874    "));
            mList.Add(new Eintrag(34, MDEVICE, 867, "TIT1 867    "));
            mList.Add(new Eintrag(51, MDEVICE, 879, "TIT1 879    "));
            mList.Add(new Eintrag(36, MDEVICE, 888, "TIT1 888    "));
            mList.Add(new Eintrag(37, MDEVICE, 890, "TIT1 890    "));
            mList.Add(new Eintrag(41, MDEVICE, 770, "TIT1 770    "));
            mList.Add(new Eintrag(42, MDEVICE, 901, "TIT1 901    "));
            mList.Add(new Eintrag(43, MDEVICE, 902, "TIT1 902    "));
            mList.Add(new Eintrag(44, MDEVICE, 904, "TIT1 904    "));
            mList.Add(new Eintrag(45, MDEVICE, 905, "TIT1 905    "));
            mList.Add(new Eintrag(46, MDEVICE, 906, "TIT1 906    "));
            mList.Add(new Eintrag(47, MDEVICE, 907, "TIT1 907    "));
            mList.Add(new Eintrag(4, MDEVICE, 850, "PROFIC1 850 "));
            mList.Add(new Eintrag(53, MDEVICE, 893, "RANCI 893   "));
            mList.Add(new Eintrag(54, MDEVICE, 895, "RANCI 895   "));
            // Four-argument entries use the fixed vendor 0x8B0; the five-argument ones below name
            // their own vendor.
            mList.Add(new Eintrag(0xFF00, SERVICE_TOOLS, 0xFF00, "SERVICETOOL "));
            mList.Add(new Eintrag(0x0423, 0x000C, ETHERNET_ADAPTER, 0, NA));
            // Pid 0 makes this match any product of vendor 0x4B8, mapping it to device ID 0 and
            // device number 7.
            mList.Add(new Eintrag(0x4B8, 0, 7, 0, NA));
            mList.Add(new Eintrag(0x0547, 0x2131, MRS232, 0, NA));
            mList.Add(new Eintrag(38, MDEVICE, 89, "LCS1 089    "));

            AddSimDevEntry();
            // A product ID of 0 acts as a wildcard in Map, so these entries come after every other
            // entry of the default vendor: the first claims each of its products not matched
            // above, and the second is never reached.
            mList.Add(new Eintrag(2, MRS232, 0, NA));
            mList.Add(new Eintrag(20, BLUETOOTH_ADAPTER, 0, NA));
        }

        /// <summary>
        /// Add instrument entry if it should be simulated. For this,
        /// SimulatedDevice property must be set prior to creating the mapper.
        /// </summary>
        private void AddSimDevEntry()
        {
            // Zero or a negative value turns simulation off; an ID not listed in the switch adds
            // nothing.
            if (mSimDevId <= 0)
            {
                return;
            }
            switch (mSimDevId)
            {
                case 848: mList.Add(new Eintrag(14, MDEVICE, 848, "LCS1 848    "));
                    break;
                case 862: mList.Add(new Eintrag(15, PW, 862, "LCS1 862    "));
                    break;
                case 863: mList.Add(new Eintrag(28, PW, 863, "LCS1 863    "));
                    break;
                case 865: mList.Add(new Eintrag(29, MDEVICE, 865, "LCS1 865    "));
                    break;
                case 869: mList.Add(new Eintrag(30, PW, 869, "LCS1 869    "));
                    break;
                case 870: mList.Add(new Eintrag(31, MDEVICE, 870, "LCS1 870    "));
                    break;
                case 876: mList.Add(new Eintrag(32, MDEVICE, 876, "LCS1 876    "));
                    break;
                case 877: mList.Add(new Eintrag(33, MDEVICE, 877, "LCS1 877    "));
                    break;
                case 885: mList.Add(new Eintrag(50, PW, 885, "LCS1 885    "));
                    break;
                case 899: mList.Add(new Eintrag(55, MDEVICE, 899, "LCS1 899    "));
                    break;
                // Same entry as the LCS1 089 one in the constructor, so with the default ID
                // GetFileId still finds the first copy.
                case 89: mList.Add(new Eintrag(38, MDEVICE, 89, "LCS1 089    "));
                    break;
            }
        }


        /// <summary>
        /// Returns a numerical value from the USB device argument.
        /// </summary>
        /// <param name="ud">
        /// USB device to be mapped.
        /// </param>
        /// <returns>
        /// A numerical value for the device ID.
        /// </returns>

        internal int Map(UsbDevice ud)
        {
            if (ud == null)
            {
                throw new ArgumentNullException("ud");
            }
            // Mouse detection wins before any class or vendor lookup.
            if (ud.MOUSE)
            {
                return MOUSE;
            }
            return Map(ud.CLASS_ID, ud.VENDOR_ID, ud.PRODUCT_ID);
        }

        /// <summary>
        /// Returns a numerical device ID from the arguments.
        /// </summary>
        /// <param name="cid">Device Class</param>
        /// <param name="vid">Vendor ID</param>
        /// <param name="pid">Product ID</param>
        /// <returns>Returns the device ID, which is vendor and product ID mapped.
        /// For the device classes 3, 7, 8 and 9, or if no entry matches,
        /// the device class is returned.</returns>
        private int Map(int cid, int vid, int pid)
        {
            // These classes bypass the table and come back unchanged as the device ID.
            switch (cid)
            {
                case 9:
                case 7:
                case 8:
                case 3:
                    return cid;
            }
            for (int i = 0; i < mList.Count; i++)
            {
                Eintrag eintr = (Eintrag)mList[i];
                int eintrVid = eintr.Vid;
                int eintrPid = eintr.Pid;
                int eintrDevId = eintr.DevId;
                // Overwritten for every entry visited, so after a miss it holds the last entry's
                // number and not a match.
                GERAETE_ID = eintr.GeraetId;
                // With cid 0, vid 0x8B0 and pid 808, the first entry matches and MDEVICE (1001) is
                // returned, leaving GERAETE_ID at 1.
                if (eintrVid == vid && (eintrPid == pid || eintrPid == 0))
                {
                    return eintrDevId;
                }
            }
            // Without a match the class ID is returned, so callers cannot tell it from one of the
            // mapped constants.
            return cid;
        }

        /// <summary>Returns the FILE_ID of the device with the given geraetId. The
        /// geraetId parameter may be -1.</summary>
        /// <param name="gerId">geraetId</param>
        /// <returns>FILE_ID</returns>
        public string GetFileId(int gerId)
        {
            // Returns the first entry with this number; numbers appear with more than one product,
            // for example 1 for both 808 and 809.
            for (int i = 0; i < mList.Count; i++)
            {
                Eintrag eintr = (Eintrag)mList[i];
                int geraetId = eintr.GeraetId;
                if (geraetId == gerId)
                {
                    return eintr.FileId;
                }
            }
            // Null when no entry has this number, for example -1.
            return null;
        }
    }
}
