using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using log4net;
using log4net.Config;
using Microsoft.Win32;
using Velvivel.IC.RCNet.Communication;

namespace Velvivel.IC.RCNet.Helper
{
	/// <summary>
	/// Represents debugger functions.
	/// </summary>
	internal static partial class Debug
	{
		/// <summary>
		/// Gets the maximum debug level from the registry.
		/// </summary>
		private static int MaximumDebugLevel
		{
			// Reads the registry on every access, so each log call picks up a changed DebugLevel
			// without a restart. Returns 0 when the key or value is absent, so only level-0
			// messages pass then.
			get 
			{ 
				int maximumDebugLevel = 0;

				int debugLevel = 0;
				RegistryKey myKey = Registry.LocalMachine;
				// Opened read-only under HKLM; on a 64-bit OS a 32-bit process is redirected to
				// the WOW6432Node view.
				RegistryKey newKey = myKey.OpenSubKey(VelvivelRegistryKeyString, false);
				if (newKey != null)
				{
					object debugLevelObject = newKey.GetValue("DebugLevel");

					if (debugLevelObject != null)
					{
						// The unboxing cast only succeeds for a DWORD value; a string value throws
						// InvalidCastException here, which the Log* callers swallow, so nothing is
						// logged.
						debugLevel = (int)debugLevelObject;
						maximumDebugLevel = debugLevel;
					}
				}
				return maximumDebugLevel;
			}
		}

        private static readonly ILog DriverLogger;

        private const string VelvivelRegistryKeyString = "Software\\Velvivel AG\\Velvivel IC RC.NET";

		/// <summary>
		/// Configures log4net from a file named after the executing module plus ".config", e.g.
		/// "Driver.dll.config". If anything fails, DriverLogger stays null and every log call
		/// becomes a no-op through the null-conditional calls.
		/// </summary>
		static Debug()
		{
            try
            {
                Module module = Assembly.GetExecutingAssembly().GetModules()[0];
                FileInfo logInfo = new FileInfo(module.FullyQualifiedName + ".config");
                XmlConfigurator.Configure(LogManager.GetRepository(), logInfo);
                System.Diagnostics.Debug.WriteLine("Logger configure on :" + logInfo.FullName);
                try
                {
                    DriverLogger = LogManager.GetLogger(module.Name);

                    System.Diagnostics.Debug.WriteLine("");
                    System.Diagnostics.Debug.WriteLine("**** DRIVER LOGGER STARTED ****");
                    System.Diagnostics.Debug.WriteLine("**** Driver Assembly: " + module.ToString());
                }
                catch (Exception)
                {
                }
            }
            catch (FileNotFoundException startupFileNotFoundException)
            {
                System.Diagnostics.Debug.WriteLine("Debug.cs : Debug() : exception: " + startupFileNotFoundException.Message);
            }
		}

        /// <summary>
        /// Logs a message.
        /// </summary>
        /// <param name="debugLevel">The debug level of the message.</param>
        /// <param name="formatMessage">Format string of the message.</param>
        /// <param name="args">Arguments used to build the message string.</param>
        internal static void LogFormat(int debugLevel, string formatMessage, params object[] args)
        {
            try
            {
                //check whether debugging at the entered debuglevel is activated
                if (MaximumDebugLevel >= debugLevel)
                {
                    //switch off Calling API for getting debug info
                    MethodBase method = new StackFrame(1, false).GetMethod();

                    System.Text.StringBuilder debugmsg = new System.Text.StringBuilder();
                    //dump the module and methodname are wrapping the message if found
                    if (method.DeclaringType != null)
                    {
                        debugmsg.AppendFormat("{0}.{1} - '{2}' {3} - ", method.DeclaringType.FullName, method.Name,
                        Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);
                    }
                    // A format string whose placeholders exceed args throws FormatException; it is
                    // swallowed and the message is dropped silently.
                    debugmsg.AppendFormat(formatMessage, args);

                    Log(debugmsg);
                }
            }
            catch (Exception)
            {
            }
        }
		/// <summary>
		/// Logs a message.
		/// </summary>
		/// <param name="debugLevel">The debug level of the message.</param>
		/// <param name="msg">The message.</param>
		internal static void Log(int debugLevel, string msg)
		{
			try
			{
				//check whether debugging at the entered debuglevel is activated
				if(MaximumDebugLevel >= debugLevel)
				{
					//switch off Calling API for getting debug info
					MethodBase method = new StackFrame(1,false).GetMethod();

					System.Text.StringBuilder debugmsg = new System.Text.StringBuilder();
					//dump the module and methodname are wrapping the message if found
					if (method.DeclaringType != null)
					{
						debugmsg.AppendFormat("{0}.{1} - '{2}' {3} - ", method.DeclaringType.FullName, method.Name,
							Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);
					}
					debugmsg.Append(msg);

					Log(debugmsg);
				}
			}
			catch(Exception)
			{
			}
		}

		private static void Log(StringBuilder debugmsg)
		{
            string msg = debugmsg.ToString();
            DriverLogger?.Debug(msg);
        }

