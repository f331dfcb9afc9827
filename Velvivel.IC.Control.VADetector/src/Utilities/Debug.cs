/*
 * Provides one shared logger that writes to log4net and prefixes each message with the calling
 * method's type and name, the thread name and the managed thread id. GetInstance creates the
 * single instance lazily under a lock. The constructor loads log4net settings from a file named
 * after the executing module with ".config" appended. Every leveled method reads the DebugLevel
 * registry value on each call and drops the message when the requested level exceeds it; with no
 * value the maximum is 0. Debug, error and plain warning messages also go to the debugger output
 * in DEBUG builds. Failures inside logging are caught and then either asserted or logged again at
 * level 1.
 */
using log4net;
using log4net.Config;
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Text;
using System.Threading;


namespace Velvivel.IC.Control.VADetector.Utilities
{
    /// <summary>
    /// This class manages the debug log for the Velvivel IC circuit
    /// </summary>
    /// <example>Usage is to call the appropriate Log function.  Log function adds a line with a new timestamp value.</example>
    internal class Debug
    {
        //Only one of these instances are needed in the system
        private static readonly Object SyncRoot = new Object();
        /// <summary>
        /// Stays null when either catch in the constructor runs, so every use goes through ?. and
        /// logging then reaches only the debugger output.
        /// </summary>
        private readonly log4net.ILog driverLogger;
        /// <summary>
        /// Subkey under HKEY_LOCAL_MACHINE that holds the DebugLevel value read by
        /// MaximumDebugLevel.
        /// </summary>
        private const string VelvivelRegistryKeyString = "Software\\Waters\\Instruments\\Velvivel IC";
        private static Debug instance;

        private Debug()
        {
            try
            {
                // FullyQualifiedName is the full path of the module file; for example,
                // C:\app\X.dll yields the config path C:\app\X.dll.config.
                Module module = Assembly.GetExecutingAssembly().GetModules()[0];
                string moduleName = module.FullyQualifiedName;
                FileInfo log4netConfigFile = new FileInfo(moduleName + ".config");

                // Configures the default repository, which affects every logger obtained from
                // LogManager in the process.
                XmlConfigurator.Configure(LogManager.GetRepository(), log4netConfigFile);

                try
                {
                    // The logger is named after the module file name without its path.
                    driverLogger = LogManager.GetLogger(module.Name);
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Debug.WriteLine(ex.ToString());
                    System.Diagnostics.Debug.WriteLine(module.Name + " logging is disabled");
                }

            }
            catch (FileNotFoundException ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.ToString());
                System.Diagnostics.Debug.WriteLine("Log4net disabled");
            }
        }

        public static Debug GetInstance()
        {
            // The unlocked check skips locking once the instance exists, and the second check
            // inside the lock stops a thread that waited on the lock from creating a second
            // instance.
            if (instance == null)
            {
                lock //prevent two threads from getting hold of two instances
                (SyncRoot)
                {
                    if (instance == null)
                        instance = new Debug();
                }
            }
            return instance;
        }

        internal int MaximumDebugLevel
        {
            get
            {
                // Stays 0 when the key or the value is absent, so only messages with level 0 or
                // lower pass the filter.
                int debugLevel = 0; //no debug information

                //Should I enable the debug logging system
                RegistryKey rk = null;
                try
                {
                    // Opened read-only; OpenSubKey returns null for a missing key, which is why
                    // the next lines use ?.
                    rk = Registry.LocalMachine.OpenSubKey(VelvivelRegistryKeyString, false);
                    Object value = rk?.GetValue("DebugLevel");
                    // The unboxing cast succeeds only for a DWORD value. A string or other type
                    // throws InvalidCastException, which each Log method's own catch handles.
                    if (value != null)
                        debugLevel = (int) value;
                }

                finally
                {
                    // Runs even when the cast throws, so the registry handle is always closed.
                    rk?.Close();
                }

                return debugLevel;
            }
        }

