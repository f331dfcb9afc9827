/*
 * Writes diagnostic messages for the driver to a log4net logger and, in DEBUG builds, to the
 * debugger output. GetInstance returns one Debug object per thread, and its constructor loads
 * log4net settings from a .config file beside the executing module and creates a logger named
 * after that module. The level-taking logging methods compare their level with the DebugLevel
 * registry value and prefix the calling method, thread name and thread id. They then pass the text
 * to log4net at debug, error or warning severity, mostly through a helper that also writes to the
 * output. Failures inside logging are reported through Debug.Assert or by logging again at level
 * 1, not thrown.
 */
using Microsoft.Win32;
using System;
using System.Linq;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Velvivel.IC.Control.Utility
{
    internal partial class Debug
    {
        /// <summary>
        /// Stays null when log4net setup throws; every write goes through ?. so the logger side
        /// then does nothing.
        /// </summary>
        private readonly log4net.ILog driverLogger;
        /// <summary>
        /// The same named logger taken as its concrete Logger type; set only when the root
        /// repository is a log4net Hierarchy.
        /// </summary>
        private readonly log4net.Repository.Hierarchy.Logger driverLoggerforAppenders;

        /// <summary>
        /// Registry key for getting the state of the debug level.
        /// </summary>
        private const string VelvivelRegistryKeyString = @"Software\Waters\Instruments\Velvivel IC";

        private static readonly object SyncRoot = new object();
        /// <summary>
        /// Instance
        /// </summary>
        [ThreadStatic]
        static Debug instance;

        private bool serialNumberSet;

        /// <summary>
        /// Because instance is [ThreadStatic], each calling thread creates and keeps its own Debug
        /// object, built with an empty serial number on first use.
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
        /// Like GetInstance(), but on this thread's existing instance it passes the new serial
        /// number to SetSerialNumber.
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
        /// Constructor
        /// initiate tracing parameters, 
        /// </summary>
        private Debug(string serialNumber)
        {
            try
            {
                var driverDatabyName = Assembly.GetExecutingAssembly();
                var driverObjectName = driverDatabyName.GetModules()[0];

                string mex_driverObjectName = driverObjectName.FullyQualifiedName;
                // The config path is the full path of the assembly's first module plus ".config",
                // so Driver.dll is configured from Driver.dll.config in the same folder.
                var logConfig = new FileInfo(mex_driverObjectName + ".config");
                log4net.Config.XmlConfigurator.Configure(log4net.LogManager.GetRepository(), logConfig);

                try
                {
                    var repository = log4net.LogManager.GetRepository() as log4net.Repository.Hierarchy.Hierarchy;
                    if (repository != null)
                    {
                        // Named by the module's file name, matching the name GetLogger uses below.
                        this.driverLoggerforAppenders = repository.GetLogger(driverObjectName.Name, repository.LoggerFactory);
                    }

                    // Log
                    this.driverLogger = log4net.LogManager.GetLogger(driverObjectName.Name);
                    // SetSerialNumber runs inside the inner try, so an exception from it is
                    // reported as logging being disabled even though driverLogger is already
                    // assigned.
                    SetSerialNumber(serialNumber);
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Debug.WriteLine(ex.ToString());
                    System.Diagnostics.Debug.WriteLine(driverObjectName.Name + @" logging is disabled");

                }
            }
            catch (FileNotFoundException ex)
            {
                // Only FileNotFoundException is caught here; both loggers stay null and the object
                // still writes to output. Any other exception from the outer block leaves the
                // constructor.
                System.Diagnostics.Debug.WriteLine(ex.ToString());
                System.Diagnostics.Debug.WriteLine(@"Log4net disabled");
            }

        }

        /// <summary>
        /// Read from HKLM on every access and not cached, so a registry change takes effect on the
        /// next log call. A missing key or value gives 0. The value is unboxed as int, so a value
        /// of another type throws InvalidCastException, which the callers' catch blocks handle.
        /// </summary>
        internal int MaximumDebugLevel
        {
            get
            {
                var debugLevel = 0;

                Microsoft.Win32.RegistryKey registryKey = null;

                try
                {
                    registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(VelvivelRegistryKeyString, false);

                    var isDebugObj = registryKey?.GetValue("DebugLevel");
                    if (isDebugObj != null)
                    {
                        debugLevel = (int)isDebugObj;
                    }
                }
                finally
                {
                    registryKey?.Close();
                }

                return debugLevel;
            }
        }

        internal void LogFormat(int debugLevel, string formatMessage, params object[] args)
        {
            try
            {
                // A message is written when its level does not exceed the registry maximum: with
                // DebugLevel 2, levels 0 to 2 are logged and level 3 is skipped; with no registry
                // value only level 0 or below gets through.
                if (MaximumDebugLevel >= debugLevel)
                {
                    // Frame 1 is the method that called LogFormat, so the prefix names the caller
                    // rather than this class; a wrapper placed in between would shift which frame
                    // is named.
                    var sf = new StackFrame(1);
                    var method = sf.GetMethod();
                    var debugBuilder = new StringBuilder();
                    if (method.DeclaringType != null)
                    {
                        // Prefix example: MyNs.Pump.Start - 'Worker' 12 - followed by the message;
                        // an unnamed thread shows as ''. A method without a declaring type gets no
                        // prefix at all.
                        debugBuilder.AppendFormat(@"{0}.{1} - '{2}' {3} - ",
                                                    method.DeclaringType.FullName,
                                                    method.Name,
                                                    Thread.CurrentThread.Name,
                                                    Thread.CurrentThread.ManagedThreadId);

                    }

                    // Braces in formatMessage must match args; otherwise a FormatException reaches
                    // the catch below and nothing is logged.
                    debugBuilder.AppendFormat(formatMessage, args);

                    Log(debugBuilder);
                }
            }
            catch (System.Exception ex)
            {
                // Failures are asserted, not logged; the assert call exists only in builds with
                // DEBUG defined.
                System.Diagnostics.Debug.Assert(false, ex.ToString());
            }

        }

        /// <summary>
        /// Same level test and caller prefix as LogFormat, but msg is appended verbatim, so braces
        /// in it need no escaping.
        /// </summary>
        internal void Log(int debugLevel, string msg)
        {
            try
            {
                if (MaximumDebugLevel >= debugLevel)
                {
                    var sf = new StackFrame(1);
                    var method = sf.GetMethod();
                    var debugBuilder = new StringBuilder();
                    if (method.DeclaringType != null)
                    {
                        debugBuilder.AppendFormat(@"{0}.{1} - '{2}' {3} - ",
                                                    method.DeclaringType.FullName,
                                                    method.Name,
                                                    Thread.CurrentThread.Name,
                                                    Thread.CurrentThread.ManagedThreadId);
                    }
                    debugBuilder.Append(msg);
                    Log(debugBuilder);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.Assert(false, ex.ToString());
            }
        }

        /// <summary>
        /// Shared sink for the Log methods: debugger output first, then log4net at Debug severity.
        /// </summary>
        private void Log(StringBuilder debugmsg)
        {
            // Tracing Log
            var message = debugmsg.ToString();
            LogToOutput(message);

            // Driver Log
            this.driverLogger?.Debug(message);
        }

        // DEBUG_Error
        internal void LogError(int debugLevel, string msg)
        {
            try
            {
                if (MaximumDebugLevel >= debugLevel)
                {
                    var sf = new StackFrame(1);
                    var method = sf.GetMethod();
                    var debugBuilder = new StringBuilder();
                    if (method.DeclaringType != null)
                    {
                        debugBuilder.AppendFormat(@"{0}.{1} - '{2}' {3} - ",
                                                    method.DeclaringType.FullName,
                                                    method.Name,
                                                    Thread.CurrentThread.Name,
                                                    Thread.CurrentThread.ManagedThreadId);
                    }
                    debugBuilder.Append(msg);
                    LogError(debugBuilder);
                }
            }
            catch (System.Exception ex)
            {
                // An exception while building an error message is logged at level 1 through Log.
                // It therefore appears at Debug severity and only when the registry maximum is at
                // least 1.
                Log(1, ex.ToString());
            }
        }

        internal void LogErrorFormat(int debugLevel, string formatMessage, params object[] args)
        {
            try
            {
                if (MaximumDebugLevel >= debugLevel)
                {
                    var sf = new StackFrame(1);
                    var method = sf.GetMethod();
                    var debugBuilder = new StringBuilder();
                    if (method.DeclaringType != null)
                    {
                        debugBuilder.AppendFormat(@"{0}.{1} - '{2}' {3} - ",
                                                    method.DeclaringType.FullName,
                                                    method.Name,
                                                    Thread.CurrentThread.Name,
                                                    Thread.CurrentThread.ManagedThreadId);

                    }

                    debugBuilder.AppendFormat(formatMessage, args);

                    LogError(debugBuilder);
                }
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.Debug.Assert(false, ex.ToString());
            }

        }

        /// <summary>
        /// Error counterpart of the Log sink; the text reaches log4net at Error severity after the
        /// output write.
        /// </summary>
        private void LogError(StringBuilder debugmsg)
        {
            // Tracing Log
            var message = debugmsg.ToString();
            LogToOutput(message);

            // Driver Log
            this.driverLogger?.Error(message);
        }

        internal void LogWarningFormat(int debugLevel, string formatMessage, params object[] args)
        {
            try
            {
                if (MaximumDebugLevel >= debugLevel)
                {
                    var sf = new StackFrame(1);
                    var method = sf.GetMethod();
                    var debugBuilder = new StringBuilder();
                    if (method.DeclaringType != null)
                    {
                        debugBuilder.AppendFormat(@"{0}.{1} - '{2}' {3} - ",
                                                    method.DeclaringType.FullName,
                                                    method.Name,
                                                    Thread.CurrentThread.Name,
                                                    Thread.CurrentThread.ManagedThreadId);

                    }

                    debugBuilder.AppendFormat(formatMessage, args);

                    // Unlike LogWarning, this variant sends the text only to log4net and writes
                    // nothing to the debugger output.
                    this.driverLogger?.Warn(debugBuilder.ToString());
                }
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.Debug.Assert(false, ex.ToString());
            }

        }
        internal void LogWarning(int debugLevel, string msg)
        {
            try
            {
                if (MaximumDebugLevel >= debugLevel)
                {
                    var sf = new StackFrame(1);
                    var method = sf.GetMethod();
                    var debugBuilder = new StringBuilder();
                    if (method.DeclaringType != null)
                    {
                        debugBuilder.AppendFormat(@"{0}.{1} - '{2}' {3} - ",
                                                    method.DeclaringType.FullName,
                                                    method.Name,
                                                    Thread.CurrentThread.Name,
                                                    Thread.CurrentThread.ManagedThreadId);
                    }
                    debugBuilder.Append(msg);

                    // Tracing Log
                    var message = debugBuilder.ToString();
                    LogToOutput(message);

                    // Driver Log
                    this.driverLogger?.Warn(message);
                }
            }
            catch (System.Exception ex)
            {
                // The failure goes to LogError at level 1, which has its own catch, so the report
                // does not lead back into LogWarning.
                LogError(1, ex.ToString());
            }
        }

        /// <summary>
        /// The compiler removes calls unless the calling code is built with DEBUG, so other builds
        /// reach only the log4net logger.
        /// </summary>
        [Conditional("DEBUG")]
        private void LogToOutput(string msg)
        {
            System.Diagnostics.Debug.WriteLine(DateTime.Now.ToString() + " " + msg);
        }

        /// <summary>
        /// Calls compile away unless DEBUGOBJECTS is defined. The XML is written at Debug severity
        /// with no check against the registry level.
        /// </summary>
        [Conditional("DEBUGOBJECTS")]
        internal void LogXml(String xml)
        {
            try
            {
                // Frame 1 is the caller of LogXml, giving the same prefix as the other methods but
                // with an XML marker before the dash.
                var sf = new StackFrame(1);
                var method = sf.GetMethod();
                var debugBuilder = new StringBuilder();
                if (method.DeclaringType != null)
                {
                    debugBuilder.AppendFormat(@"{0}.{1} - '{2}' {3} XML - ",
                                                method.DeclaringType.FullName,
                                                method.Name,
                                                Thread.CurrentThread.Name,
                                                Thread.CurrentThread.ManagedThreadId);

                }

                debugBuilder.Append(xml);

                this.driverLogger?.Debug(debugBuilder.ToString());
            }
            catch (Exception ex)
            {
                LogError(1, ex.ToString());
            }
        }
    }
}
