/*
 * Writes diagnostic messages for the driver to a log4net logger and, in DEBUG builds, to the
 * debugger output. Each thread gets its own instance through GetInstance, whose private
 * constructor loads the log4net configuration and obtains loggers named after the executing
 * assembly's first module. Every public logging method first compares the requested level with a
 * threshold read from the registry, then prefixes the message with the calling type, method,
 * thread name and thread id before passing it on. Failures inside the logging methods are caught
 * and routed to an assertion or to another logging method rather than thrown to the caller.
 */
#region
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using log4net;
using log4net.Repository.Hierarchy;
using Microsoft.Win32;

#endregion

namespace Velvivel.IC.Lumen.Utility
{
    internal partial class Debug
    {
        /// <summary>
        ///     instance for augmint driver debugging log file 4Net...
        /// </summary>
        private readonly ILog driverLogger;

        /// <summary>
        ///     instance for augmint driver debugging log file 4Net...
        /// </summary>
        private readonly Logger driverLoggerforAppenders;

        /// <summary>
        ///     path registry keyname for debugging
        /// </summary>
        private const string VelvivelRegistryKeyString = @"Software\Waters\Instruments\Velvivel IC";

        private static readonly Object SyncRoot = new Object();

        /// <summary>
        /// ThreadStatic gives every thread its own copy of this field, so a thread that has not yet
        /// called GetInstance sees null and builds a separate instance, and each such instance runs
        /// the log4net setup in the constructor again.
        /// </summary>
        [ThreadStatic] private static Debug instance;
        private bool serialNumberSet;
     /// <summary>
     /// Returns this thread's instance, creating it with an empty serial number on first use; an
     /// existing instance keeps whatever serial number it already has.
     /// </summary>
     public static Debug GetInstance() {
         if ( instance == null ) {
             lock ( SyncRoot ) {
                 instance = new Debug( string.Empty );
             }
         }
         return instance;
     }

        /// <summary>
        /// Unlike the parameterless overload, this one also hands the serial number to an already
        /// existing instance through SetSerialNumber, so the last value given on this thread is the
        /// one passed on.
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

        private Debug(string serialNumber)
        {
            try
            {
                // The configuration file is the first module's full path with .config appended, so
                // X.dll is configured from X.dll.config beside it.
                var module = Assembly.GetExecutingAssembly().GetModules()[0];
                
                var filename = module.FullyQualifiedName;
                var fileInfo = new FileInfo(filename + ".config");
                log4net.Config.XmlConfigurator.Configure(log4net.LogManager.GetRepository(), fileInfo);

                try
                {
                    // If anything in this block throws, driverLogger can stay null, which is why
                    // every write below uses the null-conditional operator; only debug output
                    // reports the failure.
                    var hierarchy = log4net.LogManager.GetRepository() as Hierarchy;

                    // When the repository is not a Hierarchy, driverLoggerforAppenders stays null.
                    if (hierarchy != null)
                    {
                        driverLoggerforAppenders = hierarchy.GetLogger(module.Name, hierarchy.LoggerFactory);
                    }

                    driverLogger = log4net.LogManager.GetLogger(module.Name);
                    SetSerialNumber(serialNumber);
                }
                catch (Exception e)
                {
                    System.Diagnostics.Debug.WriteLine(e.ToString());
                    System.Diagnostics.Debug.WriteLine(module.Name + " logging is disabled");
                }
            }
            catch (FileNotFoundException e)
            {
                // Only a missing file is caught here; other exceptions from Configure leave the
                // constructor and therefore GetInstance.
                System.Diagnostics.Debug.WriteLine(e.ToString());
                System.Diagnostics.Debug.WriteLine("Log4net disabled");
            }
        }

