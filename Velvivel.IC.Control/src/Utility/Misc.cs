using Velvivel.IC.Control.Communication;
using System;
using System.Reflection;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using System.Linq;

namespace Velvivel.IC.Control.Utility
{
    internal static class Misc
    {
        /// <summary>
        /// Convert bytes array to float
        /// </summary>
        /// <param name="array">Array to convert to float values</param>
        /// <returns></returns>
        internal static float[] ConvertByteArrayToFloat(byte[] array)
        {
            // Trailing bytes beyond a multiple of four are ignored; for example, 10 bytes yield 2
            // floats.
            var floatVal = new float[array.Length / 4];
            try
            {
                for (int i = 0; i < floatVal.Length; i++)
                {
                    if (BitConverter.IsLittleEndian)
                    {
                        // Each 4-byte group is reversed in place because the data is big-endian;
                        // the caller's array is changed, so converting it twice gives wrong
                        // values.
                        Array.Reverse(array, i * 4, 4);
                    }
                    floatVal[i] = BitConverter.ToSingle(array, i * 4);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, @"{0}", ex);
            }
            return floatVal;
        }

        /// <summary>
        /// Hex dump up to a certain length of a hex buffer (zero based index)
        /// </summary>
        /// <param name="buffer">the hex buffer</param>
        /// <param name="count">the total size of buffer</param>
        /// <param name="startIndex">the location of where to start hex dump, zero-based</param>
        /// <returns>the concatenation of the hex values</returns>
        internal static string ConvertByteArrayToHex(this Array buffer, int count, int startIndex)
        {
            var hexDumpValues = string.Empty;
            try
            {
                // count is an end index, not a length: startIndex 4 with count 8 dumps four bytes,
                // at indexes 4 to 7.
                for (int i = startIndex; i < count; i++)
                {
                    hexDumpValues += string.Format(@"{0:X2} ", buffer.GetValue(i));
                    if ((i + 1) % 16 == 0)
                    {
                        hexDumpValues += string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, @"{0}", ex);
            }
            return hexDumpValues;
        }

        /// <summary>
        /// Convert bytes array to integer
        /// </summary>
        /// <param name="value">value to convert to integer</param>
        /// <returns>integer representation of byte values</returns>
        internal static int ConvertByteArrayToInt(byte[] value)
        {
            // A result of -1 means conversion failed, but it is also a valid decoded value.
            var result = -1;
            try
            {
                if (BitConverter.IsLittleEndian)
                {
                    // The whole array is reversed in place, so only a 4-byte array keeps the
                    // big-endian reading; longer input reads its last four bytes reversed.
                    Array.Reverse(value);
                }
                result = BitConverter.ToInt32(value, 0);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, @"{0}", ex);
            }
            return result;
        }

        /// <summary>
        /// Convert array of bytes to string
        /// </summary>
        /// <param name="array">array to convert</param>
        /// <param name="index">index offset</param>
        /// <param name="count">number of bytes to convert</param>
        /// <returns>converted string</returns>
        internal static string ConvertByteArrayToString(byte[] array, int index, int count)
        {
            var result = string.Empty;
            try
            {
                // Bytes are decoded as big-endian UTF-16, so count should be even; each character
                // takes two bytes.
                result = Encoding.BigEndianUnicode.GetString(array, index, count);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, @"{0}", ex);
            }
            return result;
        }

