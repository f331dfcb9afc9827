/*
 * Decodes device values, sent most significant byte first with seven payload bits per byte, into
 * ints. It also offers a one-based bit test, a plain-sum checksum check and a bitwise log dump.
 * All members are static and share no state. Each compute method checks the list length, then ORs
 * each byte's masked bits into the result, shifted seven places lower than the byte before. The
 * checksum and dump methods report through the Debug singleton, and dumpByteByByte hands each of
 * its four bytes to showBits for formatting.
 */
using System.Collections.Generic;
using Velvivel.IC.Lumen.Utility;

namespace Velvivel.IC.Lumen.Functions
{
    /// <summary>
    /// Each data byte carries seven bits; the last byte of multi-byte values contributes only its
    /// bits 3 to 6.
    /// </summary>
    abstract class DataPacking
    {
        internal static int computeFiveBytes(List<int> bytes)
        {
            // A null list or any count other than five throws ArgumentException; its message
            // reports whether the list was null and its count, shown as zero when null.
            if (bytes == null || bytes.Count != 5)
                throw new System.ArgumentException(string.Format("Invalid Parameter. b==null:{0}, b.Count={1}", bytes== null, bytes?.Count ?? 0));
            // Five bytes give 7+7+7+7+4 = 32 bits, so a set top bit produces a negative int.
            int value = ((int)bytes[0] & 0x7F) << 25;
            int temp = ((int)bytes[1] & 0x7F) << 18;
            value = value | temp;
            temp = ((int)bytes[2] & 0x7F) << 11;
            value = value | temp;
            temp = ((int)bytes[3] & 0x7F) << 4;
            value = value | temp;
            // Mask 0x78 keeps bits 3 to 6 and the shift moves them down to bits 0 to 3, so a last
            // byte of 0x28 adds 5.
            temp = ((int)bytes[4] & 0x78) >> 3;
            value = value | temp;
            return value;
        }

        internal static int computeFourBytes(List<int> bytes)
        {
            if (bytes == null || bytes.Count != 4)
                throw new System.ArgumentException(string.Format("Invalid Parameter. b==null:{0}, b.Count={1}", bytes == null, bytes?.Count ?? 0));
            // 7+7+7+4 = 25 bits, e.g. bytes 1,0,0,0 give 262144.
            int value = ((int)bytes[0] & 0x7F) << 18;
            int temp = ((int)bytes[1] & 0x7F) << 11;
            value = value | temp;
            temp = ((int)bytes[2] & 0x7F) << 4;
            value = value | temp;
            // Same last-byte rule as the five-byte form; the three full bytes above it sit at
            // shifts 18, 11 and 4.
            temp = ((int)bytes[3] & 0x78) >> 3;
            value = value | temp;
            return value;
        }

        internal static int computeThreeBytes(List<int> bytes)
        {
            if (bytes == null || bytes.Count != 3)
                throw new System.ArgumentException(string.Format("Invalid Parameter. b==null:{0}, b.Count={1}", bytes == null, bytes?.Count ?? 0));
            // 7+7+4 = 18 bits, so values range 0 to 262143.
            int value = ((int)bytes[0] & 0x7F) << 11;
            int temp = ((int)bytes[1] & 0x7F) << 4;
            value = value | temp;
            temp = ((int)bytes[2] & 0x78) >> 3;
            value = value | temp;
            return value;
        }
            
        internal static int computeTwoBytes(List<int> bytes)
        {
            if (bytes == null || bytes.Count != 2)
                throw new System.ArgumentException(string.Format("Invalid Parameter. b==null:{0}, b.Count={1}", bytes == null, bytes?.Count ?? 0));
            // 14 bits, e.g. bytes 3 and 90 give 3 × 128 + 90 = 474.
            int value = ((int)bytes[0] & 0x7F) << 7;
            // Here the second byte contributes all seven bits, unlike the last byte of the three-,
            // four- and five-byte forms.
            int temp = (int)bytes[1] & 0x7F;
            value = value | temp;
            return value;
        }

        /// <summary>
        /// Bit is one-based: bit 1 is the lowest bit.
        /// </summary>
        internal static bool flag(int b, int bit)
        {
            int mask = 0x01;

            // Example: b 6 and bit 2 give mask 2, and (6 & 2) >> 1 is 1, so the result is true.
            mask = mask << (bit - 1);
            return ((b & mask) >> (bit - 1)) == 1;
        }

        /// <summary>
        /// Plain sum of the byte values without wrap, compared with the 14-bit decoded checksum.
        /// </summary>
        internal static bool checksum(List<int> bytes, int checksum)
        {
            int sum = 0;

            foreach (var byteItem in bytes)
            {
                sum += byteItem;
            }

            // A mismatch is logged at Info level with both values before false is returned.
            if (sum != checksum)
            {
                Debug.GetInstance().Log(Debug.LogLevel.Info, string.Format("Calculated Checksum: {0} | expected Checksum: {1}", sum, checksum));
                return false;
            }

            return true;
        }

        internal static void dumpByteByByte(int value)
        {
            Debug.GetInstance().Log(Debug.LogLevel.Debug, "--- Dump int Value -----------");
            byte[] b = new byte[4];
            // The lowest byte goes to b[0], so 258 is logged as first byte 2, second byte 1 and
            // two zero bytes.
            for (int i = 0; i < 32; i += 8)
            {
                b[i / 8] = (byte)(value & 0xff);
                value >>= 8;
            }
            for (int i = 0; i < 4; i++)
            {
                Debug.GetInstance().Log(Debug.LogLevel.Info,string.Format("{0}. Byte: {1}", (i + 1), showBits(b[i])));
            }
        }
        
        private static string showBits(byte value)
        {
            char[] s = new char[8];
            byte b = 0x01;

            for (int i = 0; i < 8; i++)
            {
                // Filling from the end of the array puts the highest bit leftmost, so 5 becomes
                // "00000101".
                s[7 - i] = ((value & b) != 0) ? '1' : '0';
                b <<= 1;
            }
            return new string(s);
        }
    }
}
