/*
 * Drives one instrument and the dosing units attached to it, and reports results through log
 * entries and events rather than return values. Each dosino command has two overloads. The
 * DirectCommand overload copies the index, device ID, this.DeviceNum and converted parameters into
 * a new TimeProgramEntry, then calls the TimeProgramEntry overload. That overload looks up the
 * control and module with GetDosinoControl, stamps icControl's instrument ID on the entry and
 * forwards it; if the lookup fails it only writes a debug error. Query methods read a single value
 * and publish it through RaiseDosinoStatusChanged. AbortRun releases the gradient wait handles
 * first, then stops the dosinos, then stops the main control's processes.
 */
using System;
using Agilent.RapidControl.Types;
using Velvivel.IC.Control;
using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.Control.VADetector.Components;
using Velvivel.IC.Method.Instruments.Modules;
using Velvivel.IC.RCNet.Communication;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.LogHelpers;
using Velvivel.IC.RCNet.Virgo.Control;
using Velvivel.IC.RCNet.Virgo.Gradient;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using Velvivel.IC.RCNet.Virgo.Monitors;
using File = System.IO.File;
using DeviceProperty = Velvivel.IC.Control.Interfaces.DeviceProperty;
using OnOff = Velvivel.IC.Control.Interfaces.OnOff;
using Velvivel.IC.Method.Instruments.MSBDevices;

namespace Velvivel.IC.RCNet.Virgo
{
  public partial class VirgoControlDevice : IDisposable
  {
    /// <summary>
    /// Starts empty in the constructor; StopDosinos calls Stop on every entry, so any control added
    /// to this list is stopped by AbortRun.
    /// </summary>
    internal List<DosinoControl> dosinoList;
    private readonly ConfigurationObject configDataObject;
    private readonly Dictionary<int, bool> msmDictionary = new Dictionary<int, bool>();
    private readonly List<ReadyStateMonitor> readyMonitorList = new List<ReadyStateMonitor>();
    /// <summary>
    /// The dosino command overloads and SetCellTemperature read this without a null check, so they
    /// expect it to be assigned before they are called; AbortRun, DegasserOnOff and
    /// GetProgramVersion tolerate null.
    /// </summary>
    private InstrumentControl icControl;
    private readonly List<OperatingHoursCounter> columnOperatingHoursCounters = new List<OperatingHoursCounter>();
    private readonly List<ELCDetectorModeParamsStmtCtrl> elcDetectorModeParamsStmtCtrlList = new List<ELCDetectorModeParamsStmtCtrl>();
    private readonly List<PumpMonitor> pumpMonitors = new List<PumpMonitor>();
    /// <summary>
    /// This array and the next have four entries, the same slot count the constructor uses for
    /// counters, monitors, start parameters and dose events.
    /// </summary>
    private readonly double[] pumpPMaxBar = new double[4];
    private readonly double[] pumpPMinBar = new double[4];
    private readonly PumpStartParams[] pumpStartParamsList;
    /// <summary>
    /// Created signaled, so a WaitOne on it returns at once until something resets it; AbortRun
    /// sets it again, which releases any thread blocked on it.
    /// </summary>
    private readonly ManualResetEvent gradientResetEvent = new ManualResetEvent(true);
    /// <summary>
    /// One manual-reset event per slot, four in all, created signaled in the constructor and all
    /// set again by AbortRun.
    /// </summary>
    private readonly ManualResetEvent[] doseInGradientResetEvent;
    private const int IcDeviceID = 0;
    private const int IcInstrumentID = 1;
    private const int RemoteBoxDeviceID = -1;

    public event ConnectionChangedEventHandler ConnectionChangedEvent;
    public event ChannelDataChangedEventHandler ChannelDataChangedEvent;
    public event DosinoStatusChangedEventHandler DosinoStatusChangedEvent;
    public event IcStateChangedEventHandler DosinoStateChangedEvent;
    public event IcStateChangedEventHandler StateChangedEvent;
    public event StatusChangedEventHandler StatusChangedEvent;
    public event CustomLogErrorEventHandler CustomLogError;

