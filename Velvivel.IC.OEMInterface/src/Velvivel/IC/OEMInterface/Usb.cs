/*
 * Finds a USB device by product id through NativeMethods and exchanges zero-terminated text
 * commands with it. The constructor claims the first connected device that is not in use and has
 * the requested product id, storing its index in m_iDeviceNumber, which every later read, write
 * and disconnect uses. Wr sends a command followed by a zero byte and a flush, and Rd collects
 * reply bytes until a zero byte. Read, ReadFullResponse and the two Write overloads pair one Wr
 * with one Rd and differ only in how they interpret the reply. Close or dispose releases the
 * device.
 */
using System;

namespace Velvivel.IC.OEMInterface
{
    public enum ACTION { GO, STOP, HOLD, QUERY }
}

namespace Velvivel.IC.OEMInterface.SourceFiles
{
    internal class CUsb
    {
        /// <summary>
        /// Product id the constructor matches against while choosing a device.
        /// </summary>
        private readonly int m_iProductId;
        /// <summary>
        /// Driver index of the claimed device, or -1 when none matched or after Close.
        /// </summary>
        private int m_iDeviceNumber;
        
        
        /// <summary>
        /// Parameterized constructor
        /// </summary>
        /// <param name="iProductId">USB product id of the device.</param>
        public CUsb(int iProductId)
        {
            m_iProductId = iProductId;
            m_iDeviceNumber = -1;

            // If no free device has the product id, the index stays -1.
            SetDeviceNumber();
        }


        /// <summary>
        /// Gets the total number of connected Velvivel USB Devices of that kind.
        /// </summary>
        /// <param name="iProductId">USB product id of the device.</param>
        /// <returns>Number of devices that are visible to the usb driver of the class library.</returns>
        public static int GetAmountOfConnectedDevices(int iProductId)
        {
            var iCount = 0;
                
            // The device count is queried again from the driver on each pass of the loop.
            for (var i = 0; i < GetAmountOfConnectedVelvivelUSBDevices(); i++)
            {
                ushort wProductId = 0;

                // A device whose product id cannot be read is left out of the count.
                if ((NativeMethods.getProductId(i, ref wProductId) !=
                     NativeMethods.USB770_ERR.USB770_OK))
                {
                    continue;
                }

                if (wProductId == iProductId)
                {
                    iCount++;
                }
            }

            return iCount;
        }

        /// <summary>
        /// Gets the total number of connected USB devices.
        /// </summary>
        /// <returns>Number of devices that are visible to the usb driver of the class library.</returns>
        public static int GetAmountOfConnectedVelvivelUSBDevices()
        {
            return NativeMethods.getDeviceCount();
        }

        /// <summary>
        /// Unlike GetAmountOfConnectedDevices, this skips devices the driver reports as in use, so
        /// it returns true only if a matching device could still be claimed.
        /// </summary>
        public static bool IsAvailableForUse(int iProductId)
        {
            for (var i=0;i < GetAmountOfConnectedVelvivelUSBDevices(); i++)
            {
                ushort wProductId = 0;

                if (NativeMethods.isInUse(i)!= 0)
                {
                    continue;
                }

                if(NativeMethods.getProductId(i,ref wProductId)!= NativeMethods.USB770_ERR.USB770_OK)
                {
                    continue;
                }

                if (wProductId == iProductId)
                {
                    return true;
                }
            }

            return false;
        }

        public void Close()
        {
            NativeMethods.disconnect(m_iDeviceNumber);
            m_iDeviceNumber = -1;
        }

        public virtual void dispose()
        {
            // Disconnects only while a device is held, but leaves the index unchanged, unlike
            // Close.
            if (m_iDeviceNumber >= 0)
            {
                NativeMethods.disconnect(m_iDeviceNumber);
            }
        }

        /// <summary>
        /// Reads data from device until result data produces a zero byte..
        /// </summary>
        /// <param name="strResponse">Data read from USB-Driver</param>
        /// <returns>USB_OK if all went well otherwise error code.</returns>
        public int Rd(ref string strResponse)
        {
            int iRc;
            var iByte = (byte)0;

            while (true)
            {
                // Each call reads one byte, so a reply is built up one byte at a time.
                iRc = (int)NativeMethods.read(m_iDeviceNumber, ref iByte);

                // Stops at the zero terminator or at the first driver error; any bytes read so far
                // stay in strResponse.
                if (iRc != (int)NativeMethods.USB770_ERR.USB770_OK || iByte == 0)
                {
                    break;
                }

                // Text is appended to whatever the caller passed in, so callers start from an
                // empty string.
                strResponse = strResponse + Convert.ToChar(iByte);
            }

            return iRc;
        }

