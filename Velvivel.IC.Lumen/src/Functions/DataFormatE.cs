/*
 * Decodes a fixed-size format-E packet into a Spectrum of four absorbance values. A wrong length
 * or a failed checksum is logged and gives null.
 */
using System.Collections.Generic;
using Velvivel.IC.Lumen.Data;
using Velvivel.IC.Lumen.Utility;

namespace Velvivel.IC.Lumen.Functions
{
    class DataFormatE : IModeBehaviour
    {
        /// <summary>
        /// Whole packet size. Bytes 2..6 hold the timestamp, 7..22 hold four 4-byte values and
        /// 23..24 hold the checksum; the first two and last two bytes are not read.
        /// </summary>
        private const int DataLength = 27;
        private const int ValueCounter = 4;

        #region Implementation of IModeBehaviour
        public ISpectrum getSpectrum(List<int> bytes)
        {
            if (bytes == null)
                throw new System.ArgumentException("Invalid Parameter");

            if (bytes.Count != DataLength)
            {
                Debug.GetInstance().Log(Debug.LogLevel.Info, "Incorrect datalength for Dataformat E");
                return null;
            }

            int time = DataPacking.computeFiveBytes(bytes.GetRange(2, 5)); // Timestamp
            int a = DataPacking.computeFourBytes(bytes.GetRange(7, 4)); // Absorption values
            int b = DataPacking.computeFourBytes(bytes.GetRange(11, 4));
            int c = DataPacking.computeFourBytes(bytes.GetRange(15, 4));
            int d = DataPacking.computeFourBytes(bytes.GetRange(19, 4));
            int checksum = DataPacking.computeTwoBytes(bytes.GetRange(23, 2)); // Checksum
            // Both bits come from byte 10, which is also the last byte of value a.
            bool flag = DataPacking.flag((int)bytes[10], 3);
            bool shift = DataPacking.flag((int)bytes[10], 2);
            // The checksum covers bytes 2 through 22, that is the timestamp and the values but not
            // the checksum itself.
            if (!DataPacking.checksum(bytes.GetRange(2, 21), checksum))
            {
                Debug.GetInstance().Log(Debug.LogLevel.Info, "Incorrect Checksum");
                return null;
            }

            List<int> values = new List<int>(ValueCounter) { a, b,c,d }; 
            // By position, time fills the firstWavelength parameter, and the intensity factor
            // stays zero.
            return new Spectrum(SpectrumFormat.E, SpectrumType.Absorbance, values, time, 0, 0, 0, flag, shift);
        }

        #endregion
    }
}