    private GradientPumpData GradientPumpObject { get; set; }
    /// <summary>
    /// Copied into every TimeProgramEntry built from a DirectCommand in this class.
    /// </summary>
    public int DeviceNum { get; set; }
    private bool StopDoseInGradient { get; set; }

    /// <summary>
    /// Fills each per-slot collection with four entries for slots 0 to 3, so code indexing them by
    /// slot finds an object rather than null; only dosinoList stays empty.
    /// </summary>
    public VirgoControlDevice(ConfigurationObject configurationObject)
    {
      this.StopDoseInGradient = false;
      this.configDataObject = configurationObject;
      this.dosinoList = new List<DosinoControl>();
      this.pumpStartParamsList = new PumpStartParams[4];
      this.doseInGradientResetEvent = new ManualResetEvent[4];

      for (int i = 0; i < 4; i++)
      {
        // Counters and monitors get an ID equal to their list position, so
        // columnOperatingHoursCounters[2].ID is 2.
        this.columnOperatingHoursCounters.Add(new OperatingHoursCounter { ID = i });
        this.pumpMonitors.Add(new PumpMonitor { ID = i });
        this.pumpStartParamsList[i] = new PumpStartParams();
      }

      // The events start signaled (true), so waiting on a slot does not block until that slot is
      // reset.
      for (int i = 0; i < 4; i++)
        this.doseInGradientResetEvent[i] = new ManualResetEvent(true);
    }

    /// <summary>
    /// Aborts the run.
    /// </summary>
    public void AbortRun(bool skipMSM, LogExecutionType logExecutionType, ref string errorMessage)
    {
      // All five events are set before StopDosinos runs. A ManualResetEvent stays signaled until
      // it is reset, so waits that start later also pass.
      for (int i = 0; i < 4; i++)
        this.doseInGradientResetEvent[i].Set();

      gradientResetEvent.Set();

      // errorMessage travels by reference to each DosinoControl.Stop call, so whatever those calls
      // leave in it is returned to the caller of AbortRun.
      StopDosinos(logExecutionType, ref errorMessage);

      // When skipMSM is true, SetMsmPreviousState is not called and the current MSM state is kept.
      if (!skipMSM)
        this.SetMsmPreviousState();

      // The null-conditional calls make this step a no-op when there is no control or no main
      // control.
      icControl?.MainControl?.StopProcesses();
      // The cell is switched off only when a main control exists and reports HasVADetector;
      // without one, GetELCDetectorModeParamsStmtCtrl is not called at all.
      if (icControl?.MainControl != null && icControl.MainControl.HasVADetector)
        GetELCDetectorModeParamsStmtCtrl().SetCellOff();
    }

    #region Set AmperometricDetector

