using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;

using log4net;
using log4net.Config;

using Microsoft.Win32;

namespace Velvivel.IC.EluentProductionModule.Utility
{
    /// <summary>
    /// Logger of the eluent production module, one instance per thread. A message goes to log4net
    /// (the logger named after this module, configured from the module's .config file) when its
    /// level is at or below DebugLevel under the Velvivel IC registry key; it is prefixed with the
    /// calling method and the serial number given last.
    /// </summary>
    internal class Debug
    {
        private const string VelvivelRegistryKeyString = @"Software\Waters\Instruments\Velvivel IC";

        private static readonly ILog DriverLogger = CreateLogger();

        [ThreadStatic]
        private static Debug instance;

        private string serialNumber = string.Empty;

        public static Debug GetInstance()
        {
            return instance ?? (instance = new Debug());
        }

        public static Debug GetInstance(string serialNumber)
        {
            Debug debug = GetInstance();
            debug.serialNumber = serialNumber ?? string.Empty;
            return debug;
        }

        internal void Log(int debugLevel, string msg)
        {
            Write(debugLevel, false, msg, null);
        }

        internal void LogFormat(int debugLevel, string formatMessage, params object[] args)
        {
            Write(debugLevel, false, formatMessage, args);
        }

        internal void LogError(int debugLevel, string msg)
        {
            Write(debugLevel, true, msg, null);
        }

        internal void LogErrorFormat(int debugLevel, string formatMessage, params object[] args)
        {
            Write(debugLevel, true, formatMessage, args);
        }

        private static ILog CreateLogger()
        {
            Module module = Assembly.GetExecutingAssembly().GetModules()[0];
            var file = new FileInfo(module.FullyQualifiedName + ".config");
            if (file.Exists)
            {
                XmlConfigurator.Configure(LogManager.GetRepository(), file);
            }

            return LogManager.GetLogger(module.Name);
        }

        /// <summary>
        /// A missing key or value counts as level 0.
        /// </summary>
        private static int MaximumDebugLevel()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(VelvivelRegistryKeyString, false))
            {
                object level = key?.GetValue("DebugLevel");
                return level is int ? (int)level : 0;
            }
        }

        /// <summary>
        /// A failure while logging is dropped, so logging never breaks the caller.
        /// </summary>
        private void Write(int debugLevel, bool isError, string msg, object[] args)
        {
            try
            {
                if (MaximumDebugLevel() < debugLevel)
                {
                    return;
                }

                MethodBase method = new StackFrame(2, false).GetMethod();
                string text = string.Format(
                    "{0}.{1} - '{2}' {3} [{4}] - {5}",
                    method?.DeclaringType?.FullName,
                    method?.Name,
                    Thread.CurrentThread.Name,
                    Thread.CurrentThread.ManagedThreadId,
                    serialNumber,
                    args == null ? msg : string.Format(msg, args));
                if (isError)
                {
                    DriverLogger.Error(text);
                }
                else
                {
                    DriverLogger.Debug(text);
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Debug.WriteLine(e.ToString());
            }
        }
    }
}