        public int Read(string strCmd, ref string strResponse)
        {
            // Send...
            var iRc = Wr(strCmd);
            if (iRc != (int)NativeMethods.USB770_ERR.USB770_OK) return iRc;

            iRc = Rd(ref strResponse);
            if (iRc != (int)NativeMethods.USB770_ERR.USB770_OK) return iRc; 
                
            // A successful transfer returns the number that GetResponse parses from the reply, not
            // the driver status.
            return GetResponse(ref strResponse);
        }


        public int ReadFullResponse(string strCmd, ref string strResponse)
        {
            // Send...
            var iRc = Wr(strCmd);
            if (iRc != (int)NativeMethods.USB770_ERR.USB770_OK) return iRc;

            iRc = Rd(ref strResponse);
            if (iRc != (int)NativeMethods.USB770_ERR.USB770_OK)
            {
                return iRc;
            }
            return iRc;
        }


        public int Wr(string strCmd)
        {
            var iRc = (int)NativeMethods.USB770_ERR.USB770_OK;

            // Sending stops at the first byte the driver fails to write.
            for (var i = 0; i < strCmd.Length && iRc == (int)NativeMethods.USB770_ERR.USB770_OK; i++)
            {
                iRc = (int)NativeMethods.write(m_iDeviceNumber, (byte)strCmd[i]);
            }

            if (iRc == (int)NativeMethods.USB770_ERR.USB770_OK)
            {
                // The zero byte ends the command, matching the terminator Rd waits for; the flush
                // is attempted only after it is written.
                var err = NativeMethods.write(m_iDeviceNumber, 0);
                iRc = (int)err;
                if (err == NativeMethods.USB770_ERR.USB770_OK)
                {
                    iRc = (int)NativeMethods.flush(m_iDeviceNumber);
                }
            }

            return iRc;
        }

        public int Write(string strCmd)
        {
            var iRc = Wr(strCmd);

            if (iRc != (int)NativeMethods.USB770_ERR.USB770_OK) return iRc;

            var strResponse = string.Empty;
            iRc = Rd(ref strResponse);

            int iResponse;
            // If the reply is not an integer, iResponse becomes 0, so 0 is returned.
            int.TryParse(strResponse, out iResponse);

            // The caller receives either the device's numeric reply or the driver's error code.
            return iRc == (int)NativeMethods.USB770_ERR.USB770_OK ? iResponse : iRc;
        }

        public int Write(string strCmd, ref int iResponse)
        {
            var iRc = Wr(strCmd);

            if (iRc != (int)NativeMethods.USB770_ERR.USB770_OK) return iRc;

            var strResponse = string.Empty;
            iRc = Rd(ref strResponse);

            if (iRc == (int)NativeMethods.USB770_ERR.USB770_OK)
            {
                // When the read fails, iResponse keeps its previous value; when parsing fails it
                // is set to 0.
                int.TryParse(strResponse, out iResponse);
            }

            return iRc;
        }


        private int GetResponse(ref string response)
        {
            var responseCopy = response;

            // one can have percentage signs in the response!! First remove args if any we are only intereseted in error responses 

            var indexOfArgSeparator = response.IndexOf('=');
            if (indexOfArgSeparator >= 0)
            {
                // Keeps only the text after the first '='.
                responseCopy = responseCopy.Substring(0, 0) + responseCopy.Substring(indexOfArgSeparator + 1);
                
                // separate...
                var indexOfResponseSeparator = responseCopy.IndexOf("\r\n", 0, StringComparison.Ordinal);
                if (indexOfResponseSeparator >= 0)
                {
                    response = responseCopy.Substring(0, indexOfResponseSeparator);

                    int iResponse;
                    // The parsed text starts with "\r\n", which int.TryParse accepts as leading
                    // white space. For example, "X=abc\r\n0" leaves response as "abc" and returns
                    // 0.
                    var success = int.TryParse(responseCopy.Substring(indexOfResponseSeparator), out iResponse);
                    if (success)
                    {
                        return iResponse;
                    }
                }
            }

            // A reply without '=' or without "\r\n", or with a non-numeric tail, yields an empty
            // response and -1.
            response = string.Empty;
            return -1;
        }

        private void SetDeviceNumber()
        {
            ushort wProductId = 0;

            for (var i = 0; i < GetAmountOfConnectedVelvivelUSBDevices(); i++)
            {
                if (NativeMethods.isInUse(i)!= 0)
                {
                    continue;
                }

                if (NativeMethods.getProductId(i, ref wProductId) != NativeMethods.USB770_ERR.USB770_OK)
                {
                    continue;
                }

                if (wProductId != m_iProductId)
                {
                    continue;
                }
                
                // The first matching device wins, and the beep command is sent as soon as it is
                // claimed.
                m_iDeviceNumber = i;
                Write("0.SYS.Assembly.Beep=$G");
                break;
            }
        }
    }
}