    /// <summary>
    /// Sets the amperometric detector start parameters.
    /// </summary>
    private void SetAmperometricDetectorStartParams(AmperometricDetector module, bool uploadAndStartProfile = true)
    {
      Debug.Log(1, $"module.Index={module.Index}, module.Temperature={module.Temperature}, module.MonitorTemperatureStability={module.MonitorTemperatureStability}");

      // The log entry below is always written unless an exception occurs. Without a control, or
      // with an inactive module, nothing is sent to the instrument, and the start parameters are
      // still logged as succeeded.
      try
      {
        string method;
        ExecutionState executionState = ExecutionState.succeeded;
        ELogErrorCodes errorCode = ELogErrorCodes.eLogInformationMessage;

        if (icControl != null)
        {
          if (module.Active)
          {
            // With stability monitoring on, the current heater tolerance is read and a monitor is
            // registered with Stable as its desired state and the value just read as its current
            // state.
            if (module.MonitorTemperatureStability)
            {
              VaDetectorHeaterTolerance state = GetIcProperty<VaDetectorHeaterTolerance>(module.Index, DeviceProperty.VaDetectorHeaterInfoTolerance);
              ReadyMonitorAdd(new ReadyStateMonitor { Index = module.Index, Id = DeviceProperty.VaDetectorHeaterInfoTolerance, DesiredState = (int)VaDetectorHeaterTolerance.Stable, CurrentState = (int)state });
            }

            // The temperature is sent first. Parametrizing runs only if that returns Ok and
            // uploadAndStartProfile is true, so a failed temperature set skips the profile upload.
            if (icControl.MainControl.VaDetectorCellTemperature(module.DeviceID, module.Index, (float)module.Temperature) != ReturnState.Ok)
            {
              executionState = ExecutionState.failed;
              errorCode = ELogErrorCodes.eLogWarningMessage;
            }
            else if (uploadAndStartProfile)
            {
              // A false result from parametrizeDetector marks the entry failed at warning level,
              // the same outcome as a failed temperature set.
              if (!GetELCDetectorModeParamsStmtCtrl().parametrizeDetector(module))
              {
                Debug.LogError(Debug.Errors, $"{nameof(ELCDetectorModeParamsStmtCtrl.parametrizeDetector)} failed");

                executionState = ExecutionState.failed;
                errorCode = ELogErrorCodes.eLogWarningMessage;
              }
            }
          }
          else
          {
            Debug.LogWarning(1, "not active");
          }
        }
        else
        {
          Debug.LogWarning(1, "No Detector");
        }

        // The entry holds the mode, the temperature in invariant culture (30.5 is logged as "30.5"
        // in any locale), "Yes" or "No" for stability monitoring and the configured device name;
        // the other slots are empty strings.
        IList<IList<string>> paramList = LogHelper.Instance.GetParamList(null, module.Mode.ToString(), module.Temperature.ToString(CultureInfo.InvariantCulture), module.MonitorTemperatureStability ? "Yes" : "No", "", "", "", "", this.configDataObject.DeviceName, "");
        // Every slot of the solution parameter list is an empty string, so the log entry carries
        // no solution text.
        IList<IList<string>> solutionParamList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");

        method = LogHelper.Instance.GetErrorMessage(LogExecutionType.MethodStartParameters, LogActionType.VADetectorStartParameters, executionState, paramList, solutionParamList);
        // The error code starts as eLogInformationMessage and is changed to
        // eLogWarningMessage only on failure; it is passed together with the execution
        // state, which records success or failure.
        RaiseLogError(errorCode, method, method, false);
      }
      catch (Exception ex)
      {
        // The exception is logged and rethrown, so the caller sees it and the closing "end" debug
        // line is skipped.
        Debug.LogError(Debug.Errors, $"{ex}");
        throw;
      }

      Debug.Log(1, "end");
    }

    /// <summary>
    /// Sends one cell temperature for the module's index to the given device and logs the outcome.
    /// Any exception, including one from an unassigned icControl, is logged and swallowed, so the
    /// caller learns of a failure only through the log.
    /// </summary>
    internal void SetCellTemperature(int deviceID, AmperometricDetector module, float temperature, LogExecutionType logExecutionType)
    {
      Debug.Log(1, $"deviceID={deviceID}, index={module.Index}, temperature={temperature}, logExecutionType={logExecutionType}");
      try
      {
        ExecutionState executionState = ExecutionState.succeeded;
        ELogErrorCodes errorCode = ELogErrorCodes.eLogInformationMessage;

        // The deviceID argument is sent here, not module.DeviceID, and module.Active is not
        // consulted.
        if (this.icControl.MainControl.VaDetectorCellTemperature(deviceID, module.Index, temperature) != ReturnState.Ok)
        {
          executionState = ExecutionState.failed;
          errorCode = ELogErrorCodes.eLogWarningMessage;
        }

        // The module number is logged one-based, so Index 0 appears as "1"; the temperature uses
        // invariant culture.
        IList<IList<string>> paramList = LogHelper.Instance.GetParamList(null, (module.Index + 1).ToString(), temperature.ToString(CultureInfo.InvariantCulture), "", "", "", "", "", this.configDataObject.DeviceName, "");
        IList<IList<string>> solutionParamList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");

        string method = LogHelper.Instance.GetErrorMessage(logExecutionType, LogActionType.VADetectorCellTemperature, executionState, paramList, solutionParamList);
        this.RaiseLogError(errorCode, method, method, false);
      }
      catch (Exception e)
      {
        Debug.LogError(Debug.Errors, $"{e}");
      }
    }

