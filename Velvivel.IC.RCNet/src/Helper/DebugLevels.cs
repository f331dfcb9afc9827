/*
 * Maps the many level names the driver's classes use onto one five-step scale and writes log
 * messages through log4net. Each public Log form hands its level, text, optional format arguments
 * and a sink to Write. Write drops the message when MaximumDebugLevel is below the level;
 * otherwise it prefixes the message with the calling method and thread and passes it to
 * DriverLogger's Debug, Warn or Error. The aliases are const copies of the five base levels
 * (Level5 aside), so changing a base value moves every name built from it.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Velvivel.IC.RCNet.Helper
{
    /// <summary>
    /// The level names the driver's classes log with, and the log forms without a level.
    /// One scale for all names: a message is written when the registry DebugLevel is at least its
    /// level (1 errors, 2 warnings, 3 information, 4 debug details, 5 method entries and traces).
    /// </summary>
    internal static partial class Debug
    {
        internal const int Errors = 1;
        internal const int Warnings = 2;
        internal const int Information = 3;
        internal const int Details = 4;
        internal const int Traces = 5;

        /// <summary>
        /// High and Highest resolve to 4 and 5, so a Log(High) call is written only when
        /// MaximumDebugLevel is 4 or 5.
        /// </summary>
        internal const int High = Details;
        internal const int Highest = Traces;
        internal const int METHOD_LEVEL = Traces;
        internal const int CLASS_MEMBER_LEVEL = Details;

        internal static class Level
        {
            internal const int Error = Errors;
            internal const int Info = Information;
            internal const int Debug = Details;
            internal const int Detail = Traces;
            internal const int Verbose = Traces;
            internal const int Trivial = Traces;
            /// <summary>
            /// Level5 is the literal 5. It equals Traces now, but it does not follow Traces if that
            /// value changes.
            /// </summary>
            internal const int Level5 = 5;
        }

        internal static class LogLevel
        {
            internal const int Info = Information;
            internal const int Debug = Details;
            internal const int DEBUGGING = Details;
        }

        internal static class LogLevelEnum
        {
            internal const int Info = Information;
        }

        internal static class Language
        {
            internal const int Cs = Information;
            internal const int CsVerbose = Traces;
            internal const int CsLocking = Traces;
        }

        internal static class BitFlags
        {
            internal const int LOG_FUNC_ENTRY = Traces;
            internal const int DEVICE_EVENT = Details;
        }

        internal static class Area
        {
            internal const int COMMON = Information;
        }

        internal static class ID
        {
            internal const int RCNET = Information;
        }

        /// <summary>
        /// Level of the forms without a level argument.
        /// </summary>
        private const int DefaultLevel = Information;

        /// <summary>
        /// NoInlining on every public form and on Write keeps the stack exact: frame 0 is Write,
        /// frame 1 is the public form, and frame 2 is its caller, whose name forms the prefix.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Log()
        {
            Write(DefaultLevel, string.Empty, null, ToDebug);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Log(int debugLevel)
        {
            // With an empty text only the prefix is written, e.g. 'Ns.Cls.Run - '' 7 - ' for an
            // unnamed thread 7, which marks that the caller ran.
            Write(debugLevel, string.Empty, null, ToDebug);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Log(string msg)
        {
            Write(DefaultLevel, msg, null, ToDebug);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LogFormat(string formatMessage, params object[] args)
        {
            // params turns a call without arguments into an empty array, not null, so Write still
            // runs string.Format and braces in the text must be doubled.
            Write(DefaultLevel, formatMessage, args, ToDebug);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LogWarning(string msg)
        {
            Write(Warnings, msg, null, ToWarn);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LogError(string msg)
        {
            Write(Errors, msg, null, ToError);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LogErrorFormat(string formatMessage, params object[] args)
        {
            Write(Errors, formatMessage, args, ToError);
        }

        /// <summary>
        /// When DriverLogger is null, the message is dropped without a trace.
        /// </summary>
        private static void ToDebug(string msg) => DriverLogger?.Debug(msg);

        private static void ToWarn(string msg) => DriverLogger?.Warn(msg);

        private static void ToError(string msg) => DriverLogger?.Error(msg);

        /// <summary>
        /// Writes the message (formatted when args are given) with the prefix of the method that
        /// called the public form (two frames up) to the given log4net sink.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void Write(int debugLevel, string msg, object[] args, Action<string> sink)
        {
            // Any exception is swallowed, such as a FormatException from a format string asking
            // for more arguments than were given. Logging therefore never throws into the caller,
            // and that message is lost.
            try
            {
                // This check comes before the stack walk, so filtered messages cost no StackFrame.
                // For example, with MaximumDebugLevel 3, Log() at level 3 is written but Log(4) is
                // dropped.
                if (MaximumDebugLevel >= debugLevel)
                {
                    MethodBase method = new StackFrame(2, false).GetMethod();
                    System.Text.StringBuilder debugmsg = new System.Text.StringBuilder();
                    // When the frame has no method or declaring type, the text goes out without
                    // the prefix.
                    if (method?.DeclaringType != null)
                    {
                        debugmsg.AppendFormat("{0}.{1} - '{2}' {3} - ", method.DeclaringType.FullName, method.Name,
                            Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);
                    }
                    // Only a null args leaves msg unformatted, so Log, LogWarning and LogError
                    // texts may contain braces freely.
                    debugmsg.Append(args == null ? msg : string.Format(msg, args));
                    sink(debugmsg.ToString());
                }
            }
            catch (Exception)
            {
            }
        }
    }

    // The same scale under the names other classes log with.

    internal static class DebugLevel
    {
        internal const int Exceptions = Debug.Errors;
        internal const int Warning = Debug.Warnings;
        internal const int Info = Debug.Information;
        internal const int InfoEvent = Debug.Information;
        internal const int Enter = Debug.Traces;
        internal const int Verbose = Debug.Traces;
    }

    internal static class DebugLevels
    {
        internal const int Exception = Debug.Errors;
        internal const int ParameterInOut = Debug.Details;
        internal const int FunctionCall = Debug.Traces;
    }

    internal static class LogLevels
    {
        internal const int Always = Debug.Errors;
    }

    internal static class LogLevel
    {
        /// <summary>
        /// Helper.Debug is spelled out because inside LogLevel the simple name Debug would mean
        /// this very constant.
        /// </summary>
        internal const int Debug = Helper.Debug.Details;
        internal const int Function = Helper.Debug.Traces;
    }

    internal static class LogLevelEnum
    {
        internal const int INT = Debug.Information;
        internal const int DEG = Debug.Details;
    }

    internal static class Severity
    {
        /// <summary>
        /// Qualified for the same reason: Severity declares its own Debug member.
        /// </summary>
        internal const int Info = Helper.Debug.Information;
        internal const int Debug = Helper.Debug.Details;
        internal const int Trace = Helper.Debug.Traces;
    }

    internal static class Category
    {
        internal const int Info = Debug.Information;
        internal const int Trace = Debug.Traces;
    }

    internal static class EventIdentifier
    {
        internal const int USBCommunication = Debug.Details;
    }

    internal static class DebugCategory
    {
        internal const int Method = Debug.Information;
        internal const int TimerControlIF = Debug.Details;
    }
}
