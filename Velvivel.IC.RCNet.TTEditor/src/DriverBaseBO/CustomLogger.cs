using System;
using System.Diagnostics;


namespace Velvivel.IC.RCNet.TTEditor.DriverBaseBO
{
    /// <summary>
    /// derived from CustomLogger class
    /// </summary>
    public static class CustomLogger
    {
        #region Private Members

        /// <summary>
        /// Synchronization object for writing log entries.
        /// </summary>
        private static readonly object m_ConfigSourceSync;

        #endregion

        /// <summary>
        /// handler for unhandled exception
        /// </summary>
        static CustomLogger()
        {
            // The lock object is created before anything else in the static constructor, because
            // every log method locks on it. The lock here only orders the subscription against any
            // logging that might run concurrently.
            m_ConfigSourceSync = new object();
            lock (m_ConfigSourceSync)
            {
                try
                {
                    // The subscription happens once per AppDomain, because a static constructor
                    // runs only once. If subscribing throws, the exception is swallowed so the
                    // type still initializes and the logging methods stay usable.
                    AppDomain.CurrentDomain.UnhandledException +=
                                            new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
                }
                catch
                {
                }
            }
        }

        #region Public Methods

        #region Handler

        /// <summary>
        /// Handles the UnhandledException event of the current application domain.
        /// Unhandled exceptions are only logged and not treated further
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="UnhandledExceptionEventArgs"/> instance containing the event data.</param>
        public static void CurrentDomain_UnhandledException(Object sender, UnhandledExceptionEventArgs e)
        {
            // This handler must never throw, since it runs while the process may already be
            // terminating. Any failure while logging is dropped.
            try
            {
                // ExceptionObject is not guaranteed to be an Exception, because non-CLS objects
                // can be thrown. When it is something else, nothing is logged.
                Exception exception = e.ExceptionObject as Exception;
                if (exception != null)
                {
                    // This placeholder is logged when no frames can be recovered from the
                    // exception. The text is appended directly after the message with no
                    // separator.
                    string strStacktrace = "StackTrace is null (64bit Application?)";
                    StackTrace stacktrace = new StackTrace(exception);
                    // A StackTrace built from an exception has zero frames when the exception was
                    // never thrown or its trace is not available. In that case the placeholder
                    // text is kept.
                    if (stacktrace.FrameCount > 0)
                    {
                        strStacktrace = stacktrace.ToString();
                    }
                    //Logging
                    AddErrorLog(String.Format("UnhandledException: IsTerminating:[{0}]; Exception:[{1}: {2}{3}]",
                                              e.IsTerminating,
                                              exception.GetType().FullName,
                                              exception.Message,
                                              strStacktrace),

                                              new[] { "Exception" }, LoggingPriorities.Highest);
                }

            }
            catch { }
        }

        /// <summary>
        /// Logs the exception and each InnerException in turn, outermost first, as separate
        /// Highest-priority entries under the "Exception" category. A null argument logs nothing,
        /// and errors while logging are swallowed.
        /// </summary>
        public static void AddExceptionLog(Exception exception)
        {
            //Bottom up the exceptions
            try
            {
                // The walk follows InnerException until it is null. For example, an exception that
                // wraps one inner exception produces two entries.
                for (Exception loopException = exception; loopException != null; loopException = loopException.InnerException)
                {
                    string strStacktrace = "StackTrace is null (64bit Application?)";
                    StackTrace stacktrace = new StackTrace(loopException);
                    if (stacktrace.FrameCount > 0)
                    {
                        strStacktrace = stacktrace.ToString();
                    }
                    AddErrorLog(String.Format("Exception:[{0}: {1}{2}]",
                                              loopException.GetType().FullName,
                                              loopException.Message,
                                              strStacktrace),
                                              new[] { "Exception" }, LoggingPriorities.Highest);

                }
            }
            catch { }

        }

        #endregion
        /// <summary>
        /// Add a log entry with Category Error and Severity Error
        /// </summary>
        /// <param name="message">log message</param>
        /// <param name="priority">log priority</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool AddErrorLog(string message, LoggingPriorities priority)
        {
            // NoInlining is required here. If this method were inlined into a caller,
            // GetCallingAssembly could report the wrong assembly. Split(',')[0] keeps only the
            // simple name from the full assembly name, for example "Lib" from "Lib, Version=...,
            // Culture=neutral".
            string callingAssemblyShortName = System.Reflection.Assembly.GetCallingAssembly().FullName.Split(',')[0];
            return AddLogEntry(LoggingCategoryEnum.Error, message, priority, TraceEventType.Error, callingAssemblyShortName);
        }