    #endregion

    #region Degasser Methods

    /// <summary>
    /// Returns CommunicationError when no main control is connected or when the call throws.
    /// Instrument-failed is raised only for a non-ok answer the instrument actually gave.
    /// </summary>
    public ReturnState DegasserOnOff(int deviceID, int index, OnOff value)
    {
      Debug.Log(1, string.Empty);
      var result = ReturnState.CommunicationError;

      try
      {
        if (icControl?.MainControl != null)
        {
          result = icControl.MainControl.DegasserOnOff(deviceID, index, value);

          string message = $"{nameof(DegasserOnOff)}({index}) = {value} : {result}";
          Debug.Log(1, message);

          // Any non-Ok answer triggers RaiseInstrumentFailed, whatever its kind; the returned
          // value is that answer.
          if (result != ReturnState.Ok)
          {
            Debug.LogErrorFormat(Debug.Errors, $"{nameof(DegasserOnOff)} failed (result = {{0}})", result);
            RaiseInstrumentFailed();
          }
        }
      }
      catch (Exception ex)
      {
        // The exception is swallowed. result is still CommunicationError if the instrument call
        // itself threw; if the throw came after the call, result holds the instrument's answer.
        Debug.LogErrorFormat(Debug.Errors, $"{{0}}", ex);
      }

      Debug.Log(1, "end");
      return result;
    }
    #endregion

    /// <summary>
    /// All cleanup is done by DisposeDevice.
    /// </summary>
    public void Dispose()
    {
      this.DisposeDevice();
    }

    #region Program Version

    /// <summary>
    /// Returns an empty string when there is no main control or when the call throws. Otherwise it
    /// returns whatever the main control writes to the out parameter; its return state is not
    /// inspected.
    /// </summary>
    public string GetProgramVersion(int deviceId)
    {
      Debug.Log(1, string.Empty);
      string returnString = string.Empty;
      try
      {
        if (icControl?.MainControl == null)
          return returnString;
        icControl.MainControl.GetProgramVersion(deviceId, out returnString);
        Debug.Log(1, $"returnString={returnString}");
      }
      catch (Exception ex)
      {
        Debug.LogErrorFormat(Debug.Errors, $"{{0}}", ex);
      }
      return returnString;

    }

    #endregion

    #region ICユニット内のDosinoとの通信用メソッド

