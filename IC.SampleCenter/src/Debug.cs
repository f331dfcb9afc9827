using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;

using log4net;
using log4net.Repository.Hierarchy;
using log4net.Config;

using Microsoft.Win32;

namespace IC.SampleCenter
{
    /// <summary>
    /// Debug utility class.
    /// </summary>
    /// <remarks>
    /// Singleton class to encapsulate debug-level-configurable debugging information as well as
    /// debug tracing.
    /// </remarks>
    internal partial class Debug
    {
        // The log4net logger for use in our library ONLY
        private readonly ILog driverLogger;
        /// <summary>
        /// Logger from the hierarchy, kept so its appenders can be reached directly; stays null if
        /// the repository is not a Hierarchy.
        /// </summary>
        private readonly Logger driverLoggerforAppenders;
        private bool serialNumberSet;

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="Debug"/> class.
        /// </summary>
        private Debug(string serialNumber)
        {
            // Any failure here leaves driverLogger null, and every log call then skips log4net
            // through the null-conditional operator.
            try
            {
                //Get the DLL fully qualified filename and assume the .config file is in the same folder
                var module = Assembly.GetExecutingAssembly().GetModules()[0];
                // The config file is looked up beside this module, not beside the host executable,
                // so the library keeps its own log settings.
                var fileName = module.FullyQualifiedName;
                
                var file = new FileInfo(fileName + ".config");
                // This configures the shared default repository, so the host process's loggers are
                // affected too.
                log4net.Config.XmlConfigurator.Configure(LogManager.GetRepository(), file);

                try
                {
                    var hierarchy = LogManager.GetRepository() as Hierarchy;
                    if (hierarchy != null)
                    {
                        // Both loggers use the module file name as their name, so the config file
                        // must declare loggers under that name.
                        driverLoggerforAppenders = hierarchy.GetLogger(module.Name, hierarchy.LoggerFactory);
                    }
  
                    driverLogger = log4net.LogManager.GetLogger(module.Name);
                    SetSerialNumber(serialNumber);
                }
                catch (Exception ex)
                {
                    // A failure here leaves logging off without stopping construction.
                    System.Diagnostics.Debug.WriteLine(ex.ToString());
                    System.Diagnostics.Debug.WriteLine(module.Name + " logging is disabled");
                }

                
            }
            catch (FileNotFoundException fnfEx)
            {
                System.Diagnostics.Debug.WriteLine(fnfEx.ToString());
                System.Diagnostics.Debug.WriteLine("Log4net disabled");
            }
        }
        #endregion Constructors

        #region Properties

        /// <summary>
        /// Read under HKEY_LOCAL_MACHINE, so the detail level applies to every user on the machine.
        /// </summary>
        private const string VelvivelRegistryKeyString = @"Software\Waters\Instruments\Velvivel IC";
        #endregion

        #region Singleton methods

        /// <summary>
        /// A singleton method for retrieving the one instance of this class.
        /// </summary>
        /// <returns>A Debug reference.</returns>
        /// <remarks>Should guarantee there is only one instance of this class.</remarks>
        [ThreadStatic]
        static Debug instance = null;
        /// <summary>
        /// With a per-thread instance this lock only serialises construction, which also configures
        /// the shared log4net repository.
        /// </summary>
        private static readonly object SyncRoot = new object();

        /// <summary>
        /// The instance field is per thread, so each thread builds and keeps its own Debug on first
        /// call; the lock does not make it process-wide.
        /// </summary>
        public static Debug GetInstance()
        {
            if (instance == null)
            {
                lock (SyncRoot)
                {
                    // An empty serial number is passed when the caller has none.
                    instance = new Debug(string.Empty);
                }
            }
            return instance;
        }

        /// <summary>
        /// On later calls this updates the serial number of the current thread's instance instead
        /// of creating a new one.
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
        /// Returns the maximum allowable level of debugging warnings, determined by value in the
        /// registry.
        /// </summary>
        /// <value>The maximum debug level.</value>
        internal int MaximumDebugLevel
        {
            // The registry is read on every call, so a changed DebugLevel takes effect without a
            // restart, at the cost of a registry access per log call.
            get
            {
                // A missing key or value leaves the level at 0, so only messages at level 0 or
                // below are written.
                int maxDebugLevel = 0;
                RegistryKey velvivelRegKey = null;
                try
                {
                    velvivelRegKey = Registry.LocalMachine.OpenSubKey(VelvivelRegistryKeyString, false);
                    object registryValue = velvivelRegKey?.GetValue("DebugLevel");
                    if(registryValue != null)
                    {
                        // The cast needs a DWORD value; a string or other type throws, and the
                        // logging methods catch that and drop the message.
                        maxDebugLevel = (int)registryValue;
                    }
                }
                finally
                {
                    // Closed in finally so the handle is freed even when the cast throws.
                    velvivelRegKey?.Close();
                }
                return maxDebugLevel;
            }
        }
        #endregion (Singleton methods)