        internal void LogFormat(int debugLevel, string formatMessage, params object[] args)
        {
            try
            {
                // The registry is read on each call, so a changed DebugLevel takes effect without
                // a restart. Example: with DebugLevel 2, calls at levels 1 and 2 are written and
                // calls at level 3 are skipped.
                if (MaximumDebugLevel < debugLevel)
                    return;

                // Frame 1 is the method that called LogFormat, so the prefix names that caller and
                // not this class; false skips file and line lookup.
                var stackFrame = new StackFrame(1, false);
                MethodBase methodInfo = stackFrame.GetMethod();

                var stringBuilder = new StringBuilder();
                if (methodInfo.DeclaringType != null)
                {
                    // Produces a prefix such as "Ns.Type.Method - 'Worker' 7 - ". An unnamed
                    // thread has a null Name, which formats as empty quotes.
                    stringBuilder.AppendFormat("{0}.{1} - '{2}' {3} - ", methodInfo.DeclaringType.FullName,
                        methodInfo.Name, Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);
                }
                // If the placeholders do not match args, this throws FormatException, which the
                // catch below handles.
                stringBuilder.AppendFormat(formatMessage, args);

                Log(stringBuilder);
            }
            catch (Exception e)
            {
                // Debug.Assert only reports in DEBUG builds, so in other builds a failed log call
                // is silently dropped.
                System.Diagnostics.Debug.Assert(false, e.ToString());
            }
        }
        
        /////<summary>
        /////Appends a debug message to the log file stored inside IC
        /////</summary>
        /////<param name="msg">debug message to be logged</param>
        internal void Log(int debugLevel, string msg)
        {
            try
            {
                if (MaximumDebugLevel < debugLevel)
                    return;

                var stackFrame = new StackFrame(1, false);
                MethodBase methodInfo = stackFrame.GetMethod();

                var stringBuilder = new StringBuilder();
                if (methodInfo.DeclaringType != null)
                {
                    stringBuilder.AppendFormat("{0}.{1} - '{2}' {3} - ", methodInfo.DeclaringType.FullName,
                        methodInfo.Name, Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);
                }
                stringBuilder.Append(msg);

                Log(stringBuilder);
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.Assert(false, e.ToString());
            }
        }

        /// <summary>
        /// Shared sink for Log and LogFormat: writes to the debugger output, then to log4net at
        /// Debug level.
        /// </summary>
        private void Log(StringBuilder debugmsg)
        {
            string parameters = debugmsg.ToString();

            LogToOutput(parameters);
            driverLogger?.Debug(parameters);
        }

        internal void LogError(int debugLevel, string msg)
        {
            try
            {
                if (MaximumDebugLevel < debugLevel)
                    return;

                var stackFrame = new StackFrame(1, false);
                MethodBase methodInfo = stackFrame.GetMethod();

                var stringBuilder = new StringBuilder();
                if (methodInfo.DeclaringType != null)
                {
                    stringBuilder.AppendFormat("{0}.{1} - '{2}' {3} - ", methodInfo.DeclaringType.FullName,
                        methodInfo.Name, Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);
                }
                stringBuilder.Append(msg);

                LogError(stringBuilder);
            }
            catch (Exception e)
            {
                // The fallback goes through Log at level 1, which applies the registry filter
                // again and has its own catch.
                Log(1, e.ToString());
            }
        }

        internal void LogErrorFormat(int debugLevel, string formatMessage, params object[] args)
        {
            try
            {
                if (MaximumDebugLevel < debugLevel)
                    return;

                var stackFrame = new StackFrame(1, false);
                MethodBase methodInfo = stackFrame.GetMethod();

                var stringBuilder = new StringBuilder();
                if (methodInfo.DeclaringType != null)
                {
                    stringBuilder.AppendFormat("{0}.{1} - '{2}' {3} - ", methodInfo.DeclaringType.FullName,
                        methodInfo.Name, Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);
                }
                stringBuilder.AppendFormat(formatMessage, args);

                LogError(stringBuilder);
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.Assert(false, e.ToString());
            }
        }

