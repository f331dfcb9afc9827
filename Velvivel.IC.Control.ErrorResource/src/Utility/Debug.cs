/*
 * Writes this assembly's diagnostic messages to log4net and, in DEBUG builds, to the debugger
 * output. A single lazily created instance configures log4net from a file named after the module
 * path plus ".config", and it keeps one logger named after the module. Each logging call reads a
 * threshold from the registry and drops messages whose level is above it. Kept messages get the
 * calling type, method, thread name and thread id as a prefix, then go to the logger at debug,
 * error or warning level. Failures while logging are caught inside these methods.
 */
using System;
using System.Text;
using System.Diagnostics;
using System.Reflection;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using log4net;
using log4net.Config;
using System.Security.Permissions;

namespace Velvivel.IC.Control.ErrorResource.Utility
{
  internal class Debug
  {
    /// <summary>
    /// Stays null when log4net setup fails; every write checks for null, so logging then reaches
    /// only the debugger output.
    /// </summary>
    private readonly ILog driverLogger;
    private const string VelvivelRegistryKeyString = @"Software\Waters\Instruments\Velvivel IC";
    private static Debug instance = null;
    private static readonly object SyncRoot = new object();

    /// <summary>
    /// The outer null test skips the lock once the instance exists. The inner test stops a thread
    /// that waited on the lock from building a second instance.
    /// </summary>
    public static Debug GetInstance()
    {
      if (instance == null)
        lock (SyncRoot)
        {
          if (instance == null)
            instance = new Debug();
        }
      return instance;
    }

    private Debug()
    {
      try
      {
        // The first module's full path plus ".config" names the log4net configuration file, and
        // its file name names the logger.
        Module thisModule = Assembly.GetExecutingAssembly().GetModules()[0];
        string assemblyName = thisModule.FullyQualifiedName;
        FileInfo fi = new FileInfo(assemblyName + ".config");
        XmlConfigurator.Configure(LogManager.GetRepository(), fi);
        
        try
        {
          driverLogger = LogManager.GetLogger(thisModule.Name);
        }
        catch(Exception lex)
        {
          System.Diagnostics.Debug.WriteLine(lex.ToString());
          System.Diagnostics.Debug.WriteLine( thisModule.Name + " logging is disabled");
        }
      }
      catch (FileNotFoundException fnfe)
      {
        // Only FileNotFoundException is handled here; any other configuration exception leaves the
        // constructor and surfaces from GetInstance.
        System.Diagnostics.Debug.WriteLine(fnfe.ToString());
        System.Diagnostics.Debug.WriteLine("Log4net disabled");
      }
    }

    /// <summary>
    /// Read from the local-machine registry on every logging call. A missing key or value gives 0,
    /// which drops every message at level 1 or above. A value that is not a DWORD makes the cast
    /// throw, and the calling method's catch absorbs that.
    /// </summary>
    internal int MaximumDebugLevel
    {
      get
      {
        int maxLevel = 0;
        RegistryKey rk = null;
            try
            {
              rk = Registry.LocalMachine.OpenSubKey(VelvivelRegistryKeyString, false);
              object maxLevelObj = rk?.GetValue("DebugLevel");
              if (maxLevelObj != null)
                maxLevel = (int)maxLevelObj;
            }
            finally
            {
              rk?.Close();
            }
        return maxLevel;
      }
    }

    internal void LogFormat(int debugLevel, string formatMessage, params object[] args)
    {
      try
      {
        if (MaximumDebugLevel >= debugLevel)
        {
          // Frame 1 is the caller of this method, so the prefix names it, e.g.
          // "...CMain.ParseErrorCode - '' 5 - " for an unnamed thread with id 5.
          StackFrame sf = new StackFrame(1, false);
          MethodBase mb = sf.GetMethod();

          StringBuilder sbDebug = new StringBuilder();
          if (mb.DeclaringType != null)
            sbDebug.AppendFormat("{0}.{1} - '{2}' {3} - ", mb.DeclaringType.FullName, mb.Name, Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);

          // A format string with more placeholders than args throws here; the catch swallows it
          // and asserts only in DEBUG builds.
          sbDebug.AppendFormat(formatMessage, args);
          Log(sbDebug);
        }
      }
      catch (Exception ex)
      {
        System.Diagnostics.Debug.Assert(false, ex.ToString());
      }
    }

    internal void Log(int debugLevel, string msg)
    {
      try
      {
        if (MaximumDebugLevel >= debugLevel)
        {
          StackFrame sf = new StackFrame(1, false);
          MethodBase mb = sf.GetMethod();

          StringBuilder sbDebug = new StringBuilder();
          if (mb.DeclaringType != null)
            sbDebug.AppendFormat("{0}.{1} - '{2}' {3} - ", mb.DeclaringType.FullName, mb.Name, Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);

          sbDebug.Append(msg);

          Log(sbDebug);
        }
      }
      catch (Exception ex)
      {
        System.Diagnostics.Debug.Assert(false, ex.ToString());
      }
    }

