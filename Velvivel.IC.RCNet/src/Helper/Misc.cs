/*
 * Groups unrelated static helpers for the driver: filtering strings, hex dumps, converting between
 * byte arrays and marshaled structs, naming methods on the call stack, cloning by XML round-trip,
 * logging a sequence, turning device property values into enum member names, normalising decimal
 * separators, unit label strings and an XML serializer. Most helpers catch their own exceptions,
 * log them through Debug at level 1 and return a fallback value instead of throwing. Debug only
 * writes such entries when the registry DebugLevel is at least 1, and that level is 0 when the
 * value is missing.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.CompilerServices;
using System.IO;
using System.Text.RegularExpressions;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Globalization;
using Agilent.RapidControl.DataInterfaces;
using Velvivel.IC.RCNet.Communication;
using Agilent.RapidControl.SequenceInterfaces;
using Velvivel.IC.Control.Interfaces;


namespace Velvivel.IC.RCNet.Helper
{
    /// <summary>
    /// Represents miscellaneous functions.
    /// </summary>
    internal static class Misc
    {
        #region CleanString
        /// <summary>
        /// Removes all unwanted characters from a string.
        /// </summary>
        /// <param name="polutedString">The string to remove the unwanted chars from.</param>
        /// <returns>The formated string.</returns>
        internal static string CleanString(string polutedString)
        {
            // Inside the class, a hyphen before the closing bracket is literal, so letters,
            // digits, space and hyphen survive and everything else is dropped, e.g. "Pump_1.A"
            // becomes "Pump1A"; a null input makes Regex.Replace throw, and this method does not
            // catch it.
            Regex charFilter = new Regex("[^a-zA-Z0-9 -]");
            return charFilter.Replace(polutedString, "");
        }
        #endregion

        #region ConvertByteArrayToHex
        /// <summary>
        /// Converts a byte array to a hex string.
        /// </summary>
        /// <param name="buffer">The byte buffer.</param>
        /// <param name="count">The number of bytes in the buffer.</param>
        /// <param name="startIndex">The start index in buffer.</param>
        /// <returns>The string.</returns>
        internal static string ConvertByteArrayToHex(Array buffer, int count, int startIndex)
        {
            string line = string.Empty;
            try
            {
                // count is used as the end index, not as a length: elements from startIndex up to
                // but not including count are written as two upper-case hex digits and a space
                // each, e.g. bytes 0A, FF, 01 give "0A FF 01 " with a trailing space.
                for (int i = startIndex; i < count; i++)
                {
                    line += string.Format("{0:X2} ", buffer.GetValue(i));
                    if ((i + 1) % 16 == 0)
                    {
                        line += string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                // On failure the error is logged, and the part of the line built so far is still
                // returned.
                Debug.LogErrorFormat(1, "{0}", ex);
            }
            return line;
        }
        #endregion

        #region ToStructure
        /// <summary>
        /// Converts a byte array into a structure.
        /// </summary>
        /// <typeparam name="T">The structure type.</typeparam>
        /// <param name="bytes">The array.</param>
        /// <returns>The structure.</returns>
        internal static T ToStructure<T>(this Byte[] bytes) where T : struct
        {
            // The array is pinned so the garbage collector cannot move it while PtrToStructure
            // reads from its address; the finally block unpins it even when marshaling throws.
            GCHandle handle = GCHandle.Alloc(bytes, GCHandleType.Pinned);

            IntPtr rawDatsAddress = handle.AddrOfPinnedObject();

            try
            {
                // T is filled from the array using its marshaled layout, starting at the array's
                // first byte.
                return (T)Marshal.PtrToStructure(rawDatsAddress, typeof(T));
            }
            finally
            {
                handle.Free();
            }
        }
        #endregion

        #region GetCurrentMethod
        /// <summary>
        /// NoInlining keeps this method as its own stack frame; frame 0 is this method, so frame 1
        /// is the method that called it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetCurrentMethod()
        {
            StackTrace stackTrace = new StackTrace();
            return stackTrace.GetFrame(1).GetMethod().Name;
        }
        #endregion

        #region GetCallingMethod
        /// <summary>
        /// Frame 2 skips this method and its direct caller, e.g. when A calls B and B calls
        /// GetCallingMethod, the result is A.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetCallingMethod()
        {
            StackTrace stackTrace = new StackTrace();
            return stackTrace.GetFrame(2).GetMethod().Name;
        }
        #endregion

        #region FindCallingMethod
        /// <summary>
        /// Checks the first four frames, starting with this method itself at frame 0, for a method
        /// with the given name; only names are compared, so overloads and same-named methods in
        /// other classes also match.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FindCallingMethod(string methodName)
        {
            bool isFound = false;
            StackTrace stackTrace = new StackTrace();
            for (int i = 0; i < 4; i++)
            {
                if (stackTrace.GetFrame(i).GetMethod().Name == methodName)
                {
                    isFound = true;
                    break;
                }
            }
            return isFound;
        }
        #endregion

        #region Clone
        /// <summary>
        /// Copies an object by writing it to XML with XmlSerializer and reading it back, so only
        /// the members that serializer handles are carried over; a null item gives default(T).
        /// </summary>
        public static T Clone<T>(this object item)
        {
            if (item == null)
            {
                return default(T);
            }

            // The XML is written for the item's runtime type but read back as T, so both must map
            // to the same XML. If either step fails, it is logged and Deserialize returns null,
            // which a reference-type T passes on as null.
            string xml = Misc.Serialize(item);
            T clone = (T)Misc.Deserialize(typeof(T), xml);
            return clone;
        }

        /// <summary>
        /// Convert a supported XML schema data type into a value of .NET type object.
        /// </summary>
        /// <param name="sourceData">The .NET type to be created.</param>
        /// <param name="xml">The XML data to be converted.</param>
        /// <returns>The .NET type that corresponding to the supported XML schema</returns>
        private static object Deserialize(Type sourceData, string xml)
        {
            try
            {
                // Returns the deserialized object, or null after logging when the serializer or
                // the reader throws.
                XmlSerializer xmlSerializer = new XmlSerializer(sourceData);
                using (StringReader reader = new StringReader(xml))
                {
                    return xmlSerializer.Deserialize(reader);
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(1, string.Format("{0}", ex));
            }
            return null;
        }

        /// <summary>
        /// Serializes the specified data source. 
        /// </summary>
        /// <param name="dataSource">The object definition.</param>
        /// <returns>Serialized data source.</returns>
        private static string Serialize(object dataSource)
        {
            string xml = string.Empty;
            try
            {
                // GetType is called inside the try, so a null argument is logged and the empty
                // string is returned.
                XmlSerializer xmlSerializer = new XmlSerializer(dataSource.GetType());
                using (StringWriter textWriter = new StringWriter())
                {
                    xmlSerializer.Serialize(textWriter, dataSource);
                    xml = textWriter.ToString();
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(1, string.Format("{0}", ex));
            }
            return xml;
        }
        #endregion

        #region LogSequenceInfo
        /// <summary>
        /// Writes each field of the sequence, of every entry and of every injector as a separate
        /// Debug.Log line at the given level. Debug.Log names the calling method from the stack, so
        /// each line is tagged with LogSequenceInfo. The strings are built before Debug.Log
        /// compares the level, so the work is done even when nothing is written.
        /// </summary>
        public static void LogSequenceInfo(int debugLevel, IRCSequence sequence)
        {
            Helper.Debug.Log(debugLevel, "SequenceID=" + sequence.SequenceID);
            Helper.Debug.Log(debugLevel, string.Format("SequenceCount={0}", sequence.SequenceEntries.Length));
            foreach (IRCSequenceEntry sequenceEntry in sequence.SequenceEntries)
            {
                Helper.Debug.Log(debugLevel, string.Format("LineNumber={0}", sequenceEntry.LineNumber));
                Helper.Debug.Log(debugLevel, string.Format("MethodId={0}", sequenceEntry.MethodId));
                Helper.Debug.Log(debugLevel, string.Format("Repetitions={0}", sequenceEntry.Repetitions));

                foreach (IRCInjectorType injector in sequenceEntry.InjectionInfo.Injectors)
                {
                    Helper.Debug.Log(debugLevel, "InjectorTypeID=" + injector.InjectorTypeID);
                    Helper.Debug.Log(debugLevel, "InjectionVial=" + injector.Injection.InjectionVial);
                    Helper.Debug.Log(debugLevel, string.Format("InjectionVolume={0}", injector.Injection.InjectionVolume));
                    Helper.Debug.Log(debugLevel, "OnSampleIDMismatch=" + injector.Injection.OnSampleIDMismatch);
                    Helper.Debug.Log(debugLevel, "SampleID=" + injector.Injection.SampleID);
                    Helper.Debug.Log(debugLevel, string.Format("VolumeSpecified={0}", injector.Injection.VolumeSpecified));
                    // Only NextInjection is tested for null; sequence, its entries, InjectionInfo
                    // and Injection are expected to be set.
                    if (injector.NextInjection != null)
                    {
                        Helper.Debug.Log(debugLevel, "NextInjection.InjectionVial=" + injector.NextInjection.InjectionVial);
                        Helper.Debug.Log(debugLevel, string.Format("NextInjection.InjectionVolume={0}", injector.NextInjection.InjectionVolume));
                        Helper.Debug.Log(debugLevel, "NextInjection.OnSampleIDMismatch=" + injector.NextInjection.OnSampleIDMismatch);
                        Helper.Debug.Log(debugLevel, "NextInjection.SampleID=" + injector.NextInjection.SampleID);
                        Helper.Debug.Log(debugLevel, string.Format("NextInjection.VolumeSpecified={0}", injector.NextInjection.VolumeSpecified));
                    }
                }
            }
        }
        #endregion LogSequenceInfo

        #region GetDosinoPropertyEnumType
        /// <summary>
        /// Maps a Dosino property to the enum its values use and returns the member name for value.
        /// Only Status has a mapping, and every other property, a null value or an undefined value
        /// gives an empty string.
        /// </summary>
        internal static string GetDosinoPropertyEnumType(DosinoPropertyEnum deviceProperty, object value)
        {
            string type = string.Empty;
            try
            {
                if (value != null)
                {
                    Type enumType;
                    
                    switch (deviceProperty)
                    {
                        case DosinoPropertyEnum.Status: enumType = typeof(DeviceState); break;
                        default: enumType = null; break;
                    }

                    // Enum.IsDefined throws ArgumentException when value is neither a string nor
                    // of the enum type or its underlying type; that exception is caught below and
                    // logged, and the empty string is returned.
                    if (enumType != null && Enum.IsDefined(enumType, value))
                    {
                        // Parsing value.ToString() also turns a raw number into its member, e.g. a
                        // boxed int whose value is defined in the enum parses to that member, and
                        // ToString then yields the member's name.
                        type = Enum.Parse(enumType, value.ToString()).ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);

            }
            return type;
        }
        #endregion

        #region GetDevicePropertyEnumType
        /// <summary>
        /// Follows the same scheme as GetDosinoPropertyEnumType for general device properties: the
        /// switch picks the enum type for the property, several yes/no flags share YesNo, and
        /// unmapped properties or undefined values give an empty string.
        /// </summary>
        internal static string GetDevicePropertyEnumType(DeviceProperty deviceProperty, object value)
        {
            string type = string.Empty;
            try
            {
                if (value != null)
                {
                    Type enumType;

                    //get enum type of the value
                    switch (deviceProperty)
                    {
                        #region Common

                        case DeviceProperty.DosinoDosingMode: enumType = typeof(DosinoDosingMode); break;
                        case DeviceProperty.LeakSensor: enumType = typeof(LeakSensorValue); break;
                        case DeviceProperty.LeakSensorActive: enumType = typeof(LeakSensorActiveValue); break;
                        case DeviceProperty.LeakAlarm: enumType = typeof(LeakAlarmValue); break;
                        case DeviceProperty.PowerSupplyState: enumType = typeof(PowerSupplyStateValue); break;
                        case DeviceProperty.PumpState: enumType = typeof(PumpStateValue); break;
                        case DeviceProperty.Status_Motor: enumType = typeof(YesNo); break;
                        case DeviceProperty.Status_Generic: enumType = typeof(YesNo); break;
                        #endregion
                        #region Injector
                        case DeviceProperty.InjectorState: enumType = typeof(InjectorStateValue); break;
                        case DeviceProperty.InjectorStartPosition: enumType = typeof(InjectorStartPositionValue); break;
                        #endregion
                        #region Degasser

                        case DeviceProperty.DegasserState: enumType = typeof(DegasserStateValue); break;

                        #endregion
                        #region Peristaltic Pump

                        case DeviceProperty.PeristalticMSMState: enumType = typeof(PeristalticMSMStateValue); break;
                        case DeviceProperty.PeristalticMSMDirection: enumType = typeof(Direction); break;

                        #endregion
                        #region MSM

                        case DeviceProperty.MSMState: enumType = typeof(MSMStateValue); break;
                        case DeviceProperty.Vacuum: enumType = typeof(OnOff); break;

                        #endregion
                        #region MCS
                        case DeviceProperty.MCSState: enumType = typeof(MCSStateValue); break;
                        #endregion
                        #region Oven
                        case DeviceProperty.ColumnHeaterState: enumType = typeof(ColumnHeaterStateValue); break;
                        case DeviceProperty.ColumnHeaterFuse: enumType = typeof(ColumnHeaterFuseValue); break;
                        case DeviceProperty.ColumnHeaterTolerance: enumType = typeof(ColumnHeaterToleranceValue); break;

                        #endregion
                        #region Detector based
                        case DeviceProperty.ConductivityDetectorState:
                            enumType = typeof(ConductivityDetectorStateValue);
                            break;
                        case DeviceProperty.Dynamic_LOD_Available: enumType = typeof(YesNo); break;

                        #endregion
                        default: enumType = null; break;
                    }
                    //check whether the value is a member of the enum. 
                    //if yes, convert the value into the enum member name in string format.
                    if (enumType != null && Enum.IsDefined(enumType, value))
                    {
                        type = Enum.Parse(enumType, value.ToString()).ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);

            }
            return type;
        } 
        #endregion

        #region GetEnumName
        /// <summary>
        /// Enum.GetName returns null, not an empty string, when no member has the given value.
        /// </summary>
        internal static string GetEnumName(Type enumType, int value)
        {
            return Enum.GetName(enumType, value);
        }
        #endregion
        #region ReplaceDecimalPoint
        /// <summary>
        /// Replaces the string decimal point by the double value of the amount depending of regions option ; or , 
        /// if the value contains '.' or ','
        /// </summary>
        /// <param name="value">The amount to change.</param>
        /// <returns>The changed amount.</returns>
        internal static string ReplaceDecimalPoint(this string value)
        {
            // Only one separator kind is replaced, and '.' is checked first. With a culture
            // separator of ',', "1.5" becomes "1,5" and "1,234.5" becomes "1,234,5"; with '.',
            // "1,5" becomes "1.5". A null value throws inside the try, the error is logged, and
            // null is returned.
            string text = value;
            try
            {
                string numberDecimalSeparator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                if (value.Contains(".") && numberDecimalSeparator != ".")
                {
                    text = value.Replace(".", numberDecimalSeparator);
                }
                else if (value.Contains(",") && numberDecimalSeparator != ",")
                {
                    text = value.Replace(",", numberDecimalSeparator);
                }
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
            }
            return text;
        }
        #endregion
        /// <summary>
        /// Returns a zeroed array of the marshaled size when marshaling fails. Passing false leaves
        /// the freshly allocated memory unread before writing; the buffer leaks if StructureToPtr throws,
        /// since FreeHGlobal is not in finally.
        /// </summary>
        internal static byte[] ToByteArray<T>(this T structure) where T : struct
        {
            // Marshal.SizeOf gives the unmanaged, marshaled size of T, which sets the length of
            // the returned array.
            int size = Marshal.SizeOf(structure);
            byte[] arr = new byte[size];
            try
            {
                IntPtr ptr = Marshal.AllocHGlobal(size);
                Marshal.StructureToPtr(structure, ptr, false);
                Marshal.Copy(ptr, arr, 0, size);
                Marshal.FreeHGlobal(ptr);
            }
            catch (Exception exception)
            {
                Debug.LogErrorFormat(1, "{0}", exception);
            }
            return arr;
        }

        /// <summary>
        /// Returns false with a default T instead of throwing when ToStructure fails for any
        /// reason.
        /// </summary>
        internal static bool TryToStructure<T>(this Byte[] bytes, out T structure) where T : struct
        {
            try
            {
                structure = ToStructure<T>(bytes);
                return true;
            }
            catch (Exception)
            {
                structure = new T();
                return false;
            }
        }

        #region Conversions
        public static class Conversions
        {
            /// <summary>
            /// Public static and not readonly, so an assignment anywhere changes this value of 1000
            /// for every user.
            /// </summary>
            public static int AUtomAu = 1000;
        }
        #endregion

        #region ReportUnit
        /// <summary>
        /// Fixed unit label strings for reports; member names and returned text do not always match
        /// in spelling, e.g. um returns "µm" and µL returns "µl".
        /// </summary>
        public static class ReportUnit
        {
            public static string cm { get { return "cm"; } }
            public static string mm { get { return "mm"; } }
            public static string um { get { return "µm"; } }
            public static string nm { get { return "nm"; } }
            public static string ml { get { return "ml"; } }
            public static string µL { get { return "µl"; } }
            public static string min { get { return "min"; } }
            public static string sec { get { return "s"; } }
            public static string ms { get { return "ms"; } }
            public static string mlPerMin { get { return "ml/min"; } }
            public static string degree { get { return "°"; } }
            public static string degreeCelcius { get { return "°C"; } }
            public static string perCm { get { return "1/cm"; } }
            public static string bar { get { return "bar"; } }
            public static string MPa { get { return "MPa"; } }
            public static string percentage { get { return "%"; } }
            public static string percentDegree { get { return "%/°C"; } }
            public static string milliAbsorbanceUnits { get { return "mAU"; } }
            public static string absorbanceUnits { get { return "AU"; } }
            public static string hours { get { return "h"; } }
            public static string volt { get { return "V"; } }
            public static string nanoAmpere { get { return "nA"; } }
            public static string nanoCoulomb { get { return "nC"; } }
            public static string µSPerCm { get { return "µS/cm"; } }
        }
        #endregion

        #region Serializer
        public static class Serializer
        {
            /// <summary>
            /// Static and shared by every caller of ToXml; when true, output is indented with one
            /// tab per nesting level.
            /// </summary>
            public static bool PrettyPrint { get; set; }

            public static string ToXml(object obj, Type objType)
            {
                // An empty prefix bound to an empty namespace stops XmlSerializer from writing the
                // default xsi and xsd namespace declarations on the root element.
                XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
                namespaces.Add(string.Empty, string.Empty);
                XmlSerializer serializer = new XmlSerializer(objType);
                MemoryStream stream = new MemoryStream();
                XmlTextWriter writer = new XmlTextWriter(stream, Encoding.UTF8);
                if (PrettyPrint)
                {
                    writer.Formatting = Formatting.Indented;
                    writer.Indentation = 1;
                    writer.IndentChar = '\t';
                }
                writer.Namespaces = true;
                serializer.Serialize(writer, obj, namespaces);
                writer.Close();
                // GetBuffer returns the whole internal buffer, including unused zero-filled
                // capacity, and the UTF-8 writer puts a byte order mark first. Cutting from the
                // first '<' to the last '>' removes both, e.g. mark, "<?xml ...?><A />", zeros
                // gives "<?xml ...?><A />"; the XML declaration is kept.
                string xml = Encoding.UTF8.GetString(stream.GetBuffer());
                xml = xml.Substring(xml.IndexOf('<'));
                xml = xml.Substring(0, xml.LastIndexOf('>') + 1);
                return xml;
            }

            public static object FromXml(string xml, Type objType)
            {
                XmlSerializer serializer = new XmlSerializer(objType);
                XmlTextReader reader = new XmlTextReader(new StringReader(xml));
                // DTD processing is prohibited and no resolver is set, so a DOCTYPE makes
                // deserialization throw and no external resources are loaded; exceptions are not
                // caught here and reach the caller.
                reader.DtdProcessing = DtdProcessing.Prohibit;
                reader.XmlResolver = null;
                object result = serializer.Deserialize(reader);
                reader.Close();
                return result;
            }
        }
        #endregion
    }
}
