/*
 * Gives each named logger its own size-rolling log file in a Logs folder beside the executing
 * assembly, gated by a registry level polled every second. The constructor, under a lock shared by
 * all instances, tags the thread's log4net context with the name, configures log4net from XML if
 * nothing has yet, attaches a rolling file appender that passes only events carrying that name,
 * turns off additivity and starts the polling timer. TimerExpired refreshes RegistryLogLevel; Log
 * and LogFormat drop messages above it, prefix the calling method's name, re-tag the context and
 * pass the message to log4net.
 */
#region Usings

using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using log4net.Filter;
using log4net.Layout;
using log4net.Repository.Hierarchy;
using log4net.Util;
using Microsoft.Win32;

#endregion Usings

namespace Velvivel.IC.Configuration.Logging
{
    /// <summary>
    /// This class uses for Logging
    /// </summary>
    public class ThreadSafeLogger
    {
        #region ENumerations

        /// <summary>
        /// Loglevel Enumertions.
        /// </summary>
        public enum ThreadSafeLogLevel
        {
            /// <summary>
            /// Sits below every real level, so a registry value of -1 makes the RegistryLogLevel
            /// &gt;= loglevel test in Log and LogFormat fail for every level from FatalError to
            /// Debug.
            /// </summary>
            Unknown = -1,
            /// <summary>
            /// Lowest real level and the enum's default value, so until the timer's first tick sets
            /// RegistryLogLevel only FatalError messages pass the level test.
            /// </summary>
            FatalError,
            Error,
            Warning,
            Info,
            /// <summary>
            /// Highest defined value; a registry level of 4 or any larger number lets every level
            /// through, because the cast in TimerExpired does not limit the number to defined
            /// members.
            /// </summary>
            Debug,
        };

        #endregion ENumerations

        #region Constants

        /// <summary>
        /// Key under which the logger name is stored in log4net's ThreadContext properties and
        /// which each appender's PropertyFilter inspects; both sides must use the same string.
        /// </summary>
        private const string Logname = "ThreadSafeLogger";
        /// <summary>
        /// Registry polling interval in milliseconds, used as both the due time and the period of
        /// the refresh timer.
        /// </summary>
        private const int TimerPeriod = 1000;
        /// <summary>
        /// Registry path, opened read-only under HKEY_LOCAL_MACHINE, whose DebugLevel value sets
        /// the logging level.
        /// </summary>
        private const string RegistryKey = @"SOFTWARE\Waters\Instruments\Velvivel";

        #endregion Constants

        #region Variables

        /// <summary>
        /// Named log4net logger obtained in the constructor; it stays null when the calling frame
        /// has no declaring type.
        /// </summary>
        private readonly ILog mLogger;
        /// <summary>
        /// Static lock serialising construction and every Log and LogFormat call across all
        /// instances, so setting the ThreadContext name and emitting the event happen as one step.
        /// </summary>
        private static readonly object Locker = new object();
        /// <summary>
        /// Static, so all instances share one field, and each constructor that gets past the
        /// declaring-type check assigns a new timer to it.
        /// </summary>
        private static Timer mLogLevelRefreshTimer;

        #endregion Variables

        #region Properties