		/// <summary>
		/// Logs an error.
		/// </summary>
		/// <param name="debugLevel">The debug level of the message.</param>
		/// <param name="msg">The message.</param>
		internal static void LogError(int debugLevel, string msg)
		{
			try
			{
				//check whether debugging at the entered debuglevel is activated
				if(MaximumDebugLevel >= debugLevel)
				{
					//switch off Calling API for getting debug info
					MethodBase method = new StackFrame(1,false).GetMethod();

					System.Text.StringBuilder debugmsg = new System.Text.StringBuilder();
					//dump the module and methodname are wrapping the message if found
					if (method.DeclaringType != null)
					{
                        debugmsg.AppendFormat("{0}.{1} - '{2}' {3} - ", method.DeclaringType.FullName, method.Name,
							Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);
					}
					debugmsg.Append(msg);

					LogError(debugmsg);
				}
			}
			catch(Exception ex)
			{
				Log(1, ex.ToString());
			}
		}

		/// <summary>
		/// Logs an error.
		/// </summary>
		/// <param name="debugLevel">The debug level of the message.</param>
		/// <param name="formatMessage">Format string of the message.</param>
		/// <param name="args">Arguments used to build the message string.</param>
		internal static void LogErrorFormat(int debugLevel, string formatMessage, params object[] args)
		{
			try
			{
				//check whether debugging at the entered debuglevel is activated
				if(MaximumDebugLevel >= debugLevel)
				{
					//switch off Calling API for getting debug info
					MethodBase method = new StackFrame(1,false).GetMethod();

                    System.Text.StringBuilder debugmsg = new System.Text.StringBuilder();
					//dump the module and methodname are wrapping the message if found
					if (method.DeclaringType != null)
					{
                        debugmsg.AppendFormat("{0}.{1} - '{2}' {3} - ", method.DeclaringType.FullName, method.Name,
							Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);
					}
					debugmsg.AppendFormat(formatMessage, args);

					LogError(debugmsg);
				}
			}
			catch(Exception)
			{
			}		
		}

		/// <summary>
		/// Logs an error.
		/// </summary>
		/// <param name="debugmsg">The message to log.</param>
		private static void LogError(StringBuilder debugmsg)
		{
            string msg = debugmsg.ToString();
            DriverLogger?.Error(msg);
        }

		/// <summary>
		/// Logs an warining.
		/// </summary>
		/// <param name="debugLevel">The debug level of the message.</param>
		/// <param name="formatMessage">Format string of the message.</param>
		/// <param name="args">Arguments used to build the message string.</param>
		internal static void LogWarningFormat(int debugLevel, string formatMessage, params object[] args)
		{
			try
			{
				//check whether debugging at the entered debuglevel is activated
				if(MaximumDebugLevel >= debugLevel)
				{
					//switch off Calling API for getting debug info
					MethodBase method = new StackFrame(1,false).GetMethod();

                    System.Text.StringBuilder debugmsg = new System.Text.StringBuilder();
					//dump the module and methodname are wrapping the message if found
					if (method.DeclaringType != null)
					{
                        debugmsg.AppendFormat("{0}.{1} - '{2}' {3} - ", method.DeclaringType.FullName, method.Name,
							Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);
					}
					debugmsg.AppendFormat(formatMessage, args);
                    string msg = debugmsg.ToString();
                    DriverLogger?.Warn(msg);
				}
			}
			catch(Exception)
			{
			}		
		}

		/// <summary>
		/// Logs an warining.
		/// </summary>
		/// <param name="debugLevel">The debug level of the message.</param>
		/// <param name="msg">The message.</param>
		internal static void LogWarning(int debugLevel, string msg)
		{
			try
			{
				//check whether debugging at the entered debuglevel is activated
				if(MaximumDebugLevel >= debugLevel)
				{
					//switch off Calling API for getting debug info
					MethodBase method = new StackFrame(1,false).GetMethod();

					System.Text.StringBuilder debugmsg = new System.Text.StringBuilder();
					//dump the module and methodname are wrapping the message if found
					if (method.DeclaringType != null)
					{
                        debugmsg.AppendFormat("{0}.{1} - '{2}' {3} - ", method.DeclaringType.FullName, method.Name,
							Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);
					}
					debugmsg.Append(msg);
                    string message = debugmsg.ToString();
                    DriverLogger?.Warn(message);
				}
			}
			catch(Exception ex)
			{
				LogError(1, ex.ToString());
			}		
		}

		/// <summary>
		/// Logs a message to the output window.
		/// </summary>
		/// <param name="msg">The message to log.</param>
		[Conditional("DEBUG")]
		private static void LogToOutput(string msg)
		{
			System.Diagnostics.Debug.WriteLine(msg);
		}

        /// <summary>
        /// Calls, including argument evaluation, are removed unless DEBUGOBJECTS is defined; it
        /// ignores the registry level entirely.
        /// </summary>
        [Conditional("DEBUGOBJECTS")]
        internal static void LogXml(string xml)
        {
            try
            {
                //switch off Calling API for getting debug info
                MethodBase method = new StackFrame(1, false).GetMethod();

                System.Text.StringBuilder debugmsg = new System.Text.StringBuilder();
                //dump the module and methodname are wrapping the message if found
                if (method.DeclaringType != null)
                {
                    debugmsg.AppendFormat("{0}.{1} - '{2}' {3} XML - ", method.DeclaringType.FullName, method.Name,
                        Thread.CurrentThread.Name, Thread.CurrentThread.ManagedThreadId);
                }
                debugmsg.Append(xml);
                DriverLogger?.Debug(debugmsg.ToString());
            }
            catch (Exception ex)
            {
                LogError(1, ex.ToString());
            }	
        }
	}
}