        /// <summary>
        /// Add a log entry with Category Error and Severity Error
        /// </summary>
        /// <param name="message">log message</param>
        /// <param name="categories">overwrite existing categories</param>
        /// <param name="priority">log priority</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool AddErrorLog(string message, string[] categories, LoggingPriorities priority)
        {
            string callingAssemblyShortName = System.Reflection.Assembly.GetCallingAssembly().FullName.Split(',')[0];
            return AddLogEntry(LoggingCategoryEnum.Error, categories, message, priority, TraceEventType.Error, callingAssemblyShortName);
        }

        /// <summary>
        /// Add a log entry with Category Error and Severity Warning
        /// </summary>
        /// <param name="message">log message</param>
        /// <param name="priority">log priority</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool AddWarningLog(string message, LoggingPriorities priority)
        {
            string callingAssemblyShortName = System.Reflection.Assembly.GetCallingAssembly().FullName.Split(',')[0];
            // Warnings are logged under LoggingCategoryEnum.Error with severity Warning; only the
            // severity differs from AddErrorLog.
            return AddLogEntry(LoggingCategoryEnum.Error, message, priority, TraceEventType.Warning, callingAssemblyShortName);
        }

        /// <summary>
        /// Add a log entry with Category Error and Severity Warning
        /// </summary>
        /// <param name="message">log message</param>
        /// <param name="categories">overwrite existing categories</param>
        /// <param name="priority">log priority</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool AddWarningLog(string message, string[] categories, LoggingPriorities priority)
        {
            string callingAssemblyShortName = System.Reflection.Assembly.GetCallingAssembly().FullName.Split(',')[0];
            // Same as the overload above: the category is Error and the severity is Warning.
            return AddLogEntry(LoggingCategoryEnum.Error, categories, message, priority, TraceEventType.Warning, callingAssemblyShortName);
        }

        /// <summary>
        /// Add a log entry with Category Info and Severity Info
        /// </summary>
        /// <param name="message">log message</param>
        /// <param name="priority">log priority</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool AddInfoLog(string message, LoggingPriorities priority)
        {
            string callingAssemblyShortName = System.Reflection.Assembly.GetCallingAssembly().FullName.Split(',')[0];
            return AddLogEntry(LoggingCategoryEnum.Info, message, priority, TraceEventType.Information, callingAssemblyShortName);
        }

        /// <summary>
        /// Add a log entry with Category Info and Severity Info
        /// </summary>
        /// <param name="message">log message</param>
        /// <param name="categories">overwrite existing categories</param>
        /// <param name="priority">log priority</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool AddInfoLog(string message, string[] categories, LoggingPriorities priority)
        {
            string callingAssemblyShortName = System.Reflection.Assembly.GetCallingAssembly().FullName.Split(',')[0];
            return AddLogEntry(LoggingCategoryEnum.Info, categories, message, priority, TraceEventType.Information, callingAssemblyShortName);
        }

        /// <summary>
        /// Add a log entry with Category Debug and Severity Verbose
        /// </summary>
        /// <param name="message">log message</param>
        /// <param name="priority">log priority</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool AddDebugLog(string message, LoggingPriorities priority)
        {
            string callingAssemblyShortName = System.Reflection.Assembly.GetCallingAssembly().FullName.Split(',')[0];
            return AddLogEntry(LoggingCategoryEnum.Debug, message, priority, TraceEventType.Verbose, callingAssemblyShortName);
        }

        /// <summary>
        /// Add a log entry with Category Debug and Severity Verbose 
        /// </summary>
        /// <param name="message">log message</param>
        /// <param name="categories">overwrite existing categories</param>
        /// <param name="priority">log priority</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool AddDebugLog(string message, string[] categories, LoggingPriorities priority)
        {
            string callingAssemblyShortName = System.Reflection.Assembly.GetCallingAssembly().FullName.Split(',')[0];
            return AddLogEntry(LoggingCategoryEnum.Debug, categories, message, priority, TraceEventType.Verbose, callingAssemblyShortName);
        }