        /// <summary>
        ///     This function returns the
        ///     max debugging level from registry where the driver
        ///     output debugged informations.
        ///     0 means nothing is logged.
        /// </summary>
        internal int MaximumDebugLevel
        {
            get
            {
                // The registry is opened on every read, so each logging call performs one lookup;
                // a missing key or a missing DebugLevel value yields 0.
                var maxDebugLevel = 0;
                RegistryKey regKey = null;
                try
                {
                    regKey = Registry.LocalMachine.OpenSubKey(VelvivelRegistryKeyString);

                    var o = regKey?.GetValue("DebugLevel");
                    if (o != null)
                    {
                        // The unboxing cast needs a DWORD value; a string or QWORD value throws
                        // InvalidCastException, which the logging methods catch.
                        maxDebugLevel = (int)o;
                    }
                }
                finally
                {
                    // Runs even when the cast throws, so the key handle is closed on both paths.
                    regKey?.Close();
                }
                return maxDebugLevel;
            }
        }

    

        internal void LogFormat(int debugLevel, String formatMessage, params object[] args)
        {
            try
            {
                // A message is written when its level is at or below the registry threshold: with
                // DebugLevel 3, level 2 is logged and level 4 is dropped; with no registry value
                // the threshold is 0, so only levels of 0 or less pass.
                if (MaximumDebugLevel >= debugLevel)
                {
                    // Frame 0 is this method, so frame 1 is its caller; the prefix then reads like
                    // Ns.Pump.Start - 'Worker' 7 - , and an unnamed thread gives empty quotes.
                    var stackFrame = new StackFrame(1);
                    var caller = stackFrame.GetMethod();
                    var sb = new StringBuilder();
                    if (caller.DeclaringType != null)
                    {
                        sb.AppendFormat("{0}.{1} - '{2}' {3} - ", caller.DeclaringType.FullName, caller.Name,
                            Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);
                    }
                    // A format string with more placeholders than args throws FormatException,
                    // which the catch turns into an assertion.
                    sb.AppendFormat(formatMessage, args);
                    Log(sb);
                }
            }
            catch (Exception e)
            {
                // Debug.Assert takes effect only where DEBUG is defined; in other builds a failure
                // here is silent.
                System.Diagnostics.Debug.Assert(false, e.ToString());
            }
        }