    /// <summary>
    /// Builds the entry without an InstrumentID; the TimeProgramEntry overload fills it in from
    /// icControl before forwarding.
    /// </summary>
    internal void DosinoAspirate(DirectCommand directCommand, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
    {
      var timeProgramEntry = new TimeProgramEntry {
        Command = "DosinoAspirate",
        Index = directCommand.Index,
        DeviceNum = this.DeviceNum,
        DeviceID = directCommand.DeviceID,
        Parameters = GetDosinoTimeProgramEntryParameters(directCommand)
      };

      DosinoAspirate(timeProgramEntry, logExecutionType, logActionType, ref errorCode, ref errorMessage);
    }

    /// <summary>
    /// Dosino Aspirate
    /// </summary>
    internal void DosinoAspirate(TimeProgramEntry timeProgramEntry, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
    {
      // Both the control and its module must be non-null. If either is missing, only a debug error
      // is written, and errorCode and errorMessage keep the values the caller passed in.
      DosinoControl dosinoControl = this.GetDosinoControl(timeProgramEntry.Index, out Dosino module);
      if (dosinoControl != null && module != null)
      {
        timeProgramEntry.InstrumentID = this.icControl.InstrumentID;
        dosinoControl.Aspirate(timeProgramEntry, logExecutionType, logActionType, ref errorCode, ref errorMessage);
      }
      else
      {
        Debug.LogError(Debug.Errors, "Dosino control does not exist");
      }
    }

    /// <summary>
    /// Same conversion as the other DirectCommand overloads, with the command name
    /// "DosinoChangePort".
    /// </summary>
    internal void DosinoChangePort(DirectCommand directCommand, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
    {
      var timeProgramEntry = new TimeProgramEntry {
        Command = "DosinoChangePort",
        Index = directCommand.Index,
        DeviceNum = this.DeviceNum,
        DeviceID = directCommand.DeviceID,
        Parameters = GetDosinoTimeProgramEntryParameters(directCommand)
      };

      DosinoChangePort(timeProgramEntry, logExecutionType, logActionType, ref errorCode, ref errorMessage);
    }

    internal void DosinoChangePort(TimeProgramEntry timeProgramEntry, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
    {
      // On a successful lookup, the InstrumentID is stamped from icControl and the entry goes to
      // ChangePort; otherwise errorCode and errorMessage are left untouched.
      DosinoControl dosinoControl = this.GetDosinoControl(timeProgramEntry.Index, out Dosino module);
      if (dosinoControl != null && module != null)
      {
        timeProgramEntry.InstrumentID = this.icControl.InstrumentID;
        dosinoControl.ChangePort(timeProgramEntry, logExecutionType, logActionType, ref errorCode, ref errorMessage);
      }
      else
      {
        Debug.LogError(Debug.Errors, "Dosino control does not exist");
      }
    }

    /// <summary>
    /// Compensate takes no log type and no ref outputs, so this pair reports nothing back to its
    /// caller.
    /// </summary>
    internal void DosinoCompensate(DirectCommand directCommand)
    {
      var timeProgramEntry = new TimeProgramEntry {
        Command = "DosinoCompensate",
        Index = directCommand.Index,
        DeviceNum = this.DeviceNum,
        DeviceID = directCommand.DeviceID,
        Parameters = GetDosinoTimeProgramEntryParameters(directCommand)
      };

      DosinoCompensate(timeProgramEntry);
    }

    internal void DosinoCompensate(TimeProgramEntry timeProgramEntry)
    {
      // The lookup guard matches the other commands; on failure only a debug error is written.
      DosinoControl dosinoControl = this.GetDosinoControl(timeProgramEntry.Index, out Dosino module);
      if (dosinoControl != null && module != null)
      {
        timeProgramEntry.InstrumentID = this.icControl.InstrumentID;
        dosinoControl.Compensate(timeProgramEntry);
      }
      else
      {
        Debug.LogError(Debug.Errors, "Dosino control does not exist");
      }
    }

    /// <summary>
    /// Reads Volume from the module, not from the control, and publishes it as an Integer status
    /// under CylinderVolume; the caller receives nothing directly.
    /// </summary>
    internal void DosinoCylinderVolume(int index)
    {
      DosinoControl dosinoControl = this.GetDosinoControl(index, out Dosino dosino);

      if (dosinoControl != null && dosino != null)
      {
        int result = dosino.Volume;

        var e = new DosinoStatusChangedEventArgs {
          Index = dosino.Index,
          Type = ItemValueType.Integer,
          DeviceId = dosino.DeviceID,
          Value = result,
          ItemId = DosinoPropertyEnum.CylinderVolume
        };

        RaiseDosinoStatusChanged(e);
      }
      else
      {
        Debug.LogError(Debug.Errors, "Dosino control does not exist");
      }
    }

    /// <summary>
    /// Converts the direct command into an entry named "DosinoDose" with this device's DeviceNum.
    /// </summary>
    internal void DosinoDose(DirectCommand directCommand, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
    {
      var timeProgramEntry = new TimeProgramEntry {
        Command = "DosinoDose",
        Index = directCommand.Index,
        DeviceNum = this.DeviceNum,
        DeviceID = directCommand.DeviceID,
        Parameters = GetDosinoTimeProgramEntryParameters(directCommand)
      };

      DosinoDose(timeProgramEntry, logExecutionType, logActionType, ref errorCode, ref errorMessage);
    }

    internal void DosinoDose(TimeProgramEntry timeProgramEntry, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
    {
      // Forwards to the control's Dosing method once the InstrumentID is stamped.
      DosinoControl dosinoControl = this.GetDosinoControl(timeProgramEntry.Index, out Dosino dosino);
      if (dosinoControl != null && dosino != null)
      {
        timeProgramEntry.InstrumentID = this.icControl.InstrumentID;
        dosinoControl.Dosing(timeProgramEntry, logExecutionType, logActionType, ref errorCode, ref errorMessage);
      }
      else
      {
        Debug.LogError(Debug.Errors, "Dosino control does not exist");
      }
    }

    /// <summary>
    /// Converts the direct command into an entry named "DosinoEject".
    /// </summary>
    internal void DosinoEject(DirectCommand directCommand, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
    {
      var timeProgramEntry = new TimeProgramEntry {
        Command = "DosinoEject",
        Index = directCommand.Index,
        DeviceNum = this.DeviceNum,
        DeviceID = directCommand.DeviceID,
        Parameters = GetDosinoTimeProgramEntryParameters(directCommand)
      };

      DosinoEject(timeProgramEntry, logExecutionType, logActionType, ref errorCode, ref errorMessage);
    }

    internal void DosinoEject(TimeProgramEntry timeProgramEntry, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
    {
      // Forwards to EjectToEnd after stamping the InstrumentID.
      DosinoControl dosinoControl = this.GetDosinoControl(timeProgramEntry.Index, out Dosino dosino);
      if (dosinoControl != null && dosino != null)
      {
        timeProgramEntry.InstrumentID = this.icControl.InstrumentID;
        dosinoControl.EjectToEnd(timeProgramEntry, logExecutionType, logActionType, ref errorCode, ref errorMessage);
      }
      else
      {
        Debug.LogError(Debug.Errors, "Dosino control does not exist");
      }
    }

    /// <summary>
    /// Converts the direct command into an entry named "DosinoEmpty".
    /// </summary>
    internal void DosinoEmpty(DirectCommand directCommand, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
    {
      var timeProgramEntry = new TimeProgramEntry {
        Command = "DosinoEmpty",
        Index = directCommand.Index,
        DeviceNum = this.DeviceNum,
        DeviceID = directCommand.DeviceID,
        Parameters = GetDosinoTimeProgramEntryParameters(directCommand)
      };

      DosinoEmpty(timeProgramEntry, logExecutionType, logActionType, ref errorCode, ref errorMessage);
    }

    internal void DosinoEmpty(TimeProgramEntry timeProgramEntry, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
    {
      // Forwards to Empty after stamping the InstrumentID; a failed lookup leaves the ref outputs
      // unchanged.
      DosinoControl dosinoControl = this.GetDosinoControl(timeProgramEntry.Index, out Dosino dosino);
      if (dosinoControl != null && dosino != null)
      {
        timeProgramEntry.InstrumentID = this.icControl.InstrumentID;
        dosinoControl.Empty(timeProgramEntry, logExecutionType, logActionType, ref errorCode, ref errorMessage);
      }
      else
      {
        Debug.LogError(Debug.Errors, "Dosino control does not exist");
      }
    }

    /// <summary>
    /// Converts the direct command into an entry named "DosinoFill".
    /// </summary>
    internal void DosinoFill(DirectCommand directCommand, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
    {
      var timeProgramEntry = new TimeProgramEntry {
        Command = "DosinoFill",
        Index = directCommand.Index,
        DeviceNum = this.DeviceNum,
        DeviceID = directCommand.DeviceID,
        Parameters = GetDosinoTimeProgramEntryParameters(directCommand)
      };

      DosinoFill(timeProgramEntry, logExecutionType, logActionType, ref errorCode, ref errorMessage);
    }

    internal void DosinoFill(TimeProgramEntry timeProgramEntry, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
    {
      // Forwards to Fill after stamping the InstrumentID.
      DosinoControl dosinoControl = this.GetDosinoControl(timeProgramEntry.Index, out Dosino dosino);
      if (dosinoControl != null && dosino != null)
      {
        timeProgramEntry.InstrumentID = this.icControl.InstrumentID;
        dosinoControl.Fill(timeProgramEntry, logExecutionType, logActionType, ref errorCode, ref errorMessage);
      }
      else
      {
        Debug.LogError(Debug.Errors, "Dosino control does not exist");
      }
    }

    /// <summary>
    /// This command has a single overload. It checks the lookup before building the entry, sets
    /// InstrumentID while building it and calls ExchangePosition directly.
    /// </summary>
    internal void DosinoMoveToExchangePosition(DirectCommand directCommand, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
    {
      DosinoControl dosinoControl = this.GetDosinoControl(directCommand.Index, out Dosino dosino);
      if (dosinoControl != null && dosino != null)
      {
        var timeProgramEntry = new TimeProgramEntry {
          Command = "DosinoMoveToExchangePosition",
          InstrumentID = this.icControl.InstrumentID,
          Index = directCommand.Index,
          DeviceNum = this.DeviceNum,
          DeviceID = directCommand.DeviceID,
          Parameters = GetDosinoTimeProgramEntryParameters(directCommand)
        };

        dosinoControl.ExchangePosition(timeProgramEntry, logExecutionType, logActionType, ref errorCode, ref errorMessage);
      }
      else
      {
        Debug.LogErrorFormat(Debug.Errors, "{0}: {1}", "DosinoMoveToExchangePosition", "Dosino control does not exist");
      }
    }

    /// <summary>
    /// The entry is built from the module's own instrument ID, device ID and index, with no command
    /// name or parameters. The integer from CockPosition is published as a status event, not
    /// returned.
    /// </summary>
    internal void DosinoCockPosition(int index)
    {
      DosinoControl dosinoControl = this.GetDosinoControl(index, out Dosino dosino);
      if (dosinoControl != null && dosino != null)
      {
        var timeProgramEntry = new TimeProgramEntry {
          InstrumentID = dosino.InstrumentID,
          DeviceID = dosino.DeviceID,
          Index = dosino.Index
        };

        int result = dosinoControl.CockPosition(timeProgramEntry);

        var e = new DosinoStatusChangedEventArgs {
          Index = dosino.Index,
          Type = ItemValueType.Integer,
          DeviceId = dosino.DeviceID,
          Value = result,
          ItemId = DosinoPropertyEnum.CockPosition
        };

        RaiseDosinoStatusChanged(e);
      }
      else
      {
        Debug.LogErrorFormat(Debug.Errors, "{0}: {1}", "DosinoCockPosition", "Dosino control does not exist");
      }
    }

    /// <summary>
    /// Works like DosinoCockPosition but queries PistonPosition and publishes under the
    /// PistonPosition item.
    /// </summary>
    internal void DosinoPistonPosition(int index)
    {
      DosinoControl dosinoControl = this.GetDosinoControl(index, out Dosino dosino);
      if (dosinoControl != null && dosino != null)
      {
        var timeProgramEntry = new TimeProgramEntry {
          InstrumentID = dosino.InstrumentID,
          DeviceID = dosino.DeviceID,
          Index = dosino.Index
        };

        int result = dosinoControl.PistonPosition(timeProgramEntry);

        var e = new DosinoStatusChangedEventArgs {
          Index = dosino.Index,
          Type = ItemValueType.Integer,
          DeviceId = dosino.DeviceID,
          Value = result,
          ItemId = DosinoPropertyEnum.PistonPosition
        };

        RaiseDosinoStatusChanged(e);
      }
      else
      {
        Debug.LogErrorFormat(Debug.Errors, "{0}: {1}", "DosinoPistonPosition", "Dosino control does not exist");
      }
    }

    /// <summary>
    /// InstrumentID is set here while building the entry.
    /// </summary>
    internal void DosinoPrepare(DirectCommand directCommand, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
    {
      var timeProgramEntry = new TimeProgramEntry {
        Command = "DosinoPrepare",
        InstrumentID = this.icControl.InstrumentID,
        Index = directCommand.Index,
        DeviceNum = this.DeviceNum,
        DeviceID = directCommand.DeviceID,
        Parameters = GetDosinoTimeProgramEntryParameters(directCommand)
      };

      DosinoPrepare(timeProgramEntry, logExecutionType, logActionType, ref errorCode, ref errorMessage);
    }

    internal void DosinoPrepare(TimeProgramEntry timeProgramEntry, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
    {
      // The entry is passed to Prepare as received, so an entry reaching this overload directly
      // keeps whatever InstrumentID it already carries.
      DosinoControl dosinoControl = this.GetDosinoControl(timeProgramEntry.Index, out Dosino dosino);
      if (dosinoControl != null && dosino != null)
      {
        dosinoControl.Prepare(timeProgramEntry, logExecutionType, logActionType, ref errorCode, ref errorMessage);
      }
      else
      {
        Debug.LogError(Debug.Errors, "Dosino control does not exist");
      }
    }

    /// <summary>
    /// Reads SerialNumber from the module and publishes it with Type String, the only string-valued
    /// status among these queries.
    /// </summary>
    internal void DosinoSerialNumber(int index)
    {
      DosinoControl dosinoControl = this.GetDosinoControl(index, out Dosino dosino);
      if (dosinoControl != null && dosino != null)
      {
        string result = dosino.SerialNumber;

        var e = new DosinoStatusChangedEventArgs {
          Index = dosino.Index,
          Type = ItemValueType.String,
          DeviceId = dosino.DeviceID,
          Value = result,
          ItemId = DosinoPropertyEnum.SerialNumber
        };

        RaiseDosinoStatusChanged(e);
      }
      else
      {
        Debug.LogErrorFormat(Debug.Errors, "{0}: {1}", "DosinoSerialNumber", "Dosino control does not exist");
      }
    }

    internal void DosinoStatus(int index)
    {
      DosinoControl dosinoControl = this.GetDosinoControl(index, out Dosino dosino);

      if (dosinoControl != null && dosino != null)
      {
        // The raw status is cast to DeviceState before it is stored as the event value, so
        // listeners receive the enum value while Type still says Integer.
        var result = (DeviceState)dosinoControl.Status();

        var e = new DosinoStatusChangedEventArgs {
          Index = dosino.Index,
          Type = ItemValueType.Integer,
          DeviceId = dosino.DeviceID,
          Value = result,
          ItemId = DosinoPropertyEnum.Status
        };

        RaiseDosinoStatusChanged(e);
      }
      else
      {
        Debug.LogErrorFormat(Debug.Errors, "{0}: {1}", "DosinoStatus", "Dosino control does not exist");
      }
    }

    /// <summary>
    /// Only directCommand.Index is used for the lookup; no other field of the command reaches Stop.
    /// </summary>
    internal void DosinoStop(DirectCommand directCommand, LogExecutionType logExecutionType, ref string errorMessage)
    {
      DosinoControl dosinoControl = this.GetDosinoControl(directCommand.Index, out Dosino dosino);
      if (dosinoControl != null && dosino != null)
      {
        dosinoControl.Stop(logExecutionType, ref errorMessage);
      }
      else
      {
        Debug.LogErrorFormat(Debug.Errors, "{0}: {1}", "DosinoStop", "Dosino control does not exist");
      }
    }

    /// <summary>
    /// Asks the main control to stop the dosino gradient; when icControl is null, only an error is
    /// logged and nothing is sent.
    /// </summary>
    internal void StopDosinoGradient()
    {
      if (icControl != null)
      {
        icControl.MainControl.StopDosinoGradient();
      }
      else
      {
        Debug.LogErrorFormat(Debug.Errors, "{0}: {1}", "DosinoStop", "Dosino control does not exist");
      }
    }

    /// <summary>
    /// The gradient stop is sent before any individual dosino is stopped. The same errorMessage
    /// reference is passed to every Stop call, so what comes back is whatever those calls leave in
    /// it; an empty dosinoList stops only the gradient.
    /// </summary>
    internal void StopDosinos(LogExecutionType logExecutionType, ref string errorMessage)
    {
      //Stop in Gradient
      StopDosinoGradient();
      foreach (DosinoControl dosinoControl in this.dosinoList)
        dosinoControl.Stop(logExecutionType, ref errorMessage);
    }

    #endregion
  }
}
