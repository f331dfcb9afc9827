/*
 * A process-wide logging singleton that prefixes each message with the calling method's declaring
 * type and name, the current thread's name and managed id, then sends it to a log4net logger and,
 * in DEBUG builds, to the debugger output. Every level-taking call first reads a maximum level
 * from the registry, and a message is written only when that maximum is at least the call's level.
 * log4net is set up once in the private constructor; when a FileNotFoundException arises there,
 * driverLogger stays null and only debugger output remains. Exceptions thrown while logging are
 * swallowed: most become a debug assertion, while failures in LogError, LogWarning and LogXml are
 * logged through another overload.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using log4net;
using log4net.Config;

namespace Velvivel.IC.Method
{
    /// <summary>
    /// Debug instrument into HPLC's and Velvivel debug code.
    /// </summary>
    internal class Debug
    {
        private static readonly object SyncRoot = new Object();
        /// <summary>
        /// Assigned only in the constructor and null when logger setup failed, which is why every
        /// write goes through the ?. operator.
        /// </summary>
        private readonly ILog driverLogger;

        private static Debug instance;
        /// <summary>
        /// Read under HKEY_LOCAL_MACHINE, read-only, by MaximumDebugLevel.
        /// </summary>
        private const string VelvivelRegistryKeyString = @"Software\Waters\Instruments\Velvivel IC";

        /// <summary>
        /// Names for the debug levels that callers pass to the level overloads.
        /// </summary>
        internal static class Verbosity
        {
            /// <summary>
            /// Used by LogFromCaller as the fixed level of the overloads without a level; since
            /// MaximumDebugLevel falls back to 0, these messages appear only when DebugLevel is set
            /// to 1 or more.
            /// </summary>
            internal const int Normal = 1;
        }

        internal static class LogLevel
        {
            internal const int NORMAL = 1;
        }

        internal static class LogContent
        {
            internal const int Method = 1;
        }

        /// <summary>
        /// The outer null test skips the lock once the instance exists; the inner test stops two
        /// threads that both saw null from each constructing an instance.
        /// </summary>
        public static Debug GetInstance()
        {
            if (instance == null)
            {
                lock (SyncRoot)
                {
                    if (instance == null)
                    {
                        instance = new Debug();
                    }
                }
            }
            return instance;
        }

        private Debug()
        {
            //log4net
            try
            {
                // The first module of this executing assembly; its FullyQualifiedName is the
                // module's file path, so a module file Lib.dll gives the config name
                // Lib.dll.config beside it.
                Module trackingExe = Assembly.GetExecutingAssembly().GetModules()[0];
                string log4NetFilename = trackingExe.FullyQualifiedName + ".config";
                var log4NetFileInfo = new FileInfo(log4NetFilename);

                XmlConfigurator.Configure(LogManager.GetRepository(), log4NetFileInfo);

                try
                {
                    // Module.Name is the file name without a path, so the logger is named after
                    // the module file.
                    driverLogger = LogManager.GetLogger(trackingExe.Name);
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Debug.WriteLine(ex.ToString());
                    System.Diagnostics.Debug.WriteLine(trackingExe.Name + " logging is disabled");
                }

            }
            catch (FileNotFoundException ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.ToString());
                System.Diagnostics.Debug.WriteLine("Log4net disabled");
            }
        }

        /// <summary>
        /// Read on every access with no caching, so a changed registry value takes effect on the
        /// next log call. Returns 0 when the key or the DebugLevel value is missing; the cast
        /// requires a DWORD, and any other value type throws InvalidCastException, which the
        /// logging methods catch.
        /// </summary>
        internal int MaximumDebugLevel
        {
            get
            {
                var intMaxDebugLevel = 0;
                RegistryKey rkOpenSubKey = null;
                try
                {
                    rkOpenSubKey = Registry.LocalMachine.OpenSubKey(VelvivelRegistryKeyString, false);
                    object oGetValue = rkOpenSubKey == null ? null : rkOpenSubKey.GetValue("DebugLevel");
                    if (oGetValue != null)
                    {
                        intMaxDebugLevel = (int)oGetValue;
                    }
                }
                finally
                {
                    // Runs even when the cast throws, so the key handle is closed in every case.
                    if (rkOpenSubKey != null)
                    {
                        rkOpenSubKey.Close();
                    }
                }

                return intMaxDebugLevel;
            }
        }

        /// <summary>
        /// write to log
        /// </summary>
        internal void LogFormat(int debugLevel, string formatMessage, params object[] args)
        {
            try
            {
                // With DebugLevel 2 in the registry, calls at levels 0, 1 and 2 are logged and a
                // call at level 3 is skipped.
                if (MaximumDebugLevel >= debugLevel)
                {
                    // Frame 1 is the method that called LogFormat; false skips reading file and
                    // line information.
                    var sfStackFrame = new StackFrame(1, false);
                    MethodBase mbMethod = sfStackFrame.GetMethod();

                    var sb = new StringBuilder();
                    // DeclaringType is null for module-level methods, and the prefix is then
                    // omitted.
                    if (mbMethod.DeclaringType != null)
                    {
                        // Produces a prefix such as "Ns.Type.Method - 'Worker' 7 - "; an unnamed
                        // thread gives empty quotes.
                        sb.AppendFormat("{0}.{1} - '{2}' {3} - ", mbMethod.DeclaringType.FullName,
                                        mbMethod.Name, Thread.CurrentThread.Name,
                                        Thread.CurrentThread.ManagedThreadId);
                    }
                    // Throws FormatException when a placeholder index exceeds the number of args;
                    // the catch below absorbs it.
                    sb.AppendFormat(formatMessage, args);
                    Log(sb);

                }
            }
            catch (Exception ex)
            {
                // Debug.Assert is conditional on DEBUG, so in other builds a logging failure
                // passes silently.
                System.Diagnostics.Debug.Assert(false, ex.ToString());
            }
        }

        /// <summary>
        /// Logs debug information
        /// </summary>
        /// <param name="debugLevel">state of debugging enabled</param>
        /// <param name="msg">msg to display</param>
        internal void Log(int debugLevel, string msg)
        {
            try
            {
                if (MaximumDebugLevel >= debugLevel)
                {
                    var sfStackFrame = new StackFrame(1, false);
                    MethodBase mbMethod = sfStackFrame.GetMethod();

                    var sb = new StringBuilder();
                    if (mbMethod.DeclaringType != null)
                    {
                        sb.AppendFormat("{0}.{1} - '{2}' {3} - ", mbMethod.DeclaringType.FullName,
                                        mbMethod.Name, Thread.CurrentThread.Name,
                                        Thread.CurrentThread.ManagedThreadId);
                    }

                    sb.Append(msg);
                    Log(sb);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.Assert(false, ex.ToString());
            }
        }

        /// <summary>
        /// Forms without a level log at Verbosity.Normal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void Log(string msg)
        {
            // Null args tells LogFromCaller to append the message verbatim, so braces in msg are
            // not parsed as format placeholders.
            LogFromCaller(msg, null);
        }

        /// <summary>
        /// NoInlining on both wrappers and on LogFromCaller keeps the stack depth fixed: frame 0 is
        /// LogFromCaller, frame 1 the wrapper, frame 2 the real caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void LogFormat(string formatMessage, params object[] args)
        {
            LogFromCaller(formatMessage, args);
        }

        /// <summary>
        /// Frame 2 is the caller of Log(string) or LogFormat(string, ...), so the prefix names it as
        /// the level overloads name theirs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LogFromCaller(string formatMessage, object[] args)
        {
            try
            {
                if (MaximumDebugLevel >= Verbosity.Normal)
                {
                    MethodBase mbMethod = new StackFrame(2, false).GetMethod();

                    var sb = new StringBuilder();
                    if (mbMethod.DeclaringType != null)
                    {
                        sb.AppendFormat("{0}.{1} - '{2}' {3} - ", mbMethod.DeclaringType.FullName,
                                        mbMethod.Name, Thread.CurrentThread.Name,
                                        Thread.CurrentThread.ManagedThreadId);
                    }

                    // LogFormat(string, ...) called with no arguments still passes an empty array,
                    // not null, so its braces are still parsed and must be escaped.
                    if (args == null)
                    {
                        sb.Append(formatMessage);
                    }
                    else
                    {
                        sb.AppendFormat(formatMessage, args);
                    }
                    Log(sb);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.Assert(false, ex.ToString());
            }
        }

        /// <summary>
        /// Shared sink for debug-level messages: debugger output first, then the log4net Debug
        /// level when a logger exists.
        /// </summary>
        private void Log(StringBuilder debugmsg)
        {
            var sMessage = debugmsg.ToString();
            LogToOutput(sMessage);
            driverLogger?.Debug(sMessage);
        }

        /// <summary>
        /// Same prefix and level check as Log(int, string), but the message goes to the Error sink.
        /// </summary>
        internal void LogError(int debugLevel, string msg)
        {
            try
            {
                if (MaximumDebugLevel >= debugLevel)
                {
                    var sfStackFrame = new StackFrame(1, false);
                    MethodBase mbMethod = sfStackFrame.GetMethod();

                    var sb = new StringBuilder();
                    if (mbMethod.DeclaringType != null)
                    {
                        sb.AppendFormat("{0}.{1} - '{2}' {3} - ", mbMethod.DeclaringType.FullName,
                                        mbMethod.Name, Thread.CurrentThread.Name,
                                        Thread.CurrentThread.ManagedThreadId);
                    }

                    sb.Append(msg);
                    LogError(sb);
                }
            }
            catch (Exception ex)
            {
                // Reports the failure at level 1 through Log(int, string), which has its own
                // catch, so a second failure ends in an assertion rather than another call back
                // here.
                Log(1, ex.ToString());
            }
        }

        /// <summary>
        /// write to log
        /// </summary>
        internal void LogErrorFormat(int debugLevel, string formatMessage, params object[] args)
        {
            try
            {
                if (MaximumDebugLevel >= debugLevel)
                {
                    var sfStackFrame = new StackFrame(1, false);
                    MethodBase mbMethod = sfStackFrame.GetMethod();

                    var sb = new StringBuilder();
                    if (mbMethod.DeclaringType != null)
                    {
                        sb.AppendFormat("{0}.{1} - '{2}' {3} - ", mbMethod.DeclaringType.FullName,
                                        mbMethod.Name, Thread.CurrentThread.Name,
                                        Thread.CurrentThread.ManagedThreadId);
                    }
                    sb.AppendFormat(formatMessage, args);
                    LogError(sb);

                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.Assert(false, ex.ToString());
            }
        }

        /// <summary>
        /// Error counterpart of the debug sink: debugger output plus the log4net Error level.
        /// </summary>
        private void LogError(StringBuilder debugmsg)
        {
            var sMessage = debugmsg.ToString();
            LogToOutput(sMessage);
            driverLogger?.Error(sMessage);
        }

        /// <summary>
        /// Unlike the other overloads, writes only to the log4net Warn level and not to the
        /// debugger output.
        /// </summary>
        internal void LogWarningFormat(int debugLevel, string formatMessage, params object[] args)
        {
            try
            {
                if (MaximumDebugLevel >= debugLevel)
                {
                    var sfStackFrame = new StackFrame(1, false);
                    MethodBase mbMethod = sfStackFrame.GetMethod();

                    var sb = new StringBuilder();
                    if (mbMethod.DeclaringType != null)
                    {
                        sb.AppendFormat("{0}.{1} - '{2}' {3} - ", mbMethod.DeclaringType.FullName,
                                        mbMethod.Name, Thread.CurrentThread.Name,
                                        Thread.CurrentThread.ManagedThreadId);
                    }
                    sb.AppendFormat(formatMessage, args);
                    driverLogger?.Warn(sb.ToString());
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.Assert(false, ex.ToString());
            }
        }
        /// <summary>
        /// Writes to both debugger output and the log4net Warn level, inline rather than through a
        /// shared sink.
        /// </summary>
        internal void LogWarning(int debugLevel, string msg)
        {
            try
            {
                if (MaximumDebugLevel >= debugLevel)
                {
                    var sfStackFrame = new StackFrame(1, false);
                    MethodBase mbMethod = sfStackFrame.GetMethod();

                    var sb = new StringBuilder();
                    if (mbMethod.DeclaringType != null)
                    {
                        sb.AppendFormat("{0}.{1} - '{2}' {3} - ", mbMethod.DeclaringType.FullName,
                                        mbMethod.Name, Thread.CurrentThread.Name,
                                        Thread.CurrentThread.ManagedThreadId);
                    }

                    sb.Append(msg);
                    var sMessage = sb.ToString();
                    LogToOutput(sMessage);
                    driverLogger?.Warn(sMessage);
                }
            }
            catch (Exception ex)
            {
                // Failures are passed on as a level-1 error through LogError.
                LogError(1, ex.ToString());
            }
        }

        /// <summary>
        /// With the Conditional attribute, calls are dropped at compile time when the calling code
        /// lacks the DEBUG symbol; the timestamp uses the current culture's default date and time
        /// format.
        /// </summary>
        [Conditional("DEBUG")]
        private void LogToOutput(string msg)
        {
            System.Diagnostics.Debug.WriteLine(DateTime.Now.ToString() + " " + msg);
        }

        /// <summary>
        /// Compiled in only where DEBUGOBJECTS is defined; no registry level check applies, the
        /// prefix carries an XML tag, and output goes only to the log4net Debug level.
        /// </summary>
        [Conditional("DEBUGOBJECTS")]
        internal void LogXml(string xml)
        {
            try
            {
                var sfStackFrame = new StackFrame(1, false);
                MethodBase mbMethod = sfStackFrame.GetMethod();

                var sb = new StringBuilder();
                if (mbMethod.DeclaringType != null)
                {
                    sb.AppendFormat("{0}.{1} - '{2}' {3} XML - ", mbMethod.DeclaringType.FullName,
                                    mbMethod.Name, Thread.CurrentThread.Name,
                                    Thread.CurrentThread.ManagedThreadId);
                }

                sb.Append(xml);
                driverLogger?.Debug(sb.ToString());
            }
            catch (Exception ex)
            {
                // Failures are passed on as a level-1 error through LogError.
                LogError(1, ex.ToString());
            }
        }

    }
}
