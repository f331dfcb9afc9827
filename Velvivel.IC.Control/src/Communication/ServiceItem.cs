/*
 * Builds the strings that address a device item for sending, either as fixed-width uppercase hex
 * or as dotted decimal text. The numeric builders start with an 8-digit word packing process and
 * service ids, then add the node id, an optional index and the item type, and may append a value.
 * The memory builders start instead with a signature and an operation and carry a byte count.
 * Command.GetServiceItem chooses one builder for each SetType.
 */
using System;
using System.Globalization;

using Velvivel.IC.Control.Common;
using Velvivel.IC.Control.Utility;

namespace Velvivel.IC.Control.Communication
{
    internal class ServiceItem
    {
        /// <summary>
        /// Same value as COMMONid.INDEX_1 (0xC000), so index 0 is written as C000 and index 3 as
        /// C003.
        /// </summary>
        private const Int32 INDEX_1 = 0xC000;

        internal string CreateGetMemoryServiceItem(int nid)
        {
            Debug.GetInstance().LogFormat(1, "Start. NID={0}", nid);
            String serviceItem = String.Format("{0:X4}", COMMONid.MEMORY_SIGNATURE);
            serviceItem += String.Format("{0:X4}", COMMONid.GET_MEMORY);
            serviceItem += String.Format("{0:X8}", nid);
            serviceItem += String.Format("{0:X8}", -1);
            serviceItem += String.Format("{0:X8}", 0);
            return serviceItem;
        }

        internal string CreateServiceItem(int pid, int sid, int nid, int index, int setType, float value)
        {
            // Puts the process id in the top byte, 255 minus it in the next byte and the service
            // id in the low 16 bits. For example, pid 1 with sid 8 gives 0x01FE0008, printed as
            // 01FE0008.
            int newPID = (pid << 24) + ((255 - pid) << 16) + sid;
            String serviceItem = String.Format("{0:X8}", newPID);
            serviceItem += String.Format("{0:X8}", nid);
            // An index of -1 or lower leaves out the four index digits entirely, so the item type
            // follows the node id directly.
            if (index > -1)
                serviceItem += String.Format("{0:X4}", INDEX_1 + index);
            serviceItem += String.Format("{0:X4}", setType);
            // Appends the float's bit pattern as eight hex digits; for example, 1.0f becomes
            // 3F800000.
            serviceItem += ConvertFloatToHex(value);
            return serviceItem;
        }

        internal string CreateServiceItem(int pid, int sid, int nid, int index, int setType, int value)
        {
            int newPID = (pid << 24) + ((255 - pid) << 16) + sid;
            String serviceItem = String.Format("{0:X8}", newPID);
            serviceItem += String.Format("{0:X8}", nid);
            if (index > -1)
                serviceItem += String.Format("{0:X4}", INDEX_1 + index);
            serviceItem += String.Format("{0:X4}", setType);
            // Negative values print as two's complement, so -1 becomes FFFFFFFF.
            serviceItem += String.Format("{0:X8}", value);
            return serviceItem;
        }

        internal string CreateServiceItem(int pid, int sid, int nid, int index, int setType)
        {
            int newPID = (pid << 24) + ((255 - pid) << 16) + sid;
            String serviceItem = String.Format("{0:X8}", newPID);
            serviceItem += String.Format("{0:X8}", nid);
            if (index > -1)
                serviceItem += String.Format("{0:X4}", INDEX_1 + index);
            serviceItem += String.Format("{0:X4}", setType);
            return serviceItem;
        }

        internal string CreateServiceItemTypeGetString(int pid, int sid, int nid, int index)
        {
            String serviceItem = pid.ToString(CultureInfo.InvariantCulture) + ".";
            serviceItem += sid.ToString(CultureInfo.InvariantCulture) + ".";
            serviceItem += nid.ToString(CultureInfo.InvariantCulture) + ".";
            serviceItem += index.ToString(CultureInfo.InvariantCulture) + "=";
            serviceItem += "$Q";
            return serviceItem;
        }

        internal string CreateServiceItemTypeSetString(int pid, int sid, int nid, int index, string value)
        {
            String serviceItem = pid.ToString(CultureInfo.InvariantCulture) + ".";
            serviceItem += sid.ToString(CultureInfo.InvariantCulture) + ".";
            serviceItem += nid.ToString(CultureInfo.InvariantCulture) + ".";
            serviceItem += index.ToString(CultureInfo.InvariantCulture) + "=";
            serviceItem += value;
            return serviceItem;
        }

        internal string CreateSetMemoryServiceItem(int nid, int index, Byte[] value)
        {
            // The value must not be null, because its Length is read here before anything else.
            Debug.GetInstance().LogFormat(1, "Start. NID={0}, value.Length={1}", nid, value.Length);
            // Writes AFFE, then 0001 (GET_MEMORY writes 0002), the NID, FFFFFFFF from -1 and the
            // byte count. A 3-byte array therefore adds 00000003 followed by six hex digits.
            String serviceItem = String.Format("{0:X4}", COMMONid.MEMORY_SIGNATURE);
            serviceItem += String.Format("{0:X4}", COMMONid.SET_MEMORY);
            serviceItem += String.Format("{0:X8}", nid);
            serviceItem += String.Format("{0:X8}", -1);
            serviceItem += String.Format("{0:X8}", value.Length);
            serviceItem += ConvertByteArrayToHex(value);
            return serviceItem;
        }

        private string ConvertByteArrayToHex(byte[] value)
        {
            String retVal = string.Empty;
            foreach (byte byteVal in value)
            {   
                string hexVal = IntToHex(byteVal);
                // Pads single digits so that every byte takes two characters, for example 0x0A
                // becomes 0A; an empty array yields an empty string.
                if (hexVal.Length == 1)
                    retVal += "0";
                retVal += hexVal;
            }
            return retVal;
        }

        private string ConvertFloatToHex(float value)
        {
            string retVal = string.Empty;
            byte[] bytes = BitConverter.GetBytes(value);
            // BitConverter returns the bytes in machine order, so walking them backwards on a
            // little-endian machine puts the most significant byte first.
            for (int i = bytes.Length - 1; i >= 0; i--)
            {
                string sHex = IntToHex(bytes[i]);
                if (sHex.Length == 1)
                    retVal += "0";
                retVal += sHex;
            }
            return retVal;
        }

        private string IntToHex(int number)
        {
            // Formats without padding, so callers add the leading zero for values below 0x10.
            return String.Format("{0:x}", number).ToUpper();
        }
    }
}
