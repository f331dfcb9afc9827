using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Array = System.Array;


namespace Velvivel.IC.Lumen.Utility
{
    /// <summary>
    /// Miscellaneous functions and extension methods
    /// </summary>
    static class Misc 
    {
        /// <summary>
        /// Discard invalid characters for text pool.
        /// </summary>
        /// <param name="polutedString"></param>
        /// <returns></returns>
        internal static string CleanString(string polutedString)
        {
            // Keeps only ASCII letters, digits and the characters in the range space through '-',
            // so "Lamp#1 (UV)" becomes "Lamp1 UV"; the range includes punctuation such as '!',
            // '(', ')' and ','.
            var rgx = new Regex("[^a-zA-Z0-9 -]");
            return rgx.Replace(polutedString, "");
        }

        /// <summary>
        /// Return a string with the bytes passed contained in the array in format XX.
        /// </summary>
        /// <param name="buffer">Input array</param>
        /// <param name="count">  the count of bytes to be read </param>
        /// <param name="startIndex">start position on array </param>
        /// <returns></returns>
        internal static string ConvertByteArrayToHex(Array buffer, int count, int startIndex = 0)
        {
            string s = string.Empty;
            try
            {
                // The loop bound is startIndex + count, so bytes run from startIndex up to index
                // startIndex + count - 1; with startIndex 4 and count 6 six bytes are formatted.
                for (int i = startIndex; i < startIndex + count; i++)
                {
                    // Each byte is written as two uppercase hex digits plus a space, so { 0x0A,
                    // 0xFF } gives "0A FF ".
                    s += string.Format("{0:X2} ", buffer.GetValue(i));
                    if (((i + 1) % 16) == 0)
                    {
                        s += string.Empty;
                    }
                }
            }
            catch(Exception exception)
            {
                Debug.GetInstance().LogErrorFormat(Debug.LogLevel.Info, "{0}", exception);
            }
            return s;
        }


        /// <summary>
        /// Converts a byte array into structure
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="bytes"></param>
        /// <returns></returns>
        internal static T ToStructure<T>(this byte[] bytes) where T : struct
        {
            // The array is pinned so the garbage collector cannot move it while PtrToStructure
            // reads from its address.
            GCHandle handle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            IntPtr rawDatos = handle.AddrOfPinnedObject();
            T data;

            try
            {
                data = (T)Marshal.PtrToStructure(rawDatos, typeof(T));
            }
            finally
            {
                handle.Free();
            }

            return data;
        }

        /// <summary>
        /// Same as ToStructure but never throws; on any failure the structure is default(T) and the
        /// exception is logged.
        /// </summary>
        internal static bool TryToStructure<T>(this byte[] bytes, out T structure) where T : struct
        {
            bool result;
            try
            {
                structure = bytes.ToStructure<T>();
                result = true;
            }
            catch (Exception exception)
            {
                structure = default(T);
                result = false;
                Debug.GetInstance().LogErrorFormat(Debug.LogLevel.Info, "{0}", exception);
            }
            return result;
        }


        /// <summary>
        /// NoInlining keeps this method as its own stack frame, so the frame indexes below point at
        /// its callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// Returns the name of immediate calling method.
        /// </summary>
        /// <returns></returns>
        internal static string GetCurrentMethod()
        {
            var st = new StackTrace();
            // Frame 0 is this method, so frame 1 is the method that called it.
            StackFrame sf = st.GetFrame(1);

            return sf.GetMethod().Name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// Returns the name of second calling method.
        /// </summary>
        /// <returns></returns>
        internal static string GetCallingMethod()
        {
            var st = new StackTrace();
            // Frame 2 skips this method and its direct caller, giving the caller's caller.
            StackFrame sf = st.GetFrame(2);

            return sf.GetMethod().Name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// Find if any of the calling methods has been the specified method
        /// </summary>
        /// <param name="methodName">Method name to find in the stack trace</param>
        /// <returns></returns>
        internal static bool FindCallingMethod(string methodName)
        {
            bool found = false;
            StackTrace stackTrace = new StackTrace();
            // Only frames 0 to 3 are searched, and frame 0 is this method itself; GetFrame returns
            // null when the stack is shallower, which then throws here.
            for (int index = 0; index < 4; index++)
            {
                var stackFrame = stackTrace.GetFrame(index);
                if (stackFrame.GetMethod().Name == methodName)
                {
                    found = true;
                    break;
                }
            }

            return found;
        }
    }

}
