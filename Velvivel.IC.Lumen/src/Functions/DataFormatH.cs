/*
 * Decodes a format-H packet: a 16-byte header with timestamp, value count, wavelength shift,
 * intensity factor and blank, then the counted 3-byte values. Input that is too short is logged
 * and gives null.
 */
using System.Collections.Generic;
using Velvivel.IC.Lumen.Data;
using Velvivel.IC.Lumen.Utility;

namespace Velvivel.IC.Lumen.Functions
{
    class DataFormatH : IModeBehaviour
    {
        #region Implementation of IModeBehaviour
        public ISpectrum getSpectrum(List<int> bytes)
        {
            if (bytes == null)
                throw new System.ArgumentException("Invalid Parameter");


            // All 16 header bytes must be present before the count can be read.
            if (bytes.Count < 16)
            {
                Debug.GetInstance().Log(Debug.LogLevel.Info, string.Format("The Byte-Array is invalid. Size: {0}", bytes.Count));
                return null;
            }
            int time = DataPacking.computeFiveBytes(bytes.GetRange(2, 5));
            // The flag bits share byte 6 with the last timestamp byte, as in format G.
            bool flag = DataPacking.flag((int)bytes[6],2);
            bool shift = DataPacking.flag((int)bytes[6],1);
            int numMeas = DataPacking.computeTwoBytes(bytes.GetRange(7, 2)); // Number of Measuring Values
            int wShift = DataPacking.computeTwoBytes(bytes.GetRange(9, 2)); // WaveLengthShift value
            // By position in the Spectrum call below, this value fills blankIntensity, so the
            // spectrum's own IntensityFactor stays zero.
            int intensityFactor = DataPacking.computeTwoBytes(bytes.GetRange(11, 2)); // Intensity Factor value
            int blank = DataPacking.computeThreeBytes(bytes.GetRange(13, 3)); // Blank value    
            // Unlike G, the count is used as sent, with no extra two values. For example, 100
            // values need 100*3+16+2 = 318 bytes; bytes past that length are ignored.
            int length = (numMeas * 3) + 16 + 2;
            if (length > bytes.Count)
            {
                Debug.GetInstance().Log (1, string.Format("Number of measuring values: {0}",numMeas));
                Debug.GetInstance().Log(Debug.LogLevel.Info, string.Format("The Byte-Array is invalid: Expected Size: {0}, Actual Size: {1}", length, bytes.Count));
                return null;
            }
            // Values start right after the 3-byte blank, at index 16.
            int bytecounter = 16;
            List<int> values = new List<int>(numMeas);
            for (int i = 0; i <  numMeas; i++)
            {
                values.Add(DataPacking.computeThreeBytes(bytes.GetRange(bytecounter, 3)));
                bytecounter += 3;
            }
            // As in G, the time is the timestamp and the wavelength range stays zero; the spectrum
            // has no place for the wavelength shift and the blank.
            return new Spectrum(SpectrumFormat.H, SpectrumType.Absorbance, values, time, 0, 0, intensityFactor, flag, shift);
        }
        #endregion
    }
}