    /// <summary>
    /// Shared sink for the debug-level methods: the debugger output and the logger at Debug level.
    /// </summary>
    private void Log(StringBuilder debugmsg)
    {
      string dmsg = debugmsg.ToString();
      LogToOutput(dmsg);
      driverLogger?.Debug(dmsg);
    }
     
    internal void LogError(int debugLevel, string msg)
    {
      try
      {
        if (MaximumDebugLevel >= debugLevel)
        {
          StackFrame sf = new StackFrame(1, false);
          MethodBase mb = sf.GetMethod();

          StringBuilder sbRPC = new StringBuilder();
          if (mb.DeclaringType != null)
            sbRPC.AppendFormat("{0}.{1} - '{2}' {3} - ", mb.DeclaringType.FullName, mb.Name, Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);

          sbRPC.Append(msg);

          LogError(sbRPC);
        }
      }
      catch (Exception ex)
      {
        // Falls back to Log, whose prefix then names this method instead of the original caller.
        Log(1, ex.ToString());
      }
    }

    internal void LogErrorFormat(int debugLevel, string formatMessage, params object[] args)
    {
      try
      {
        if (MaximumDebugLevel >= debugLevel)
        {
          StackFrame sf = new StackFrame(1, false);
          MethodBase mb = sf.GetMethod();

          StringBuilder sbDebug = new StringBuilder();
          if (mb.DeclaringType != null)
            sbDebug.AppendFormat("{0}.{1} - '{2}' {3} - ", mb.DeclaringType.FullName, mb.Name, Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);

          sbDebug.AppendFormat(formatMessage, args);
          LogError(sbDebug);
        }
      }
      catch (Exception ex)
      {
        System.Diagnostics.Debug.Assert(false, ex.ToString());
      }
    }

    private void LogError(StringBuilder debugmsg)
    {
      string dmsg = debugmsg.ToString();
      LogToOutput(dmsg);
      driverLogger?.Error(dmsg);
    }


    internal void LogWarningFormat(int debugLevel, string formatMessage, params object[] args)
    {
      try
      {
        if (MaximumDebugLevel >= debugLevel)
        {
          StackFrame sf = new StackFrame(1, false);
          MethodBase mb = sf.GetMethod();

          StringBuilder sbDebug = new StringBuilder();
          if (mb.DeclaringType != null)
            sbDebug.AppendFormat("{0}.{1} - '{2}' {3} - ", mb.DeclaringType.FullName, mb.Name, Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);

          sbDebug.AppendFormat(formatMessage, args);
          // Unlike LogWarning, this writes only to the logger and not to the debugger output.
          driverLogger?.Warn(sbDebug.ToString());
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
          StackFrame sf = new StackFrame(1, false);
          MethodBase mb = sf.GetMethod();

          StringBuilder sbRPC = new StringBuilder();
          if (mb.DeclaringType != null)
            sbRPC.AppendFormat("{0}.{1} - '{2}' {3} - ", mb.DeclaringType.FullName, mb.Name, Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);

          sbRPC.Append(msg);

          string dmsg = sbRPC.ToString();
          LogToOutput(dmsg);
          driverLogger?.Warn(dmsg);
        }
      }
      catch (Exception ex)
      {
         LogError(1, ex.ToString());
      }
    }

    /// <summary>
    /// Calls to this method, including the building of their argument string, are omitted from
    /// builds that do not define DEBUG.
    /// </summary>
    [Conditional("DEBUG")]
    private void LogToOutput(string msg)
    {
      System.Diagnostics.Debug.WriteLine(DateTime.Now.ToString() + " " + msg);
    }

    /// <summary>
    /// Compiled in only with DEBUGOBJECTS, and it ignores the registry threshold, so each call is
    /// logged at Debug level whenever the logger exists.
    /// </summary>
    [Conditional("DEBUGOBJECTS")]
    internal void LogXml(string xml)
    {
      try
      {
        StackFrame sf = new StackFrame(1, false);
        MethodBase mb = sf.GetMethod();

        StringBuilder sbRPC = new StringBuilder();
        if (mb.DeclaringType != null)
          sbRPC.AppendFormat("{0}.{1} - '{2}' {3} XML - ", mb.DeclaringType.FullName, mb.Name, Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);

        sbRPC.Append(xml);

        if (driverLogger != null)
          driverLogger.Debug(sbRPC.ToString());
      }
      catch (Exception ex)
      {
        LogError(1, ex.ToString());
      }
    }
  }
}
