/*
 * Holds a USB string descriptor: ParseByteArray takes the length and type from the first two
 * bytes, copies the raw bytes into BYTE_ARRAY and decodes the rest as UTF-16 little-endian text
 * into STR.
 */
using System;
using System.Text;

namespace Velvivel.IC.Control.VADetector.usbio.structs
{

	using Debug = mireria.sys.Debug;

	public class USBStringDescriptor:USBCommonDescriptor
	{
        public static int MAX_DESCRIPTOR_BUFFER_SIZE = 2047;
        public static int SIZE = MAX_DESCRIPTOR_BUFFER_SIZE;

        public String STR = String.Empty;
		public byte[] BYTE_ARRAY = new byte[MAX_DESCRIPTOR_BUFFER_SIZE];
	
		public USBStringDescriptor()
		{
			SIZE = MAX_DESCRIPTOR_BUFFER_SIZE;
		}
		
        public void ParseByteArray(byte[] bytes, int length)
        {
            try
            {
                // A length outside 2..bytes.Length leaves every field unchanged, and any exception
                // is caught and its message printed.
                if ((length >= 2) && (length <= bytes.Length))
                {
                    B_LENGTH = bytes[0];
                    B_DESCRIPTOR_TYPE = bytes[1];
                    int count = bytes.Length < MAX_DESCRIPTOR_BUFFER_SIZE ? bytes.Length : MAX_DESCRIPTOR_BUFFER_SIZE;
                    Array.Copy(bytes, 0, BYTE_ARRAY, 0, count);

                    byte[] pBUEFFER = BYTE_ARRAY;
                    if (pBUEFFER != null)
                    {
                        // Bytes 2 to length-1 hold the text, so a length of 10 yields 8 bytes and
                        // 4 characters.
                        STR = Encoding.Unicode.GetString(pBUEFFER, 2, length - 2);
                    }
                }
            }
            catch (Exception e)
            {
                Debug.Println(e.Message);
            }
        }
	}
}
