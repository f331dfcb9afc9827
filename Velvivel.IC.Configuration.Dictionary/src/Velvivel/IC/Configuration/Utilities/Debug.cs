/*
 * A process-wide logger that sends diagnostic text to log4net and, in DEBUG builds, to the
 * debugger output window. The private constructor configures log4net from a file named after the
 * assembly's first module plus ".config", then gets a logger named after that module. If that
 * setup fails, driverLogger stays null and only debugger output remains. Each public method reads
 * a threshold from the local machine registry on every call and compares it with the requested
 * level. Passing messages are prefixed with the caller's type, method, thread name and thread id,
 * then written at Debug, Error or Warn severity. Exceptions raised inside these methods are caught
 * rather than rethrown.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using log4net;
using log4net.Config;
using Microsoft.Win32;

namespace Velvivel.IC.Configuration.Utilities
{
    internal class Debug
    {
        private readonly ILog driverLogger;
        private static readonly object SyncRoot = new object();
        /// <summary>
        /// Path relative to HKEY_LOCAL_MACHINE, opened read-only by MaximumDebugLevel.
        /// </summary>
        private const string VelvivelRegistryKeyString = @"Software\Waters\Instruments\Velvivel IC";
        private static Debug instance;

        /// <summary>
        /// Returns the shared instance, creating it under SyncRoot when none exists yet.
        /// </summary>
        public static Debug GetInstance()
        {
            if (instance == null)
            {
                lock (SyncRoot)
                {
                    instance = new Debug();
                }
            }
            return instance;
        }

        private Debug()
        {
            try
            {
                // FullyQualifiedName is the full path of the module file, so for a module at
                // C:\app\Lib.dll the config file read is C:\app\Lib.dll.config.
                var module = Assembly.GetExecutingAssembly().GetModules()[0];
                var location = module.FullyQualifiedName;

                var logConfigFile = new FileInfo(location + ".config");
                XmlConfigurator.Configure(LogManager.GetRepository(), logConfigFile);
                try
                {
                    // The logger name is the module file name, for example "Lib.dll"; if this
                    // throws, driverLogger stays null and every sink below skips log4net.
                    driverLogger = LogManager.GetLogger(module.Name);
                }
                catch (Exception exc)
                {
                    System.Diagnostics.Debug.WriteLine(exc.ToString());
                    System.Diagnostics.Debug.WriteLine(module.Name + " logging is disabled");
                }
            }
            catch (FileNotFoundException exc)
            {
                // Only a missing file is handled here; other exceptions from XmlConfigurator leave
                // the constructor, and GetInstance then fails too.
                System.Diagnostics.Debug.WriteLine(exc.ToString());
                System.Diagnostics.Debug.WriteLine("Log4net disabled");
            }
        }

        /// <summary>
        /// Read on every logging call, with no caching. A missing key or value gives 0, so only
        /// level 0 or lower passes. A value that is not a DWORD makes the (int) cast throw, which
        /// the callers' catch blocks absorb. Example: DebugLevel 2 lets levels 1 and 2 through and
        /// drops 3.
        /// </summary>
        internal int MaximumDebugLevel
        {
            get
            {
                var debugLevel = 0;

                RegistryKey hklmKey = null;
                try
                {
                    hklmKey = Registry.LocalMachine.OpenSubKey(VelvivelRegistryKeyString, false);

                    if (hklmKey != null)
                    {

                        var val = hklmKey.GetValue("DebugLevel");
                        if (val != null)
                            debugLevel = (int)val;
                    }
                }
                finally
                {
                    // Closing the key in finally releases it even when GetValue or the cast
                    // throws.
                    if (hklmKey != null)
                        hklmKey.Close();
                }

                return debugLevel;
            }
        }

        internal void LogFormat(int debugLevel, string formatMessage, params object[] args)
        {
            try
            {
                // With no registry value the threshold is 0, so the level-1 calls made by
                // MConfiguration are dropped.
                if (MaximumDebugLevel >= debugLevel)
                {
                    // Frame 1 skips LogFormat itself, so the prefix names its caller, e.g.
                    // "Velvivel.IC.Configuration.MConfiguration.ToObject - '' 7 - " when the
                    // thread has no name.
                    var frame = new StackFrame(1, false);
                    var caller = frame.GetMethod();
                    var debugmsg = new StringBuilder();
                    if (caller.DeclaringType != null)
                        debugmsg.AppendFormat("{0}.{1} - '{2}' {3} - ", caller.DeclaringType.FullName, caller.Name,
                            Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);

                    // A mismatch between the placeholders and args throws FormatException, which
                    // the catch below absorbs.
                    debugmsg.AppendFormat(formatMessage, args);
                    Log(debugmsg);
                }
            }
            catch (Exception e)
            {
                // Debug.Assert is compiled only with DEBUG, so in other builds a logging failure
                // disappears without trace.
                System.Diagnostics.Debug.Assert(false, e.ToString());
            }
        }

        internal void Log(int debugLevel, string msg)
        {
            try
            {
                if (MaximumDebugLevel >= debugLevel)
                {
                    var frame = new StackFrame(1, false);
                    var caller = frame.GetMethod();
                    var debugmsg = new StringBuilder();
                    if (caller.DeclaringType != null)
                        debugmsg.AppendFormat("{0}.{1} - '{2}' {3} - ", caller.DeclaringType.FullName, caller.Name,
                            Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);

                    debugmsg.Append(msg);
                    Log(debugmsg);
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.Assert(false, e.ToString());
            }
        }

        /// <summary>
        /// Shared sink for Log and LogFormat: it writes to debugger output, then to log4net at
        /// Debug severity when a logger exists.
        /// </summary>
        private void Log(StringBuilder debugmsg)
        {
            var message = debugmsg.ToString();
            LogToOutput(message);
            if (driverLogger != null)
                driverLogger.Debug(message);
        }

        internal void LogError(int debugLevel, string msg)
        {
            try
            {
                if (MaximumDebugLevel >= debugLevel)
                {
                    var frame = new StackFrame(1, false);
                    var caller = frame.GetMethod();
                    var debugmsg = new StringBuilder();
                    if (caller.DeclaringType != null)
                        debugmsg.AppendFormat("{0}.{1} - '{2}' {3} - ", caller.DeclaringType.FullName, caller.Name,
                            Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);

                    debugmsg.Append(msg);

                    LogError(debugmsg);
                }
            }
            catch (Exception ex)
            {
                // The failure is re-logged at level 1, which reads the registry again; with a
                // threshold below 1 it is dropped.
                Log(1, ex.ToString());
            }
        }

        internal void LogErrorFormat(int debugLevel, string formatMessage, params object[] args)
        {
            try
            {
                if (MaximumDebugLevel >= debugLevel)
                {
                    var frame = new StackFrame(1, false);
                    var caller = frame.GetMethod();
                    var debugmsg = new StringBuilder();
                    if (caller.DeclaringType != null)
                        debugmsg.AppendFormat("{0}.{1} - '{2}' {3} - ", caller.DeclaringType.FullName, caller.Name,
                            Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);

                    debugmsg.AppendFormat(formatMessage, args);

                    LogError(debugmsg);
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.Assert(false, e.ToString());
            }
        }

        /// <summary>
        /// Same sink as Log(StringBuilder) but at Error severity, used by LogError and
        /// LogErrorFormat.
        /// </summary>
        private void LogError(StringBuilder debugmsg)
        {
            var message = debugmsg.ToString();
            LogToOutput(message);
            if (driverLogger != null)
                driverLogger.Error(message);
        }

        internal void LogWarningFormat(int debugLevel, string formatMessage, params object[] args)
        {
            try
            {
                if (MaximumDebugLevel >= debugLevel)
                {
                    var frame = new StackFrame(1, false);
                    var caller = frame.GetMethod();
                    var debugmsg = new StringBuilder();
                    if (caller.DeclaringType != null)
                        debugmsg.AppendFormat("{0}.{1} - '{2}' {3} - ", caller.DeclaringType.FullName, caller.Name,
                            Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);

                    debugmsg.AppendFormat(formatMessage, args);

                    // Unlike LogWarning, this path writes only to log4net and skips debugger
                    // output.
                    if (driverLogger != null)
                        driverLogger.Warn(debugmsg.ToString());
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
                    var frame = new StackFrame(1, false);
                    var caller = frame.GetMethod();
                    var debugmsg = new StringBuilder();
                    if (caller.DeclaringType != null)
                        debugmsg.AppendFormat("{0}.{1} - '{2}' {3} - ", caller.DeclaringType.FullName, caller.Name,
                            Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);

                    debugmsg.Append(msg);

                    var message = debugmsg.ToString();
                    LogToOutput(message);
                    if (driverLogger != null)
                        driverLogger.Warn(message);
                }
            }
            catch (Exception ex)
            {
                // A failure here is reported through LogError at level 1, which has its own catch.
                LogError(1, ex.ToString());
            }
        }

        /// <summary>
        /// Calls to this method are removed from any caller compiled without the DEBUG symbol; the
        /// timestamp is local time.
        /// </summary>
        [Conditional("DEBUG")]
        private void LogToOutput(string msg)
        {
            System.Diagnostics.Debug.WriteLine(DateTime.Now.ToString() + " " + msg);
        }

        /// <summary>
        /// Calls are kept only when DEBUGOBJECTS is defined. No registry threshold is checked, so
        /// when a logger exists the XML is written at Debug severity with an " XML - " prefix.
        /// </summary>
        [Conditional("DEBUGOBJECTS")]
        internal void LogXml(string xml)
        {
            try
            {
                var frame = new StackFrame(1, false);
                var caller = frame.GetMethod();
                var debugmsg = new StringBuilder();
                if (caller.DeclaringType != null)
                    debugmsg.AppendFormat("{0}.{1} - '{2}' {3} XML - ", caller.DeclaringType.FullName, caller.Name,
                        Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);

                debugmsg.Append(xml);

                if (driverLogger != null)
                    driverLogger.Debug(debugmsg.ToString());
            }
            catch (Exception ex)
            {
                // Errors while logging XML go to LogError at level 1, so they surface only when
                // the registry threshold is at least 1.
                LogError(1, ex.ToString());
            }
        }
    }
}
