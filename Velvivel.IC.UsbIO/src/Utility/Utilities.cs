/*
 * Provides the driver's diagnostic logging and two byte-level helpers. Debug builds one logger per
 * thread from a log4net XML file beside the assembly. Each public logging call first compares its
 * level with a DebugLevel value read from the local-machine registry. It then prefixes the
 * caller's type, method, thread name and thread id and hands the text to log4net and, in DEBUG
 * builds, to the debugger output. Misc turns byte buffers into hex text or into marshaled
 * structures such as the USB descriptors, logging failures through Debug.GetInstance.
 */
namespace Velvivel.IC.UsbIO.Utility
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Threading;

    using log4net;
    using log4net.Config;
    using log4net.Repository.Hierarchy;

    using Microsoft.Win32;

    /// <summary>
    /// Debug log with levels
    /// </summary>
    internal partial class Debug
    {
        /// <summary>
        /// Shared by all threads, so constructions and serial-number updates from different threads
        /// never run at the same time.
        /// </summary>
        private static readonly object SyncRoot = new object();

        /// <summary>
        /// Stays null when configuration fails inside the constructor. Every use goes through ?.,
        /// so log4net output is then skipped rather than throwing.
        /// </summary>
        private readonly log4net.ILog
            driverLogger;

        /// <summary>
        /// Opened read-only under HKEY_LOCAL_MACHINE by MaximumDebugLevel.
        /// </summary>
        private const string VelvivelRegistryKeyString = @"Software\Waters\Instruments\Velvivel IC";

        /// <summary>
        /// instance
        /// </summary>
        [ThreadStatic]
        private static Debug
            instance;

        /// <summary>
        /// Assigned only when the log4net repository is a Hierarchy; otherwise it stays null.
        /// </summary>
        private readonly Logger
           driverLoggerforAppenders;

        /// <summary>
        /// serial number set
        /// </summary>
        private bool
            serialNumberSet;

        /// <summary>
        /// Because instance is [ThreadStatic], the null check is per thread. The first call on each
        /// thread builds a new Debug with an empty serial number, and later calls on that thread
        /// reuse it.
        /// </summary>
        public static Debug GetInstance()
        {
            if (instance == null)
            {
                lock (SyncRoot)
                {
                    instance = new Debug(string.Empty);
                }
            }

            return instance;
        }

        /// <summary>
        /// Creates the per-thread instance the same way as the overload above. If the thread
        /// already has an instance, it instead receives the new serial number through
        /// SetSerialNumber under the shared lock.
        /// </summary>
        public static Debug GetInstance(string serialNumber)
        {
            if (instance == null)
            {
                lock (SyncRoot)
                {
                    instance = new Debug(serialNumber);
                }
            }
            else
            {
                lock (SyncRoot)
                {
                    instance.SetSerialNumber(serialNumber);
                }
            }

            return instance;
        }

        /// <summary>
        /// Singleton instance
        /// </summary>
        /// <param name="serialNumber"></param>
        private Debug(string serialNumber)
        {
            // The config file is the full path of the assembly's first module with ".config"
            // appended. Only FileNotFoundException is caught at this level; other exceptions from
            // loading the configuration leave the constructor.
            try
            {
                var driverModule = Assembly.GetExecutingAssembly().GetModules()[0];
                var path = driverModule.FullyQualifiedName;
                var fileInfo = new FileInfo(path + ".config");
                XmlConfigurator.Configure(LogManager.GetRepository(), fileInfo);
                // A failure here leaves driverLogger null and is reported only to debugger output.
                // The instance is still returned and can be called.
                try
                {
                    var logger = LogManager.GetRepository() as Hierarchy;
                    if (logger != null)
                    {
                        // Looks up the logger named after the module file through the hierarchy's
                        // own logger factory.
                        this.driverLoggerforAppenders = logger.GetLogger(driverModule.Name, logger.LoggerFactory);
                    }

                    this.driverLogger = LogManager.GetLogger(driverModule.Name);
                    this.SetSerialNumber(serialNumber);
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Debug.WriteLine(ex);
                    System.Diagnostics.Debug.WriteLine(driverModule.Name + " logging is disabled");
                }
            }
            catch (FileNotFoundException ex)
            {
                System.Diagnostics.Debug.WriteLine(ex);
                System.Diagnostics.Debug.WriteLine("Log4net disabled");
            }
        }

        /// <summary>
        /// Read from the registry on every logging call rather than cached, so a changed value
        /// takes effect at the next message.
        /// </summary>
        internal int MaximumDebugLevel
        {
            get
            {
                // Defaults to 0 when the key or the DebugLevel value is missing, so only calls
                // with a debugLevel of 0 or below then pass the filter.
                var maximumDebugLevel = 0;
                RegistryKey instrumentDriverSubKey = null;
                try
                {
                    instrumentDriverSubKey = Registry.LocalMachine.OpenSubKey(VelvivelRegistryKeyString, false);
                    if (instrumentDriverSubKey != null)
                    {
                        var o = instrumentDriverSubKey.GetValue(@"DebugLevel");
                        if (o != null)
                        {
                            // The unboxing cast needs a DWORD value. Any other registry type
                            // throws InvalidCastException, which the logging methods' catch blocks
                            // receive.
                            maximumDebugLevel = (int)o;
                        }
                    }
                }
                finally
                {
                    // Closing in finally releases the key even when the cast throws.
                    if (instrumentDriverSubKey != null)
                    {
                        instrumentDriverSubKey.Close();
                    }
                }

                return maximumDebugLevel;
            }
        }

        /// <summary>
        /// log format
        /// </summary>
        /// <param name="debugLevel"></param>
        /// <param name="formatMessage"></param>
        /// <param name="args"></param>
        internal void LogFormat(int debugLevel, string formatMessage, params object[] args)
        {
            try
            {
                // A message is written when its level is at or below the registry level. For
                // example, with DebugLevel 3, level 2 is written and level 4 is dropped before any
                // formatting happens.
                if (this.MaximumDebugLevel >= debugLevel)
                {
                    // Frame 1 is the method that called this one, and its type and name form the
                    // prefix; false skips file and line lookup. When a helper such as Misc calls
                    // in, the helper is what gets named.
                    var stackFrame = new StackFrame(1, false);
                    var method = stackFrame.GetMethod();
                    var debugmsg = new StringBuilder();
                    // DeclaringType is null for global module methods, and the prefix is then left
                    // out.
                    if (method.DeclaringType != null)
                    {
                        debugmsg.AppendFormat(
                            @"{0}.{1} - '{2}' {3} - ",
                            method.DeclaringType.FullName,
                            method.Name,
                            Thread.CurrentThread.Name,
                            Thread.CurrentThread.ManagedThreadId);
                    }

                    // formatMessage follows string.Format rules. A placeholder with no matching
                    // argument throws FormatException, which lands in the catch below.
                    debugmsg.AppendFormat(formatMessage, args);
                    this.Log(debugmsg);
                }
            }
            catch (Exception ex)
            {
                // Debug.Assert is compiled in only for DEBUG builds; in other builds the exception
                // is discarded with no output.
                System.Diagnostics.Debug.Assert(false, ex.ToString());
            }
        }

        /// <summary>
        /// log
        /// </summary>
        /// <param name="debugLevel"></param>
        /// <param name="msg"></param>
        internal void Log(int debugLevel, string msg)
        {
            try
            {
                if (this.MaximumDebugLevel >= debugLevel)
                {
                    var stackFrame = new StackFrame(1, false);
                    var method = stackFrame.GetMethod();
                    var debugmsg = new StringBuilder();
                    if (method.DeclaringType != null)
                    {
                        debugmsg.AppendFormat(
                            @"{0}.{1} - '{2}' {3} - ", method.DeclaringType.FullName, method.Name, Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);
                    }

                    // Unlike LogFormat, msg is appended verbatim, so braces in it need no
                    // escaping.
                    debugmsg.Append(msg);
                    this.Log(debugmsg);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.Assert(false, ex.ToString());
            }
        }

        /// <summary>
        /// Shared tail of Log and LogFormat: it writes at log4net's Debug level.
        /// </summary>
        private void Log(StringBuilder debugmsg)
        {
            var logmessage = debugmsg.ToString();
            this.LogToOutput(logmessage);
            this.driverLogger?.Debug(logmessage);
        }

        /// <summary>
        /// log error
        /// </summary>
        /// <param name="debugLevel"></param>
        /// <param name="msg"></param>
        internal void LogError(int debugLevel, string msg)
        {
            try
            {
                if (this.MaximumDebugLevel >= debugLevel)
                {
                    var stackFrame = new StackFrame(1, false);
                    var method = stackFrame.GetMethod();

                    var debugmsg = new StringBuilder();
                    if (method.DeclaringType != null)
                    {
                        debugmsg.AppendFormat(
                            @"{0}.{1} - '{2}' {3} - ", method.DeclaringType.FullName, method.Name, Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);
                    }

                    debugmsg.Append(msg);
                    // Routes to the private LogError, which writes at log4net's Error level.
                    this.LogError(debugmsg);
                }
            }
            catch (Exception ex)
            {
                // The fallback goes through Log at level 1, so it is also subject to the registry
                // level.
                this.Log(1, ex.ToString());
            }
        }

        /// <summary>
        /// log error
        /// </summary>
        /// <param name="debugLevel"></param>
        /// <param name="formatMessage"></param>
        /// <param name="args"></param>
        internal void LogErrorFormat(int debugLevel, string formatMessage, params object[] args)
        {
            try
            {
                if (this.MaximumDebugLevel >= debugLevel)
                {
                    var stackFrame = new StackFrame(1, false);
                    var method = stackFrame.GetMethod();
                    var debugmsg = new StringBuilder();
                    if (method.DeclaringType != null)
                    {
                        debugmsg.AppendFormat(
                            @"{0}.{1} - '{2}' {3} - ", method.DeclaringType.FullName, method.Name, Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);
                    }

                    debugmsg.AppendFormat(formatMessage, args);
                    this.LogError(debugmsg);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.Assert(false, ex.ToString());
            }
        }

        /// <summary>
        /// Same as the private Log, but at log4net's Error level.
        /// </summary>
        private void LogError(StringBuilder debugmsg)
        {
            var logMessage = debugmsg.ToString();
            this.LogToOutput(logMessage);
            this.driverLogger?.Error(logMessage);
        }

        internal void LogWarningFormat(int debugLevel, string formatMessage, params object[] args)
        {
            try
            {
                if (this.MaximumDebugLevel >= debugLevel)
                {
                    var stackFrame = new StackFrame(1, false);
                    var method = stackFrame.GetMethod();
                    var debugmsg = new StringBuilder();
                    if (method.DeclaringType != null)
                    {
                        debugmsg.AppendFormat(
                            @"{0}.{1} - '{2}' {3} - ", method.DeclaringType.FullName, method.Name, Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);
                    }

                    debugmsg.AppendFormat(formatMessage, args);

                    // Goes to log4net only, with no debugger output, unlike LogWarning below.
                    this.driverLogger?.Warn(debugmsg.ToString());
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.Assert(false, ex.ToString());
            }
        }

        internal void LogWarning(int debugLevel, string msg)
        {
            try
            {
                if (this.MaximumDebugLevel >= debugLevel)
                {
                    var stackFrame = new StackFrame(1, false);
                    var method = stackFrame.GetMethod();
                    var debugmsg = new StringBuilder();
                    if (method.DeclaringType != null)
                    {
                        debugmsg.AppendFormat(
                            @"{0}.{1} - '{2}' {3} - ", method.DeclaringType.FullName, method.Name, Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);
                    }

                    debugmsg.Append(msg);
                    var logMessage = debugmsg.ToString();
                    this.LogToOutput(logMessage);
                    this.driverLogger?.Warn(logMessage);
                }
            }
            catch (Exception ex)
            {
                // Falls back to LogError at level 1.
                this.LogError(1, ex.ToString());
            }
        }

        /// <summary>
        /// Conditional: calls to this method are removed when DEBUG is not defined in the calling
        /// build, so those builds send text only to log4net.
        /// </summary>
        [Conditional("DEBUG")]
        private void LogToOutput(string msg)
        {
            // Prepends the local time.
            System.Diagnostics.Debug.WriteLine(DateTime.Now + @" " + msg);
        }

        /// <summary>
        /// Compiled into callers only when DEBUGOBJECTS is defined, and it skips the registry level
        /// check entirely.
        /// </summary>
        [Conditional("DEBUGOBJECTS")]
        internal void LogXml(string xml)
        {
            try
            {
                var stackFrame = new StackFrame(1, false);
                var method = stackFrame.GetMethod();
                var debugmsg = new StringBuilder();
                if (method.DeclaringType != null)
                {
                    debugmsg.AppendFormat(
                        @"{0}.{1} - '{2}' {3} XML - ", method.DeclaringType.FullName, method.Name, Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);
                }

                debugmsg.Append(xml);
                this.driverLogger?.Debug(debugmsg.ToString());
            }
            catch (Exception ex)
            {
                this.LogError(1, ex.ToString());
            }
        }
    }

    /// <summary>
    /// Misc functions
    /// </summary>
    internal static class Misc
    {
        /// <summary>
        /// Formats the elements from startIndex up to count - 1, so count acts as an end index, not
        /// a length. For example, (buf, 3, 1) yields the entries at 1 and 2, such as "0A FF ". Each
        /// value is followed by a space, including the last one.
        /// </summary>
        internal static string ConvertByteArrayToHex(Array buffer, int count, int startIndex)
        {
            var sb = string.Empty;
            try
            {
                for (var i = startIndex; i < count; i++)
                {
                    sb += string.Format(@"{0:X2} ", buffer.GetValue(i));
                    if ((i + 1) % 16 == 0)
                    {
                        sb += string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors, such as an index past the end of the array, are logged and the text
                // built so far is returned.
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
            return sb;
        }

        /// <summary>
        /// The array must hold at least Marshal.SizeOf(T) bytes, e.g. 18 for USB_DEVICE_DESCRIPTOR.
        /// PtrToStructure builds a new T from the bytes, so the result does not refer back to the
        /// array.
        /// </summary>
        internal static T ToStructure<T>(this byte[] bytes) where T : struct
        {
            // Pinning stops the garbage collector from moving the array while its address is in
            // use.
            var gcHandle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            var structurePtr = gcHandle.AddrOfPinnedObject();
            T structure;

            try
            {
                structure = (T)Marshal.PtrToStructure(structurePtr, typeof(T));
            }
            finally
            {
                // Freed in finally so the pin is released even when marshaling throws.
                gcHandle.Free();
            }

            return structure;
        }

        /// <summary>
        /// On any exception it returns false with default(T) instead of throwing, after logging the
        /// exception at level 1.
        /// </summary>
        internal static bool TryToStructure<T>(this byte[] bytes, out T structure) where T : struct
        {
            bool returnValue;
            try
            {
                structure = bytes.ToStructure<T>();
                returnValue = true;
            }
            catch (Exception ex)
            {
                structure = default(T);
                returnValue = false;
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }

            return returnValue;
        }
    }
}