        /// <summary>
        /// Convert hex string to byte array
        /// </summary>
        /// <param name="hexString">string to convert</param>
        /// <returns>bye array of hex values</returns>
        internal static byte[] ConvertHexStringToByteArray(this string hexString)
        {
            // An odd length is only logged; the final lone digit is then dropped, since the buffer
            // length rounds down.
            if (hexString.Length % 2 != 0)
            {
                Debug.GetInstance().LogError(1, string.Format(CultureInfo.InvariantCulture, @"The binary key cannot have an odd number of digits: {0}", hexString));
            }

            var buffer = new byte[hexString.Length / 2];
            try
            {
                for (int i = 0; i < buffer.Length; i++)
                {
                    String byteValue = hexString.Substring(i * 2, 2);
                    buffer[i] = byte.Parse(byteValue, System.Globalization.NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                }
            }
            catch (Exception ex)
            {
                // On a bad digit, bytes parsed so far are kept and the rest stay zero.
                Debug.GetInstance().LogErrorFormat(1, @"{0}", ex);
            }
            return buffer;
        }

        /// <summary>
        /// Convert hex values to ascii
        /// </summary>
        /// <param name="hexValue">hex value</param>
        /// <returns>ascii string of hex value</returns>
        internal static string ConvertHexToString(this string hexValue)
        {
            var strValue = string.Empty;
            try
            {
                while (hexValue.Length > 0)
                {
                    // Each pair of hex digits becomes one character; "4142" gives "AB". An odd
                    // length throws on the last pair and returns the partial string.
                    strValue += Convert.ToChar(Convert.ToUInt32(hexValue.Substring(0, 2), 16)).ToString(CultureInfo.InvariantCulture);
                    hexValue = hexValue.Substring(2, hexValue.Length - 2);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, @"{0}", ex);
            }
            return strValue;
        }

        /// <summary>
        /// Convert ascii string to hex
        /// </summary>
        /// <param name="asciiString">ascii string to convert</param>
        /// <returns>hex of converted ascii string</returns>
        internal static string ConvertStringToHex(string asciiString)
        {
            var hex = string.Empty;
            try
            {
                foreach (var c in asciiString)
                {
                    int tmp = c;
                    // Characters above 0xFF produce more than two digits, so the output can no
                    // longer be split back into pairs.
                    hex += string.Format("{0:x2}", Convert.ToUInt32(tmp.ToString(CultureInfo.InvariantCulture)));
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, @"{0}", ex);
            }
            return hex;
        }

        /// <summary>
        /// Convert to string
        /// </summary>
        /// <param name="buffer">buffer to convert</param>
        /// <param name="count">number of chars to convert</param>
        /// <returns></returns>
        internal static string ConvertToString(this byte[] buffer, int count)
        {
            var convertedValue = string.Empty;
            try
            {
                // BitConverter gives "41-42", which becomes "4142" and then "AB" once the dashes
                // are removed.
                var hex = BitConverter.ToString(buffer, 0, count);

                // remove dash to convert to ascii
                hex = hex.Replace(@"-", string.Empty);

                // convert to ascii
                convertedValue = ConvertHexToString(hex);

                // remove trailing \r\n0\0
                convertedValue = convertedValue.Replace("\r\n0\0", string.Empty);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, @"{0}", ex);
            }
            return convertedValue;
        }

        /// <summary>
        /// find constant name given a value
        /// </summary>
        /// <typeparam name="T">constant type</typeparam>
        /// <param name="containingType">type of constant</param>
        /// <param name="value">value of constant</param>
        /// <returns>name of constant</returns>
        internal static string FindConstantName<T>(Type containingType, T value)
        {
            var name = string.Empty;
            try
            {
                if (containingType != null)
                {
                    // Only public static fields of exactly type T are matched; the first match
                    // wins, and null is returned when none match.
                    var result = from field in containingType.GetFields(BindingFlags.Static | BindingFlags.Public)
                                 where field.FieldType == typeof(T)
                                 let comparer = System.Collections.Generic.EqualityComparer<T>.Default
                                 where comparer.Equals(value, (T)field.GetValue(null))
                                 select field.Name;
                    name = result.FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, @"{0}", ex);
            }
            return name;
        }

