/*
 * Writes driver log entries through one log4net logger, configured once from a config file named
 * after the executing assembly's first module. Every entry point except LogXml checks the
 * requested level against a DebugLevel value read from the registry on each call. Each entry is
 * prefixed with the calling type, method, thread name and thread id from the caller's stack frame,
 * then written at Debug, Error or Warn level. Every method catches its own exceptions, so logging
 * never throws into the caller. A logger that failed to initialize turns every write into a no-op.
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

namespace Velvivel.IC.RCNet.Alias
{
    internal static class Debug
    {
        /// <summary>
        /// Registry key under HKEY_LOCAL_MACHINE, opened read-only, that holds the DebugLevel
        /// value.
        /// </summary>
        private const string VelvivelRegistryKeyString = @"Software\Velvivel AG\Velvivel IC RC.NET";
        /// <summary>
        /// Stays null if configuration fails; every write goes through ?. and then does nothing.
        /// </summary>
        private static readonly log4net.ILog DriverLogger;

        static Debug()
        {
            // Only FileNotFoundException is absorbed here; in that case GetLogger is never reached
            // and DriverLogger stays null.
            try
            {
                // The config path is the module's full path with ".config" appended, so Driver.dll
                // maps to Driver.dll.config.
                FileInfo logcfg = new FileInfo(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName + ".config");
                XmlConfigurator.Configure(LogManager.GetRepository(), logcfg);
                // Start logging
                try
                {
                    DriverLogger = log4net.LogManager.GetLogger("VelvivelSampleCenter");
                }
                catch (Exception)
                {
                    //The application cannot start anyway, because the log4net system fails so don't do anything
                }
            }
            catch (FileNotFoundException)
            {
            }
        }

        /// <summary>
        /// Read from the registry on every log call, so a change to DebugLevel takes effect without
        /// a restart. A missing key or value gives 0, which suppresses every message at level 1 or
        /// above. A value that is not a 32-bit integer makes the cast throw, and the caller's catch
        /// drops that message. Example: DebugLevel 3 lets levels 1 and 3 through and drops 5.
        /// </summary>
        private static int MaximumDebugLevel
        {
            get
            {
                int n = 0;
                RegistryKey key = Registry.LocalMachine.OpenSubKey(VelvivelRegistryKeyString, false);
                object o = key?.GetValue("DebugLevel");
                if (o != null)
                {
                    n = (int)o;
                }
                return n;
            }
        }

        /// <summary>
        /// Frame 1 is the direct caller, so the prefix names whoever called LogFormat; calling it
        /// through another helper would name that helper instead. A format string that does not fit
        /// args throws inside the try, and the message is lost.
        /// </summary>
        internal static void LogFormat(int debugLevel, string formatMessage, params object[] args)
        {
            try
            {
                if (MaximumDebugLevel >= debugLevel)
                {
                    StackFrame sfr = new StackFrame(1, false);
                    MethodBase mbase = sfr.GetMethod();
                    StringBuilder sb = new StringBuilder();
                    if (mbase.DeclaringType != null)
                    {
                        // Prefix layout is full type name, method name, thread name in quotes
                        // (empty when unnamed), then managed thread id. It is left out when the
                        // caller has no declaring type.
                        sb.AppendFormat("{0}.{1} - '{2}' {3} - ", mbase.DeclaringType.FullName, mbase.Name, Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);
                    }
                    sb.AppendFormat(formatMessage, args);
                    Log(sb);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Like LogFormat, but appends msg as is, so braces in msg need no escaping.
        /// </summary>
        internal static void Log(int debugLevel, string msg)
        {
            try
            {
                if (MaximumDebugLevel >= debugLevel)
                {
                    StackFrame sf = new StackFrame(1, false);
                    MethodBase mbase = sf.GetMethod();
                    StringBuilder sb = new StringBuilder();
                    if (mbase.DeclaringType != null)
                    {
                        sb.AppendFormat("{0}.{1} - '{2}' {3} - ", mbase.DeclaringType.FullName, mbase.Name, Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);
                    }
                    sb.Append(msg);
                    Log(sb);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Everything from Log and LogFormat is written at log4net's Debug level; the numeric level
        /// only decides whether it is written at all.
        /// </summary>
        private static void Log(StringBuilder debugmsg)
        {
            string tmp = debugmsg.ToString();
            DriverLogger?.Debug(tmp);
        }

        /// <summary>
        /// The level names the Alias classes log with, on the scale of Helper.Debug (1 errors,
        /// 3 information, 5 method entries and traces).
        /// </summary>
        internal static class Level
        {
            internal const int Error = 1;
            internal const int Info = 3;
            internal const int Verbose = 5;
            internal const int Level5 = 5;
        }

        /// <summary>
        /// Logs only the caller's type, method and thread.
        /// </summary>
        internal static void Log(int debugLevel)
        {
            try
            {
                if (MaximumDebugLevel >= debugLevel)
                {
                    MethodBase mbase = new StackFrame(1, false).GetMethod();
                    StringBuilder sb = new StringBuilder();
                    // Without a declaring type the builder stays empty, and an empty entry is
                    // written.
                    if (mbase.DeclaringType != null)
                    {
                        sb.AppendFormat("{0}.{1} - '{2}' {3} - ", mbase.DeclaringType.FullName, mbase.Name, Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);
                    }
                    Log(sb);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// On failure the exception goes to Log at level 1, which swallows its own errors, so this
        /// cannot loop back into LogError.
        /// </summary>
        internal static void LogError(int debugLevel, string msg)
        {
            try
            {
                if (MaximumDebugLevel >= debugLevel)
                {
                    StackFrame sf = new StackFrame(1, false);
                    MethodBase mbase = sf.GetMethod();
                    StringBuilder sb = new StringBuilder();
                    if (mbase.DeclaringType != null)
                    {
                        sb.AppendFormat("{0}.{1} - '{2}' {3} - ", mbase.DeclaringType.FullName, mbase.Name, Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);
                    }
                    sb.Append(msg);
                    LogError(sb);
                }
            }
            catch (Exception e)
            {
                Log(1, e.ToString());
            }
        }

        internal static void LogErrorFormat(int debugLevel, string formatMessage, params object[] args)
        {
            try
            {
                if (MaximumDebugLevel >= debugLevel)
                {
                    StackFrame sfr = new StackFrame(1, false);
                    MethodBase mbase = sfr.GetMethod();
                    StringBuilder sb = new StringBuilder();
                    if (mbase.DeclaringType != null)
                    {
                        sb.AppendFormat("{0}.{1} - '{2}' {3} - ", mbase.DeclaringType.FullName, mbase.Name, Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);
                    }
                    sb.AppendFormat(formatMessage, args);
                    LogError(sb);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Error-level counterpart of Log(StringBuilder), used by LogError and LogErrorFormat.
        /// </summary>
        private static void LogError(StringBuilder debugmsg)
        {
            string tmp = debugmsg.ToString();
            DriverLogger?.Error(tmp);
        }

        /// <summary>
        /// Writes straight to Warn rather than through a private helper, with the same gating and
        /// prefix as the other methods.
        /// </summary>
        internal static void LogWarningFormat(int debugLevel, string formatMessage, params object[] args)
        {
            try
            {
                if (MaximumDebugLevel >= debugLevel)
                {
                    StackFrame sfr = new StackFrame(1, false);
                    MethodBase mbase = sfr.GetMethod();
                    StringBuilder sb = new StringBuilder();
                    if (mbase.DeclaringType != null)
                    {
                        sb.AppendFormat("{0}.{1} - '{2}' {3} - ", mbase.DeclaringType.FullName, mbase.Name, Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);
                    }
                    sb.AppendFormat(formatMessage, args);
                    DriverLogger?.Warn(sb.ToString());
                }
            }
            catch (Exception)
            {
            }
        }


        internal static void LogWarning(int debugLevel, string msg)
        {
            try
            {
                if (MaximumDebugLevel >= debugLevel)
                {
                    StackFrame sf = new StackFrame(1, false);
                    MethodBase mbase = sf.GetMethod();
                    StringBuilder sb = new StringBuilder();
                    if (mbase.DeclaringType != null)
                    {
                        sb.AppendFormat("{0}.{1} - '{2}' {3} - ", mbase.DeclaringType.FullName, mbase.Name, Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);
                    }
                    sb.Append(msg);
                    string tmp = sb.ToString();
                    DriverLogger?.Warn(tmp);
                }
            }
            catch (Exception e)
            {
                // A failure here is reported through LogError.
                LogError(1, e.ToString());
            }
        }

        [Conditional("DEBUG")]
		private static void LogToOutput(string msg)
		{
		}

        /// <summary>
        /// Built in only when DEBUGOBJECTS is defined; otherwise its calls, including evaluation of
        /// their arguments, are dropped. Unlike the other methods it ignores the registry level,
        /// and it writes at Debug level with an "XML" marker in the prefix.
        /// </summary>
        [Conditional("DEBUGOBJECTS")]
        internal static void LogXml(string xml)
        {
            try
            {
                StackFrame sf = new StackFrame(1, false);
                MethodBase mbase = sf.GetMethod();
                StringBuilder sb = new StringBuilder();
                if (mbase.DeclaringType != null)
                {
                    sb.AppendFormat("{0}.{1} - '{2}' {3} XML - ", mbase.DeclaringType.FullName, mbase.Name, Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);
                }
                sb.Append(xml);
                DriverLogger?.Debug(sb.ToString());
            }
            catch (Exception e)
            {
                LogError(1, e.ToString());
            }
        }
    }
}