        #region User methods

        /// <summary>
        /// Log a format error if the maximum debugging level is greater than the supplied debug
        /// level.  This method prefaces the log message with the current method name.
        /// </summary>
        /// <param name="debugLevel">The debug level.</param>
        /// <param name="formatMessage">The format message.</param>
        /// <param name="args">The args.</param>
        internal void LogFormat(int debugLevel, string formatMessage, params object[] args)
        {
            try
            {
                // A message is written when its level is at or below the configured maximum.
                if (this.MaximumDebugLevel >= debugLevel)
                {
                    // Frame 1 is the caller of this method, so the prefix names the code that
                    // asked to log, not this class.
                    StackFrame frame = new StackFrame(1, false);
                    MethodBase method = frame.GetMethod();
                    StringBuilder debugmsg = new StringBuilder();
                    if (method.DeclaringType != null)
                    {
                        debugmsg.AppendFormat("{0}.{1} - '{2}' {3} - ",
                        method.DeclaringType.FullName,
                        method.Name,
                        Thread.CurrentThread.Name,
                        Thread.CurrentThread.ManagedThreadId);
                    }
                    // A format string that does not match args throws here and the message is
                    // lost; only an assert reports it in debug builds.
                    debugmsg.AppendFormat(formatMessage, args);
                    this.Log(debugmsg);
                }
            }
            catch (Exception e)
            {
                // In release builds this assert is removed and logging failures pass silently.
                System.Diagnostics.Debug.Assert(false, e.ToString());
            }
        }