        /// <summary>
        /// find constant value given a name
        /// </summary>
        /// <typeparam name="T">constant type</typeparam>
        /// <param name="containingType">type of constant</param>
        /// <param name="name">name of constant</param>
        /// <returns>value of constant</returns>
        internal static int FindConstantValue<T>(Type containingType, T name)
        {
            var value = -1;
            try
            {
                if (containingType != null)
                {
                    // The value of the first field of type T whose name matches is returned; it is
                    // -1 when there is none.
                    var fields = containingType.GetFields(BindingFlags.Static | BindingFlags.Public).Where(@field => @field.FieldType == typeof(T) && @field.Name == Convert.ToString(name, CultureInfo.InvariantCulture)).ToList();
                    foreach (var field in fields)
                    {
                        value = (int)field.GetValue(null);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, @"{0}", ex);
            }
            return value;
        }

        /// <summary>
        /// Retrieve the name of an enum.
        /// </summary>
        /// <param name="enumType">Enum's type</param>
        /// <param name="value">the value of the enum</param>
        /// <returns>the constant name</returns>
        internal static string GetEnumName(Type enumType, int value)
        {
            // This returns null when no member has the value.
            return Enum.GetName(enumType, value);
        }

        /// <summary>
        /// Converts a byte array to its hex string representation, 
        /// with each byte represented by 2 hex characters separated by a space.
        /// </summary>
        /// <param name="data">The byte array to convert.</param>
        /// <param name="offset">The offset at which to start the conversion.</param>
        /// <param name="length">The number of bytes to convert.</param>
        /// <returns>A StringBuilder containing the hex string representation.</returns>
        internal static StringBuilder GetHexString(byte[] data, int offset, int length)
        {
            var hex = new StringBuilder(length * 3);
            try
            {
                for (var i = offset; i < offset + length; i++)
                {
                    // Each byte adds three characters, so the builder capacity length * 3 fits the
                    // output exactly.
                    hex.Append(data[i].ToString(@"X2") + @" ");
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, @"{0}", ex);
            }
            return hex;
        }

        /// <summary>
        /// replace the decimal point according to the culture info
        /// </summary>
        /// <param name="value">the value</param>
        /// <returns>the decimal point</returns>
        internal static string ReplaceDecimalPoint(string value)
        {
            var returnVal = value;
            try
            {
                var nfi = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;
                var sep = nfi.NumberDecimalSeparator;

                // Only one kind of separator is replaced: a string holding both "." and "," gets
                // only its dots changed.
                if (value.Contains(@".") && sep != @".")
                {
                    returnVal = value.Replace(@".", sep);
                }
                else if (value.Contains(@",") && sep != @",")
                {
                    returnVal = value.Replace(@",", sep);
                }
            }
            catch (System.Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, @"{0}", ex);
            }
            return returnVal;
        }

        /// <summary>
        /// convert string array to byte array
        /// </summary>
        /// <param name="text">input string array to convert</param>
        /// <returns>converted byte array</returns>
        internal static byte[] StringToByteArray(this string[] text)
        {
            var bytes = new byte[text.Length];
            try
            {
                for (int i = 0; i < text.Length; i++)
                {
                    var tmp = text[i].ToString(CultureInfo.InvariantCulture);
                    // Blank entries are left as zero, so the output always has the same length as
                    // the input.
                    if (!string.IsNullOrEmpty(tmp.Trim()))
                    {
                        bytes[i] = byte.Parse(tmp, NumberStyles.HexNumber);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, @"{0}", ex);
            }
            return bytes;
        }

        /// <summary>
        ///Signal packet value
        /// </summary>
        /// <param name="obj">int value</param>
        /// <returns>signaled packet string value</returns>
        internal static byte[] StructureToByteArray(object obj)
        {
            var len = Marshal.SizeOf(obj);
            var arr = new byte[len];
            try
            {
                var ptr = Marshal.AllocHGlobal(len);
                // The destination block is freshly allocated, so passing false keeps the marshaller
                // from freeing old contents first.
                Marshal.StructureToPtr(obj, ptr, false);
                Marshal.Copy(ptr, arr, 0, len);
                // The free is skipped if the copy throws, so that failure leaks the unmanaged
                // block.
                Marshal.FreeHGlobal(ptr);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, @"{0}", ex);
            }
            return arr;
        }

        internal static byte[] ToByteArray<T>(this T structure) where T : struct
        {
            var len = Marshal.SizeOf(structure);
            var arr = new byte[len];
            try
            {
                var ptr = Marshal.AllocHGlobal(len);
                Marshal.StructureToPtr(structure, ptr, false);
                Marshal.Copy(ptr, arr, 0, len);
                Marshal.FreeHGlobal(ptr);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, @"{0}", ex);
            }
            return arr;
        }

        internal static T ToStructure<T>(this byte[] bytes) where T : struct
        {
            // The array is pinned so the garbage collector cannot move it while the marshaller
            // reads it; an array shorter than T reads past its end.
            var handle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            var ptr = handle.AddrOfPinnedObject();
            T structure;
            try
            {
                structure = (T)Marshal.PtrToStructure(ptr, typeof(T));
            }
            finally
            {
                handle.Free();
            }
            return structure;
        }

        internal static bool TryToStructure<T>(this byte[] bytes, out T structure) where T : struct
        {
            bool result;
            try
            {
                structure = ToStructure<T>(bytes);
                result = true;
            }
            catch (Exception ex)
            {
                // On failure the out value is default(T) and the error is logged.
                structure = new T();
                result = false;
                Debug.GetInstance().LogErrorFormat(1, @"{0}", ex);
            }
            return result;
        }
    }
}
