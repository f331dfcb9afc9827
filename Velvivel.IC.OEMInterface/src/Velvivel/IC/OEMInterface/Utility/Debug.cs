/*
 * Provides per-thread logging objects that write messages tagged with their caller to log4net and,
 * in DEBUG builds, to the debugger output. GetInstance creates the thread's instance, whose
 * constructor loads log4net configuration from a file beside the assembly and obtains the loggers.
 * Each public logging method reads the allowed level from the registry on every call and drops
 * messages above it. It prefixes the remaining messages with the calling method and thread, then
 * hands them to a private Log or LogError, which writes to both outputs. Exceptions raised while
 * logging are caught inside each method.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using System.Xml.Serialization;

using log4net;
using log4net.Config;
using log4net.Repository.Hierarchy;

namespace Velvivel.IC.OEMInterface.Utility
{
    /// <summary>
	/// Summary description for Debug. These are generic functions, that need to be calleable
    /// from anywhere !
	/// </summary>
	partial class Debug {

		/// <summary>
		/// This lock object is shared by all threads, unlike the instance field, so construction on
		/// different threads is serialized through it.
		/// </summary>
		private static readonly object SyncRoot = new object();
		/// <summary>
		/// Stays null if logger setup fails; the ?. calls below then skip the log4net writes.
		/// </summary>
		private readonly ILog 
            driverLogger;

        const string VelvivelRegistryKeyString = "Software\\Waters\\Instruments\\Velvivel IC";        

        /// <summary>
        /// ThreadStatic gives every thread its own instance. The first GetInstance call on each new
        /// thread therefore builds a fresh Debug and reruns the log4net configuration.
        /// </summary>
        [ThreadStatic]
        static private Debug instance = null;

        readonly private Logger driverLoggerforAppenders;
        private bool serialNumberSet = false;

        public static Debug GetInstance()
        {
            if (instance == null)
            {
                // The null test runs outside the lock, but because instance is per thread, only
                // the calling thread could have set it.
                lock (SyncRoot)
                {
                        instance = new Debug(string.Empty);
                }
            }
            return instance;
        }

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
                // An existing instance keeps its loggers and only receives the new serial number,
                // under the same lock.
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
                //Log4net setup

                System.Reflection.Module[] modules = Assembly.GetExecutingAssembly().GetModules();
                // The first module's fully qualified name is its file path. For a module whose
                // path ends in X.dll, the configuration file is X.dll.config in the same folder.
                Module driverModule = modules[ 0];
                string driverModuleName = driverModule.FullyQualifiedName;
                
                FileInfo logConfigFileInfo = new FileInfo(driverModuleName + ".config");
                // The outer handler catches only FileNotFoundException. Any other exception thrown
                // by these first steps propagates out of the constructor and out of GetInstance.
                XmlConfigurator.Configure(LogManager.GetRepository(), logConfigFileInfo);

                try
                {
                    Hierarchy logRepository = LogManager.GetRepository() as Hierarchy;
                    if (logRepository != null)
                    {
                        // Set only when the repository is a log4net Hierarchy. This is the Logger
                        // object itself rather than the ILog wrapper, so its appenders can be
                        // reached.
                        this.driverLoggerforAppenders = logRepository.GetLogger(driverModule.Name, logRepository.LoggerFactory);
                    }
                    this.driverLogger = LogManager.GetLogger(driverModule.Name);

                    SetSerialNumber(serialNumber);
                }
                catch (Exception ex)
                {
                    // This handler only writes to the debugger output; any logger assigned before
                    // the exception remains in use.
                    System.Diagnostics.Debug.WriteLine(ex.ToString());
                    System.Diagnostics.Debug.WriteLine(driverModule.Name + " logging is disabled");
                }
            }
            catch (FileNotFoundException ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.ToString());
                System.Diagnostics.Debug.WriteLine("Log4net disabled");
            }
        }

        internal int MaximumDebugLevel
        {
            get
            {
                // Defaults to 0 when the key or the DebugLevel value is missing, so only messages
                // at level 0 or below pass.
                int maximumDebugLevel = 0;
                RegistryKey key = null;
                try
                {
                    // The key is opened read-only on every access and closed in finally, so a
                    // registry change takes effect on the next logging call.
                    key = Registry.LocalMachine.OpenSubKey(VelvivelRegistryKeyString, false);
                    object keyValue = key?.GetValue("DebugLevel");
                    if (keyValue != null)
                    {
                        // The value is unboxed straight to int. A value stored as anything other
                        // than a DWORD throws InvalidCastException, which the logging methods'
                        // handlers catch.
                        maximumDebugLevel = (int)keyValue;
                    }
                }
                finally
                {
                    key?.Close();
                }
                return maximumDebugLevel;
            }
        }

        internal void LogFormat(int debugLevel, string formatMessage, params object[] args)
        {
            try
            {
                // A message passes when its level is at most the registry level; for example, with
                // DebugLevel 3, levels 1 to 3 are logged and level 4 is dropped.
                if (MaximumDebugLevel >= debugLevel)
                {
                    // Frame 1 is the method that called LogFormat, so the prefix names the caller
                    // rather than this method. No file information is requested.
                    StackFrame frame = new StackFrame(1, false);
                    MethodBase method = frame.GetMethod();
                    StringBuilder debugmsg = new StringBuilder();
                    if (method.DeclaringType != null)
                    {
                        // The prefix gives the full type name, a dot, the method name, the quoted
                        // thread name and the managed thread id. The thread name shows as empty
                        // quotes for an unnamed thread.
                        debugmsg.AppendFormat("{0}.{1} - '{2}' {3} - ", method.DeclaringType.FullName, method.Name,
                            Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);
                    }
                    // A mismatch between placeholders and args throws FormatException here, which
                    // ends in the assertion below instead of a log entry.
                    debugmsg.AppendFormat(formatMessage, args);

                    this.Log(debugmsg);
                }
            }
            catch (Exception ex)
            {
                // Debug.Assert is compiled only with DEBUG, so in release builds the exception is
                // swallowed without any output.
                System.Diagnostics.Debug.Assert(false, ex.ToString());
            }
        }

        internal void Log(int debugLevel, string msg)
        {
            try
            {
                if (MaximumDebugLevel >= debugLevel)
                {
                    StackFrame frame = new StackFrame(1, false);
                    MethodBase method = frame.GetMethod();
                    StringBuilder debugmsg = new StringBuilder();
                    if (method.DeclaringType != null)
                    {
                        debugmsg.AppendFormat("{0}.{1} - '{2}' {3} - ", method.DeclaringType.FullName, method.Name,
                            Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);
                    }
                    debugmsg.Append(msg);

                    this.Log(debugmsg);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.Assert(false, ex.ToString());
            }
        }

        void Log(StringBuilder debugmsg)
        {
            string msg = debugmsg.ToString();
            // LogToOutput is conditional, so in builds without DEBUG this call is removed and only
            // log4net receives the message.
            this.LogToOutput(msg);

            driverLogger?.Debug(msg);
        }

        internal void LogError(int debugLevel, string msg)
        {
            try
            {
                if (MaximumDebugLevel >= debugLevel)
                {
                    StackFrame frame = new StackFrame(1, false);
                    MethodBase method = frame.GetMethod();
                    StringBuilder debugmsg = new StringBuilder();
                    if (method.DeclaringType != null)
                    {
                        debugmsg.AppendFormat("{0}.{1} - '{2}' {3} - ", method.DeclaringType.FullName, method.Name,
                            Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);
                    }
                    debugmsg.Append(msg);

                    LogError(debugmsg);
                }
            }
            catch (Exception ex)
            {
                // A failure while building an error message is reported through Log at level 1, so
                // it is logged as debug rather than as error.
                Log(1, ex.ToString());
            }
        }

        internal void LogErrorFormat(int debugLevel, string formatMessage, params object[] args)
        {
            try
            {
                if (MaximumDebugLevel >= debugLevel)
                {
                    StackFrame frame = new StackFrame(1, false);
                    MethodBase method = frame.GetMethod();
                    StringBuilder debugmsg = new StringBuilder();
                    if (method.DeclaringType != null)
                    {
                        debugmsg.AppendFormat("{0}.{1} - '{2}' {3} - ", method.DeclaringType.FullName, method.Name,
                            Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);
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

        void LogError(StringBuilder debugmsg)
        {
            string msg = debugmsg.ToString();
            this.LogToOutput(msg);

            driverLogger?.Error(msg);
        }

        internal void LogWarningFormat(int debugLevel, string formatMessage, params object[] args)
        {
            try
            {
                if (MaximumDebugLevel >= debugLevel)
                {
                    StackFrame frame = new StackFrame(1, false);
                    MethodBase method = frame.GetMethod();
                    StringBuilder debugmsg = new StringBuilder();
                    if (method.DeclaringType != null)
                    {
                        debugmsg.AppendFormat("{0}.{1} - '{2}' {3} - ", method.DeclaringType.FullName, method.Name,
                            Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);
                    }
                    debugmsg.AppendFormat(formatMessage, args);

                    // This variant writes only to log4net and not to the debugger output, unlike
                    // LogWarning below.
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
                if (MaximumDebugLevel >= debugLevel)
                {
                    StackFrame frame = new StackFrame(1, false);
                    MethodBase method = frame.GetMethod();
                    StringBuilder debugmsg = new StringBuilder();
                    if (method.DeclaringType != null)
                    {
                        debugmsg.AppendFormat("{0}.{1} - '{2}' {3} - ", method.DeclaringType.FullName, method.Name,
                            Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);
                    }
                    debugmsg.Append(msg);

                    string debugmessage = debugmsg.ToString();
                    this.LogToOutput(debugmessage);

                    driverLogger?.Warn(debugmessage);
                }
            }
            catch (Exception ex)
            {
                // A failure while logging a warning is recorded as an error at level 1.
                LogError(1, ex.ToString());
            }
        }

        /// <summary>
        /// Calls to this method are removed at compile time unless DEBUG is defined where they are
        /// made. The timestamp uses the current culture's date format.
        /// </summary>
        [Conditional("DEBUG")]
        void LogToOutput(string msg)
        {
            System.Diagnostics.Debug.WriteLine(DateTime.Now.ToString() + " " + msg);
        }

        /// <summary>
        /// Calls are compiled only when DEBUGOBJECTS is defined. Unlike the other methods, this one
        /// applies no registry level check and writes only to log4net at debug level.
        /// </summary>
        [Conditional("DEBUGOBJECTS")]
        internal void LogXml(string xml)
        {
            try
            {
                StackFrame frame = new StackFrame(1, false);
                MethodBase method = frame.GetMethod();
                StringBuilder debugmsg = new StringBuilder();
                if (method.DeclaringType != null)
                {
                    debugmsg.AppendFormat("{0}.{1} - '{2}' {3} XML - ", method.DeclaringType.FullName, method.Name,
                        Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);
                }
                debugmsg.Append(xml);
                driverLogger?.Debug(debugmsg.ToString());
            }
            catch (Exception ex)
            {
                LogError(1, ex.ToString());
            }
        }
    }
}