        /// <summary>
        /// Error counterpart of the sink above; the same text goes to log4net at Error level.
        /// </summary>
        private void LogError(StringBuilder debugmsg)
        {
            string parameters = debugmsg.ToString();

            LogToOutput(parameters);
            driverLogger?.Error(parameters);
        }

        internal void LogWarningFormat(int debugLevel, string formatMessage, params object[] args)
        {
            try
            {
                if (MaximumDebugLevel < debugLevel)
                    return;

                var stackFrame = new StackFrame(1, false);
                MethodBase methodInfo = stackFrame.GetMethod();

                var stringBuilder = new StringBuilder();
                if (methodInfo.DeclaringType != null)
                {
                    stringBuilder.AppendFormat("{0}.{1} - '{2}' {3} - ", methodInfo.DeclaringType.FullName,
                        methodInfo.Name, Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);
                }
                stringBuilder.AppendFormat(formatMessage, args);

                // Unlike LogWarning, this skips LogToOutput, so formatted warnings never reach the
                // debugger output.
                driverLogger?.Warn(stringBuilder.ToString());
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.Assert(false, e.ToString());
            }
        }

        /////<summary>
        ///// Appends a debug message to the log file stored inside IC
        ///// </summary>
        ///// <param name="msg">debug message to be logged</param>
        internal void LogWarning(int debugLevel, string msg)
        {
            try
            {
                if (MaximumDebugLevel < debugLevel)
                    return;

                var stackFrame = new StackFrame(1, false);
                MethodBase methodInfo = stackFrame.GetMethod();

                var stringBuilder = new StringBuilder();
                if (methodInfo.DeclaringType != null)
                {
                    stringBuilder.AppendFormat("{0}.{1} - '{2}' {3} - ", methodInfo.DeclaringType.FullName,
                        methodInfo.Name, Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);
                }
                stringBuilder.Append(msg);

                string parameters = stringBuilder.ToString();

                LogToOutput(parameters);
                driverLogger?.Warn(parameters);
            }
            catch (Exception e)
            {
                // Falls back to LogError at level 1, which is still subject to the registry
                // filter.
                LogError(1, e.ToString());
            }
        }

        /////<summary>
        /////This method is used to output log information to the Visual Studio Debug window when debugging
        /////</summary>
        /////<param name="msg">debug message to be logged</param>
        [Conditional("DEBUG")]
        private void LogToOutput(string msg)
        {
            // Because of the Conditional attribute, calls to this method take effect only in
            // builds that define DEBUG. The local time prefix is added here only; log4net applies
            // its own layout.
            System.Diagnostics.Debug.WriteLine(DateTime.Now.ToString() + " " + msg);
        }

        ///<summary>
        /// Appends an xml message to the log file stored inside IC
        /// </summary>
        /// <param name="xml">xml to be logged</param>

        [Conditional("DEBUGOBJECTS")]
        internal void LogXml(string xml)
        {
            // Because of the Conditional attribute, this method takes effect only in builds that
            // define DEBUGOBJECTS. It ignores MaximumDebugLevel, marks the text with "XML", and
            // writes only to log4net at Debug level.
            try
            {
                var stackFrame = new StackFrame(1, false);
                MethodBase methodInfo = stackFrame.GetMethod();

                var stringBuilder = new StringBuilder();
                if (methodInfo.DeclaringType != null)
                {
                    stringBuilder.AppendFormat("{0}.{1} - '{2}' {3} XML - ", methodInfo.DeclaringType.FullName,
                        methodInfo.Name, Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);
                }

                stringBuilder.Append(xml);

                driverLogger?.Debug(stringBuilder.ToString());
            }
            catch (Exception e)
            {
                LogError(1, e.ToString());
            }
        }
    }
}