        internal void Log(int debugLevel, string msg)
        {
            try
            {
                if (MaximumDebugLevel >= debugLevel)
                {
                    var stackFrame = new StackFrame(1);
                    var caller = stackFrame.GetMethod();
                    var sb = new StringBuilder();
                    if (caller.DeclaringType != null)
                    {
                        sb.AppendFormat("{0}.{1} - '{2}' {3} - ", caller.DeclaringType.FullName, caller.Name,
                            Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);
                    }
                    sb.Append(msg);
                    Log(sb);
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.Assert(false, e.ToString());
            }
        }

        /// <summary>
        /// Shared sink for Log and LogFormat: sends the text to debug output and to log4net at
        /// Debug severity.
        /// </summary>
        private void Log(StringBuilder debugmsg)
        {
            var s = debugmsg.ToString();
            LogToOutput(s);
            driverLogger?.Debug(s);
        }

        internal void LogError(int debugLevel, string msg)
        {
            try
            {
                if (MaximumDebugLevel >= debugLevel)
                {
                    var stackFrame = new StackFrame(1);
                    var caller = stackFrame.GetMethod();
                    var sb = new StringBuilder();
                    if (caller.DeclaringType != null)
                    {
                        sb.AppendFormat("{0}.{1} - '{2}' {3} - ", caller.DeclaringType.FullName, caller.Name,
                            Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);
                    }
                    sb.Append(msg);
                    LogError(sb);
                }
            }
            catch (Exception e)
            {
                // The failure text goes through Log rather than an assertion, so its prefix names
                // LogError as the caller.
                Log(LogLevel.Info, e.ToString());
            }
        }

        internal void LogErrorFormat(int debugLevel, string formatMessage, params object[] args)
        {
            try
            {
                if (MaximumDebugLevel >= debugLevel)
                {
                    var stackFrame = new StackFrame(1);
                    var caller = stackFrame.GetMethod();
                    var sb = new StringBuilder();
                    if (caller.DeclaringType != null)
                    {
                        sb.AppendFormat("{0}.{1} - '{2}' {3} - ", caller.DeclaringType.FullName, caller.Name,
                            Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);
                    }
                    sb.AppendFormat(formatMessage, args);
                    LogError(sb);
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.Assert(false, e.ToString());
            }
        }

        /// <summary>
        /// Shared sink for LogError and LogErrorFormat, writing at log4net Error severity as well
        /// as to debug output.
        /// </summary>
        private void LogError(StringBuilder debugmsg)
        {
            var s = debugmsg.ToString();
            LogToOutput(s);
            driverLogger?.Error(s);
        }

        internal void LogWarningFormat(int debugLevel, string formatMessage, params object[] args)
        {
            try
            {
                if (MaximumDebugLevel >= debugLevel)
                {
                    var stackFrame = new StackFrame(1);
                    var caller = stackFrame.GetMethod();
                    var sb = new StringBuilder();
                    if (caller.DeclaringType != null)
                    {
                        sb.AppendFormat("{0}.{1} - '{2}' {3} - ", caller.DeclaringType.FullName, caller.Name,
                            Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);
                    }
                    sb.AppendFormat(formatMessage, args);
                    // Unlike LogWarning, this path writes only to log4net and not to debug output.
                    driverLogger?.Warn(sb.ToString());
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.Assert(false, e.ToString());
            }
        }

        internal void LogWarning(int debugLevel, string msg)
        {
            try
            {
                if (MaximumDebugLevel >= debugLevel)
                {
                    var stackFrame = new StackFrame(1);
                    var caller = stackFrame.GetMethod();
                    var sb = new StringBuilder();
                    if (caller.DeclaringType != null)
                    {
                        sb.AppendFormat("{0}.{1} - '{2}' {3} - ", caller.DeclaringType.FullName, caller.Name,
                            Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);
                    }
                    sb.Append(msg);
                    var s = sb.ToString();
                    LogToOutput(s);
                    driverLogger?.Warn(s);
                }
            }
            catch (Exception e)
            {
                // Failures are reported through LogError, whose own catch falls back to Log.
                LogError(LogLevel.Info, e.ToString());
            }
        }

        /// <summary>
        ///     The Conditional attribute means that these methods are only called when
        ///     DEBUG is defined. If it is not defined the compiler just drops all calls
        ///     to do methods silently.
        /// </summary>
        /// <param name="msg"></param>
        [Conditional("DEBUG")]
        private void LogToOutput(string msg)
        {
            // DateTime.Now stamps local time in the current culture's default format.
            System.Diagnostics.Debug.WriteLine(DateTime.Now + " " + msg);
        }

        /// <summary>
        ///     The Conditional attribute means that these methods are only called when
        ///     DEBUGOBJECTS is defined. If it is not defined the compiler just drops all calls
        ///     to do methods silently.
        /// </summary>
        /// <param name="xml"></param>
        [Conditional("DEBUGOBJECTS")]
        internal void LogXml(string xml)
        {
            try
            {
                // There is no level check here; only whether DEBUGOBJECTS is defined where the
                // call is compiled decides if XML is logged. Frame 1 is the caller of LogXml.
                var stackFrame = new StackFrame(1);
                var caller = stackFrame.GetMethod();
                var sb = new StringBuilder();
                if (caller.DeclaringType != null)
                {
                    sb.AppendFormat("{0}.{1} - '{2}' {3} XML - ", caller.DeclaringType.FullName, caller.Name,
                        Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);
                }
                sb.Append(xml);
                driverLogger?.Debug(sb.ToString());
            }
            catch (Exception e)
            {
                LogError(LogLevel.Info, e.ToString());
            }
        }


    }
}