        /// <summary>
        /// Logs an error if the maximum debugging level is greater than the supplied debug level.
        /// This method prefaces the log message with the current method name.
        /// </summary>
        /// <param name="debugLevel">The debug level.</param>
        /// <param name="msg">The MSG.</param>
        internal void Log(int debugLevel, string msg)
        {
            try
            {
                if (this.MaximumDebugLevel >= debugLevel)
                {
                    StackFrame frame = new StackFrame(1, false);
                    MethodBase method = frame.GetMethod();
                    StringBuilder debugmsg = new StringBuilder();
                    if (method.DeclaringType != null)
                    {
                        debugmsg.AppendFormat("{0}.{1} - '{2}' {3} - ",
                        method.DeclaringType.FullName,
                        method.Name,
                        Thread.CurrentThread.Name,
                        Thread.CurrentThread.ManagedThreadId);
                    }
                    debugmsg.Append(msg);
                    // Goes to the debug output window and to log4net at Debug level.
                    this.Log(debugmsg);
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.Assert(false, e.ToString());
            }
        }

        /// <summary>
        /// Log debug message to the log file and if needed to the trace file.
        /// </summary>
        /// <param name="debugmsg">The debug message.</param>
        private void Log(StringBuilder debugmsg)
        {
            string msg = debugmsg.ToString();

            this.LogToOutput(msg);

            // The log4net level is Debug whatever level number the caller passed; the number only
            // filters.
            driverLogger?.Debug(msg);
        }

        /// <summary>
        /// Log an error, if the maximum debugging level is greater than the supplied debug error
        /// level.  This method prefaces the log message with the current method name.
        /// </summary>
        /// <param name="debugLevel">The debug level.</param>
        /// <param name="msg">The MSG.</param>
        internal void LogError(int debugLevel, string msg)
        {
            try
            {
                if (this.MaximumDebugLevel >= debugLevel)
                {
                    StackFrame frame = new StackFrame(1, false);
                    MethodBase method = frame.GetMethod();
                    StringBuilder debugmsg = new StringBuilder();
                    if (method.DeclaringType != null)
                    {
                        debugmsg.AppendFormat("{0}.{1} - '{2}' {3} - ",
                        method.DeclaringType.FullName,
                        method.Name,
                        Thread.CurrentThread.Name,
                        Thread.CurrentThread.ManagedThreadId);
                    }
                    debugmsg.Append(msg);
                    this.LogError(debugmsg);
                }
            }
            catch (Exception e)
            {
                // A failure while logging an error is logged once more at level 1.
                this.Log(1, e.ToString());
            }
        }

        /// <summary>
        /// Log an error format if the maximum debugging level is greater than the supplied debug
        /// level.
        /// This method prefaces the log message with the current method name.
        /// </summary>
        /// <param name="debugLevel">The debug level.</param>
        /// <param name="formatMessage">The format message.</param>
        /// <param name="args">The args.</param>
        internal void LogErrorFormat(int debugLevel, string formatMessage, params object[] args)
        {
            try
            {
                if (this.MaximumDebugLevel >= debugLevel)
                {
                    StackFrame frame = new StackFrame(1, false);
                    MethodBase method = frame.GetMethod();
                    StringBuilder debugmsg = new StringBuilder();
                    if (method.DeclaringType != null)
                    {
                        debugmsg.AppendFormat("{0}.{1} - '{2}' {3} - ",
                        method.DeclaringType.FullName,
                        method.Name,
                        Thread.CurrentThread.Name,
                        Thread.CurrentThread.ManagedThreadId);
                    }
                    debugmsg.AppendFormat(formatMessage, args);
                    this.LogError(debugmsg);
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.Assert(false, e.ToString());
            }
        }

        /// <summary>
        /// Log an error message.
        /// </summary>
        /// <param name="debugmsg">The debug message.</param>
        private void LogError(StringBuilder debugmsg)
        {
            string msg = debugmsg.ToString();

            this.LogToOutput(msg);
            // Error messages go to log4net at Error level.
            driverLogger?.Error(msg);
        }

        /// <summary>
        /// Logs a warning format if the maximum debugging level is greater than the supplied debug
        /// level.  This method prefaces the log message with the current method name.
        /// </summary>
        /// <param name="debugLevel">The debug level.</param>
        /// <param name="formatMessage">The format message.</param>
        /// <param name="args">The args.</param>
        internal void LogWarningFormat(int debugLevel, string formatMessage, params object[] args)
        {
            try
            {
                if (this.MaximumDebugLevel >= debugLevel)
                {
                    StackFrame frame = new StackFrame(1, false);
                    MethodBase method = frame.GetMethod();

                    StringBuilder debugmsg = new StringBuilder();
                    if (method.DeclaringType != null)
                    {
                        debugmsg.AppendFormat("{0}.{1} - '{2}' {3} - ",
                            method.DeclaringType.FullName,
                            method.Name,
                            Thread.CurrentThread.Name,
                            Thread.CurrentThread.ManagedThreadId);
                    }
                    // Unlike LogWarning, this does not also write to the debug output window.
                    debugmsg.AppendFormat(formatMessage, args);

                    string msg = debugmsg.ToString();
                    driverLogger?.Warn(msg);
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.Assert(false, e.ToString());
            }
        }


        /// <summary>
        /// Logs a warning if the maximum debugging level is greater than the supplied debug level.
        /// This method prefaces the log message with the current method name.
        /// </summary>
        /// <param name="debugLevel">The debug level.</param>
        /// <param name="msg">The MSG.</param>
        internal void LogWarning(int debugLevel, string msg)
        {
            try
            {
                if (this.MaximumDebugLevel >= debugLevel)
                {
                    StackFrame frame = new StackFrame(1, false);
                    MethodBase method = frame.GetMethod();
                    StringBuilder debugmsg = new StringBuilder();
                    if (method.DeclaringType != null)
                    {
                        debugmsg.AppendFormat("{0}.{1} - '{2}' {3} - ",
                            method.DeclaringType.FullName,
                            method.Name,
                            Thread.CurrentThread.Name,
                            Thread.CurrentThread.ManagedThreadId);
                    }
                    debugmsg.Append(msg);

                    string message = debugmsg.ToString();
                    this.LogToOutput(message);

                    driverLogger?.Warn(message);
                }
            }
            catch (Exception e)
            {
                // A failure here is reported through LogError, which catches its own failures, so
                // this does not recurse.
                this.LogError(1, e.ToString());
            }
        }

        /// <summary>
        /// Sends debug text to output window.
        /// </summary>
        /// <param name="msg">The MSG to output.</param>
        [Conditional("DEBUG")]
        private void LogToOutput(string msg)
        {
            // Called only in DEBUG builds; the compiler drops calls to it otherwise.
            System.Diagnostics.Debug.WriteLine(DateTime.Now.ToString() + " " + msg);
        }

        /// <summary>
        /// Prepares and logs XML if conditional compilation symbol DEBUGOBJECTS is defined.
        /// </summary>
        /// <param name="xml">The XML to log.</param>
        [Conditional("DEBUGOBJECTS")]
        internal void LogXml(string xml)
        {
            // Calls to this method are removed unless DEBUGOBJECTS is defined, and it writes
            // regardless of the configured debug level.
            try
            {
                StackFrame frame = new StackFrame(1, false);
                MethodBase method = frame.GetMethod();
                StringBuilder debugmsg = new StringBuilder();
                if (method.DeclaringType != null)
                {
                    debugmsg.AppendFormat("{0}.{1} - '{2}' {3} XML - ",
                        method.DeclaringType.FullName,
                        method.Name,
                        Thread.CurrentThread.Name,
                        Thread.CurrentThread.ManagedThreadId);
                }
                debugmsg.Append(xml);
                driverLogger?.Debug(debugmsg.ToString());
            }
            catch (Exception e)
            {
                this.LogError(1, e.ToString());
            }
        }
        #endregion (User methods)
    }
}