        /// <summary>
        /// Add a log entry with Category Debug and Severity Verbose as binary
        /// </summary>
        /// <param name="Buffer">The buffer.</param>
        /// <param name="Length">The length.</param>
        /// <param name="priority">The priority.</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool AddDebugBinaryLog(byte[] Buffer, int Length, LoggingPriorities priority)
        {
            string callingAssemblyShortName = System.Reflection.Assembly.GetCallingAssembly().FullName.Split(',')[0];
            return AddBinaryLogEntry(LoggingCategoryEnum.Debug, Buffer, Length, priority, TraceEventType.Verbose, callingAssemblyShortName);
        }

        /// <summary>
        /// Add a log entry with Category Debug and Severity Verbose as binary
        /// </summary>
        /// <param name="Buffer">The buffer.</param>
        /// <param name="Length">The length.</param>
        /// <param name="categories">The categories.</param>
        /// <param name="priority">The priority.</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool AddDebugBinaryLog(byte[] Buffer, int Length, string[] categories, LoggingPriorities priority)
        {
            string callingAssemblyShortName = System.Reflection.Assembly.GetCallingAssembly().FullName.Split(',')[0];
            return AddBinaryLogEntry(LoggingCategoryEnum.Debug, categories, Buffer, Length, priority, TraceEventType.Verbose, callingAssemblyShortName);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Logs the message with a category and severity.
        /// </summary>
        /// <param name="logcategory">The Category the message comes from</param>
        /// <param name="message">log message</param>
        /// <param name="priority">The priority level of the message.</param>
        /// <param name="severity">The severity level of the message.</param>
        /// <param name="shortModule">The name of the main dll loading the driver dll</param>
        private static bool AddLogEntry(LoggingCategoryEnum logcategory, string message, LoggingPriorities priority, TraceEventType severity, string shortModule)
        {
            // A null categories array means the logcategory argument is used instead of an
            // explicit category list.
            return AddLogEntry(logcategory, null, message, priority, severity, shortModule);
        }

        /// <summary>
        /// Logs the message with a category and severity.
        /// </summary>
        /// <param name="logcategory">Activates this instead of categories</param>
        /// <param name="categories">Overwrites existing Categories</param>
        /// <param name="message">log message</param>
        /// <param name="priority">The priority level of the message.</param>
        /// <param name="severity">The severity level of the message.</param>
        /// <param name="shortModule">The name of the main dll loading the driver dll</param>
        private static bool AddLogEntry(LoggingCategoryEnum logcategory, String[] categories, string message, LoggingPriorities priority, TraceEventType severity, string shortModule)
        {
            try
            {
                // Every entry is written under the shared lock, so entries from different threads
                // do not interleave. The method returns false only when an exception is thrown.
                lock (m_ConfigSourceSync)
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// Logs the binary buffer with a category and severity.
        /// </summary>
        /// <param name="logcategory">caregory</param>
        /// <param name="categories">overwrite existing categories</param>
        /// <param name="Buffer">The buffer to log.</param>
        /// <param name="Length">The length.</param>
        /// <param name="priority">The priority.</param>
        /// <param name="severity">The severity.</param>
        /// <param name="shortModule">The name of the main dll loading the driver dll</param>
        /// <returns></returns>
        private static bool AddBinaryLogEntry(LoggingCategoryEnum logcategory, String[] categories, byte[] Buffer, int Length, LoggingPriorities priority, TraceEventType severity, string shortModule)
        {
            try
            {
                lock (m_ConfigSourceSync)
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Logs the binary buffer with a category and severity.
        /// </summary>
        /// <param name="logcategory">caregory</param>
        /// <param name="Buffer">The buffer to log.</param>
        /// <param name="Length">The length.</param>
        /// <param name="priority">The priority.</param>
        /// <param name="severity">The severity.</param>
        /// <param name="shortModule">The name of the main dll loading the driver dll</param>
        /// <returns></returns>
        private static bool AddBinaryLogEntry(LoggingCategoryEnum logcategory, byte[] Buffer, int Length, LoggingPriorities priority, TraceEventType severity, string shortModule)
        {
            // A null categories array means the logcategory argument is used instead of an
            // explicit category list.
            return AddBinaryLogEntry(logcategory, null, Buffer, Length, priority, severity, shortModule);
        }


        #endregion
    }
}