        /// <summary>
        /// Gets or Sets Loglevel Registry Value.
        /// </summary>
        private ThreadSafeLogLevel RegistryLogLevel
        {
            // Written by TimerExpired on a thread-pool thread and read by Log and LogFormat inside
            // the lock.
            get;
            set;
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// This method is used to initialise the appender settings for a logger.
        /// </summary>
        /// <param name="loggerName">Logger name</param>
        public ThreadSafeLogger(string loggerName)
        {
            // Takes the directory of this assembly's first module by cutting the module's file
            // name out of its full path, e.g. C:\App\Lib.dll with name Lib.dll gives C:\App\.
            var modules = Assembly.GetExecutingAssembly().GetModules();
            var propDllPath = modules[0].FullyQualifiedName.Replace(modules[0].Name, string.Empty);
            // Skipping one frame makes frame 0 the method that constructed the logger; if it has
            // no declaring type, the constructor does nothing else and no logger, appender or
            // timer is set up.
            var stackFrame = new StackTrace(1, true);
            var method = stackFrame.GetFrame(0).GetMethod();
            if (method.DeclaringType != null)
            {
                if (!String.IsNullOrEmpty(propDllPath))
                {
                    // Adds a backslash only when missing before appending the Logs folder, so
                    // C:\App becomes C:\App\Logs\.
                    if (!propDllPath.EndsWith("\\"))
                        propDllPath += @"\";
                    propDllPath += @"Logs\";
                }
                else
                {
                    // With no directory, the file name built on the next step is left relative.
                    propDllPath = String.Empty;
                }
                // Example: directory C:\App\Logs\ and name Pump give C:\App\Logs\Pump.log.
                propDllPath = propDllPath + loggerName + ".log";
                // synchronization lock
                lock (Locker)
                {
                    // Set logger name in the ThreadContext property dictionary.
                    ThreadContext.Properties[Logname] = loggerName;
                    // log4net returns the same logger object for the same name, so instances
                    // created with one name share it.
                    mLogger = log4net.LogManager.GetLogger(loggerName);
                    // Configure once to setup an appender.
                    if (!mLogger.Logger.Repository.Configured)
                    {
                        // Reads the log4net section of the application configuration file; skipped
                        // once the repository reports itself configured.
                        XmlConfigurator.Configure();
                    }
                    // create individual logger for calling method.
                    AddAppender(loggerName, CreateFileAppender(loggerName, propDllPath));
                    ((Logger)mLogger.Logger).Additivity = false;
                    // The callback is this instance's TimerExpired, and the new timer replaces any
                    // timer a previous instance stored in the static field.
                    mLogLevelRefreshTimer = new Timer(TimerExpired);
                    // Due time 0 starts the first registry read at once on a pool thread, then
                    // every TimerPeriod; the constructor does not wait for that first read.
                    mLogLevelRefreshTimer.Change(0, TimerPeriod);
                }
            }
        }

        #endregion Constructor

        #region Methods

        #region Appender Settings

        /// <summary>
        /// This method is used to initialise appender to the specific logger.
        /// </summary>
        /// <param name="loggerName">Logger Name</param>
        /// <param name="appender">Appender object</param>
        private static void AddAppender(string loggerName, IAppender appender)
        {
            // Looks up the logger by name again, which yields the same object the constructor
            // holds, and attaches the appender directly to it, so its events reach the file even
            // with additivity turned off.
            var log = log4net.LogManager.GetLogger(loggerName);
            ((Logger)log.Logger).AddAppender(appender);
        }

        /// <summary>
        /// This method is used to find appender by name.
        /// </summary>
        /// <param name="appenderName">Appender Name</param>
        /// <returns>
        /// Null/Appender
        /// </returns>
        private static IAppender FindAppender(string appenderName)
        {
            // Searches appenders across the default repository's loggers for an exact,
            // case-sensitive name match and returns the first or null; appenders built by
            // CreateFileAppender are findable because they are also attached to the root logger.
            return
                log4net.LogManager.GetRepository().GetAppenders().FirstOrDefault(
                    appender => appender.Name == appenderName);
        }

        /// <summary>
        /// This method is used to file appender to the specific logger.
        /// </summary>
        /// <param name="loggerName">Logger Name</param>
        /// <param name="fileName">file path</param>
        /// <returns>Appender</returns>
        private static IAppender CreateFileAppender(string loggerName, string fileName)
        {
            // Reuses an appender that already carries the logger's name, so loggers built with one
            // name share a single file and filter set; a same-named appender of another type makes
            // this cast throw InvalidCastException.
            var appender = (RollingFileAppender)FindAppender(loggerName);
            if (appender != null)
                return appender;

            // Rolls by size: when Pump.log reaches 10 MB it is moved to a numbered backup and a
            // fresh Pump.log is started, keeping at most five backups; StaticLogFileName keeps the
            // active file's name fixed.
            appender = new RollingFileAppender
            {
                Name = loggerName,
                File = fileName,
                AppendToFile = true,
                MaximumFileSize = "10MB",
                MaxSizeRollBackups = 5,
                RollingStyle = RollingFileAppender.RollingMode.Size,
                StaticLogFileName = true
            };

            // Accepts an event when its ThreadContext logger-name property matches this logger's
            // name; on no match it stays neutral and the next filter decides.
            var filter = new PropertyFilter
            {
                Key = Logname,
                StringToMatch = loggerName,
                AcceptOnMatch = true
            };
            // Added after the property filter so that events it leaves neutral are rejected; in
            // the reverse order every event would be denied.
            var denyAll = new DenyAllFilter();
            appender.AddFilter(filter);
            appender.AddFilter(denyAll);
            // Writes a timestamp with milliseconds, the thread, the level padded to five
            // characters, then the logger name, a dot and the message; a Log call from method
            // Start on logger Pump ends in " - Pump.Start - text".
            var layout = new PatternLayout
            {
                ConversionPattern = "[%d{yyyy-MM-dd HH:mm:ss fff}] [%t] [%-5p] - %c.%m%n"
            };
            // The layout is activated before it is assigned, and the appender after all its
            // settings, because log4net applies options such as the file path only on activation.
            layout.ActivateOptions();
            appender.Layout = layout;
            appender.ActivateOptions();
            // Also attaches the appender to the root logger, so events from other loggers can
            // reach it; the property filter then keeps only those tagged with this name.
            BasicConfigurator.Configure(appender);
            return appender;
        }

        private void TimerExpired(object stateInfo)
        {
            // Stops the timer while the registry is read so ticks cannot overlap; the restart
            // below schedules the next read one period after this one finishes.
            mLogLevelRefreshTimer.Change(-1, -1);
            int regVal;
            // Missing, empty or non-numeric values fall back to Info; numeric values are cast as
            // they are, e.g. 2 gives Warning, so FatalError, Error and Warning pass while Info and
            // Debug are dropped.
            if (int.TryParse(ReadRegistryEntry(RegistryKey, "DebugLevel"), out regVal))
            {
                RegistryLogLevel = (ThreadSafeLogLevel)regVal;
            }
            else
            {
                RegistryLogLevel = ThreadSafeLogLevel.Info;
            }
            mLogLevelRefreshTimer.Change(TimerPeriod, TimerPeriod);
        }

        /// <summary>
        /// Returns the value's text, or an empty string when the key or value is absent; the
        /// finally block closes the key even when reading throws.
        /// </summary>
        private static string ReadRegistryEntry(string sKey, string sValueName)
        {
            var sResult = string.Empty;

            RegistryKey myKey = null;

            try
            {
                myKey = Registry.LocalMachine.OpenSubKey(sKey, false);
                if (myKey != null)
                {
                    var oResult = myKey.GetValue(sValueName);
                    if (oResult != null)
                    {
                        sResult = oResult.ToString();
                    }
                }
            }
            finally
            {
                if (myKey != null)
                    myKey.Close();
            }

            return sResult;
        }

        #endregion Appender Settings

        #region Logger method

        /// <summary>
        /// This method is used to log message to log file.
        /// </summary>
        /// <param name="loggerName">Logger Name</param>
        /// <param name="loglevel">Log Level</param>
        /// <param name="message">Message Object</param>
        public void Log(string loggerName, ThreadSafeLogLevel loglevel, object message)
        {
            // synchronization lock
            lock (Locker)
            {
                // Lower enum values are more severe, so a message passes when its level does not
                // exceed the registry level; log4net's own Is...Enabled threshold must also allow
                // it below.
                if (RegistryLogLevel >= loglevel)
                {
                    // After skipping Log itself, frame 0 is the caller, whose method name prefixes
                    // the message, e.g. Start - text.
                    var stackFrame = new StackTrace(1, true);
                    var method = stackFrame.GetFrame(0).GetMethod();
                    if (method.DeclaringType != null)
                    {
                        // Tags the event for the appender filters; the file appender created for
                        // this logger writes it only when this name matches the name it was built
                        // with.
                        ThreadContext.Properties[Logname] = loggerName;
                        message = String.Format("{0} - {1}", method.Name, message);
                        // Unknown, and any number without a case, falls through and nothing is
                        // written.
                        switch (loglevel)
                        {
                            case ThreadSafeLogLevel.FatalError:
                                if (mLogger.IsFatalEnabled)
                                {
                                    mLogger.Fatal(message);
                                }
                                break;

                            case ThreadSafeLogLevel.Error:
                                if (mLogger.IsErrorEnabled)
                                {
                                    mLogger.Error(message);
                                }
                                break;

                            case ThreadSafeLogLevel.Warning:
                                if (mLogger.IsWarnEnabled)
                                {
                                    mLogger.Warn(message);
                                }
                                break;

                            case ThreadSafeLogLevel.Info:
                                if (mLogger.IsInfoEnabled)
                                {
                                    mLogger.Info(message);
                                }
                                break;

                            case ThreadSafeLogLevel.Debug:
                                if (mLogger.IsDebugEnabled)
                                {
                                    mLogger.Debug(message);
                                }
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This method is used to log message to log file with format.
        /// </summary>
        /// <param name="loggerName">Logger Name</param>
        /// <param name="loglevel">Log Level</param>
        /// <param name="formatMessage">Message as format</param>
        /// <param name="args">Additional Arguments</param>s
        public void LogFormat(string loggerName, ThreadSafeLogLevel loglevel, string formatMessage,
            params object[] args)
        {
            // synchronization lock
            lock (Locker)
            {
                // Same level gate as Log.
                if (RegistryLogLevel >= loglevel)
                {
                    var stackFrame = new StackTrace(1, true);
                    var method = stackFrame.GetFrame(0).GetMethod();
                    if (method.DeclaringType != null)
                    {
                        // Set logger name in the ThreadContext property dictionary.
                        ThreadContext.Properties[Logname] = loggerName;
                        // Nothing is formatted unless log4net has at least Fatal enabled; each
                        // requested level is then checked on its own below.
                        if (mLogger.IsFatalEnabled)
                        {
                            // The builder is handed to log4net as the message object and rendered
                            // through its ToString when the layout formats the event.
                            var logMessage = new StringBuilder();
                            // No space follows the dash, so method Start with format "x={0}" and
                            // argument 5 yields "Start -x=5".
                            logMessage.AppendFormat("{0} -", method.Name);
                            // A placeholder index with no matching argument throws FormatException
                            // to the caller; the lock is released as the exception leaves the
                            // block.
                            logMessage.AppendFormat(formatMessage, args);
                            ThreadContext.Properties[Logname] = loggerName;
                            if (mLogger.IsFatalEnabled)
                            {
                                // Dispatch mirrors Log: each level is written only if log4net also
                                // has that level enabled, and Unknown writes nothing.
                                switch (loglevel)
                                {
                                    case ThreadSafeLogLevel.FatalError:
                                        if (mLogger.IsFatalEnabled)
                                        {
                                            mLogger.Fatal(logMessage);
                                        }
                                        break;

                                    case ThreadSafeLogLevel.Error:
                                        if (mLogger.IsErrorEnabled)
                                        {
                                            mLogger.Error(logMessage);
                                        }
                                        break;

                                    case ThreadSafeLogLevel.Warning:
                                        if (mLogger.IsWarnEnabled)
                                        {
                                            mLogger.Warn(logMessage);
                                        }
                                        break;

                                    case ThreadSafeLogLevel.Info:
                                        if (mLogger.IsInfoEnabled)
                                        {
                                            mLogger.Info(logMessage);
                                        }
                                        break;

                                    case ThreadSafeLogLevel.Debug:
                                        if (mLogger.IsDebugEnabled)
                                        {
                                            mLogger.Debug(logMessage);
                                        }
                                        break;
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion Logger method

        #endregion Methods
    }
}
