/*
 * Decodes a variable-length format-G packet. A 9-byte header gives a count in bytes 7..8, and that
 * count plus two 3-byte values follow. The result is a Spectrum, or null when the packet is too
 * short.
 */
using System.Collections.Generic;
using Velvivel.IC.Lumen.Data;
using Velvivel.IC.Lumen.Utility;

namespace Velvivel.IC.Lumen.Functions
{
    class DataFormatG : IModeBehaviour
    {
        #region Implementation of IModeBehaviour
        public ISpectrum getSpectrum(List<int> bytes)
        {
            if (bytes == null)
                throw new System.ArgumentException("Invalid Parameter");

            if (bytes.Count < 9)
            {
                Debug.GetInstance().Log(Debug.LogLevel.Info, string.Format("The Byte-Array is invalid. Size: {0}", bytes.Count));
                return null;
            }
            int time = DataPacking.computeFiveBytes(bytes.GetRange(2, 5));
            int numMeas = DataPacking.computeTwoBytes(bytes.GetRange(7, 2));
            numMeas += 2; // compensate for the blank and intensity Factor value
            // The header takes 9 bytes, each value 3 and the trailer 2. For example, a count of 10
            // becomes 12 values and needs 12*3+9+2 = 47 bytes. Longer input passes this check, and
            // its extra bytes are ignored.
            int length = (numMeas * 3) + 9 + 2;
            if (length > bytes.Count)
            {
                Debug.GetInstance().Log(Debug.LogLevel.Info,string.Format("The Byte-Array is invalid. Actual Size: {0}, Expected Size: {1}",bytes.Count, length));
                return null;
            }
            // Values start right after the header, at index 9.
            int bytecounter = 9;
            List<int> values = new List<int>(numMeas);
            for (int i = 0; i < numMeas; i++)
            {
                values.Add(DataPacking.computeThreeBytes(bytes.GetRange(bytecounter, 3)));
                bytecounter += 3;
            }
            // The flag bits come from byte 6, which is also the last byte of the timestamp range.
            bool flag = DataPacking.flag((int)bytes[6], 2);
            bool shift = DataPacking.flag((int)bytes[6], 1);
            // The time is passed as the timestamp; wavelength range and intensity factor stay zero.
            return new Spectrum(SpectrumFormat.G, SpectrumType.Absorbance, values, time, 0, 0, 0, flag, shift);
        }
        #endregion
    }
}
