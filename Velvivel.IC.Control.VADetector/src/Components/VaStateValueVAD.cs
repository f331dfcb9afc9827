/*
 * Decodes the detector's state block, a byte array from the PIC, into range mode, gain,
 * multiplexer channel, coarse DAC and a validity flag. processStateData must run before the
 * getters reflect hardware; until then they return the field initializers. It checks a big-endian
 * version word in bytes 0-1, takes the coarse DAC from bytes 4-5, the range bits from byte 6 and
 * the low 12 bits of bytes 12-13 as the multiplexer channel (0xF1 0x23 gives 0x123), then logs the
 * result. testAdjustData reads the same 14-byte layout field by field and only logs it.
 */
using Velvivel.IC.Control.VADetector.Utilities;
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace Velvivel.IC.Control.VADetector.Components
{
    /// <summary>
    /// ActstatusType class contains the valid state of the VA detector.
    /// </summary>
    public class VaStateValueVAD : VaStateValueVadIF
    {
        /// <summary>
        /// Turns false on null input or a version mismatch and true only after a full decode; other
        /// failures leave its previous value.
        /// </summary>
        private Boolean myIsValid = false;

        //  Bit 6   Bit 5   Bit 4   Bit 3   Bit 2   Bit 1  Bit 0   Gain
        //  -144n 	-720n 	??? 	100uA 	20uA 	??? 	2uA 	X
        // ???   100uA   20uA   ???   2uA 	1   (Bit 6 dominiert Bit 4?)
        //   200m 	20m 	2m 	200u 	20u 		2u 	0
        //          100uA 	20uA 		2uA 	0
        //   ??? 	??? 	??? 	??? 	??? 		??? 	??? (Bit 6 dominiert Bit 4?)
        // 32       40      48      49      51      54      54		RV MODE
        // 64       1       1       1       1       1       1		RV GAIN
        // => Cell on: RvMode = 32, RvGain = 64
        private int VERSION = 1;
        /// <summary>
        /// Start values before the first decode; with gain 0, isCellOn reports false.
        /// </summary>
        private int rvMode = 0x28;
        private int rvGain = 0;
        private int muxChanel = 0x14;
        private int voltageDac = 0x8000;

        /// <summary>
        /// Keeps the selected bits at their original position instead of shifting them down, e.g.
        /// getBits(0x68, 3, 3) masks with 7 &lt;&lt; 3 = 0x38 and returns 0x28.
        /// </summary>
        private static int getBits(int value, int startBit, int numBits)
        {
            int mask = (1 << numBits) - 1;
            mask <<= startBit;
            return value & mask;
        }


        /// <summary>
        /// Writes validity and the four decoded fields in hex as one log line at level 1.
        /// </summary>
        private void logData()
        {
            StringBuilder tempStringBuilder = new StringBuilder();                        
            tempStringBuilder.Append("Valid: " + myIsValid.ToString());            
            tempStringBuilder.Append(", RV Mode: " + String.Format("{0:X}", rvMode));
            tempStringBuilder.Append(", RV Gain: " + String.Format("{0:X}", rvGain));
            tempStringBuilder.Append(", MUX: " + String.Format("{0:X}", muxChanel));
            tempStringBuilder.Append(", DAC grob: " + String.Format("{0:X}", voltageDac));            
            Debug.GetInstance().Log(1, tempStringBuilder.ToString());
        }       

        /// <summary>
        /// Process State-Data from PIC
        /// </summary>
        /// <param name="data">state data</param>
        public void processStateData(byte[] data)
        {
            // Null only clears the flag; the fields keep their last decoded values.
            if (data == null) { 
                myIsValid = false;
            } else {
                try
                { 
                    MemoryStream bis = new MemoryStream(data);
                    BinaryReader dis = new BinaryReader(bis);						

                    // VERSION                    
                    int testVERSION = ((data[0] << 8) + data[1]);
                    // A mismatch clears the flag and throws before any field is changed, so the
                    // previous values remain.
                    if (VERSION != testVERSION)
                    {
                        myIsValid = false;
                        String tempStr = "Versionsnummer der Datenstruktur ACTSTATUS_TYPE stimmt nicht überein. Soll: " + VERSION.ToString() + ", Ist: " + testVERSION.ToString();
			            Debug.GetInstance().LogWarning(1, tempStr);
                        throw new Exception(tempStr);                    
                    }
                            						
                    dis.ReadUInt16();

                    // Big-endian from bytes 4-5, so 0x80 0x00 gives 0x8000.
                    voltageDac = (data[4] << 8) + data[5];

                    // Range
                    // Bit 3,4,5 - RV MODE						
                    // Bit 6     - RV GAIN						
                    byte tempByte = data[6];
                    // Masked but not shifted: rvMode is one of 0, 8, ..., 56 and rvGain is 0 or
                    // 64; byte 0x68 gives mode 0x28 and gain 64.
                    rvMode = getBits(tempByte, 3, 3);
                    rvGain = getBits(tempByte, 6, 1);

                    dis.ReadSByte();
                    dis.ReadSByte();
                    dis.ReadSByte();
                    dis.ReadSByte();
                    dis.ReadSByte();


                    // Mux 
                    muxChanel = getBits(((data[12] << 8) + data[13]), 0, 12);
					
                    bis.Close();					
                    // Set only after every field is decoded; an array under 14 bytes throws
                    // IndexOutOfRangeException on the way, possibly after some fields were
                    // overwritten, and leaves the flag as it was.
                    myIsValid = true;
                    logData();
                    
					
                }
                catch (IOException ioe)
                {
                    // Only IOException is caught and rethrown as a plain Exception; index and
                    // version errors pass through unchanged.
                    Debug.GetInstance().LogFormat(1, "IOException:{0}", ioe);
                    throw new Exception("IOException");
                }
            }
        }

        /// <summary>
        /// Returns the acktstatus of the controll data
        /// </summary>
        /// <returns>true:if valid ,false:if not valid</returns>
        public Boolean isValid()
        {
            return myIsValid;
        }

        /// <summary>
        /// geter MESSBEREICH
        /// </summary>
        /// <returns>Messbereich</returns>
        public int getRvMode()
        {
            // Returns bits 3-5 of the range byte in place, not as 0-7.
            return rvMode;
        }

        /// <summary>
        /// getter MESSEMPFINDLICHKEIT
        /// </summary>
        /// <returns>Messempfindlichkeit</returns>
        public int getRvGain()
        {
            return rvGain;
        }

        /// <summary>
        /// geter MUX_CHANNEL
        /// </summary>
        /// <returns>MUX CHANNEL</returns>
        public int getMuxChanel()
        {
            return muxChanel;
        }
		
		 public int getVoltageDac()
        {
            return voltageDac;
        }
		
        public bool isCellOn()
        {
            // Range byte 0x60 (bits 5 and 6 set) decodes to mode 32 and gain 64 and reads as on;
            // 0x68 gives mode 40 and reads as off.
            if( (rvMode == 32) && (rvGain == 64) ) {
                return true;
            } else {
                return false;
            }
        }

        /// <summary>
        /// Logs each field of a state or adjust block without changing any field of this object.
        /// </summary>
        public void testAdjustData(byte[] data)
        {
            try
            {
                MemoryStream bis = new MemoryStream(data);
                BinaryReader dis = new BinaryReader(bis);

                // BinaryReader reads 16-bit words little-endian, so bytes 0x00 0x01 log as 100
                // here while processStateData decodes them as version 1.
                Debug.GetInstance().Log(1,"Version: " + String.Format("{0:X}", dis.ReadUInt16()));

                Debug.GetInstance().Log(1, "DAC fein: " + String.Format("{0:X}", dis.ReadUInt16()));
                Debug.GetInstance().Log(1, "DAC grob: " + String.Format("{0:X}", dis.ReadUInt16()));
                Debug.GetInstance().Log(1, "RV: " + String.Format("{0:X}", dis.ReadSByte()));
                Debug.GetInstance().Log(1, "SM: " + String.Format("{0:X}", dis.ReadSByte()));
                Debug.GetInstance().Log(1, "VALVE: " + String.Format("{0:X}", dis.ReadSByte()));
                Debug.GetInstance().Log(1, "Stir Fan (Bit 0): " + String.Format("{0:X}", dis.ReadSByte()));
                Debug.GetInstance().Log(1, "DAC Stir: " + String.Format("{0:X}", dis.ReadSByte()));
                Debug.GetInstance().Log(1, "dummy: " + String.Format("{0:X}", dis.ReadSByte()));
                Debug.GetInstance().Log(1, "MUX: " + String.Format("{0:X}", dis.ReadUInt16()));

                bis.Close();
            }
            catch (IOException ioe)
            {
                // A block shorter than 14 bytes ends in EndOfStreamException, an IOException,
                // logged as a warning before the rethrow; null data throws ArgumentNullException
                // from the MemoryStream constructor, which this handler does not catch.
                Debug.GetInstance().LogWarningFormat( 1, "IOException: {0}", ioe);
                throw new Exception("IOException");
            }
        }
    }
}
