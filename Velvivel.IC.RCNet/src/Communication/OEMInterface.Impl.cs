/*
 * Forwards each private F method one-to-one to the application object held in
 * VelvivelOEMApplication, passing arguments unchanged and returning its result unaltered. In the
 * shown code these methods are invoked only from lambdas handed to ExecuteAction, so each runs
 * while ExecuteActionLock is held. Ref parameters here receive the wrappers' local buffers, not
 * the callers' own variables. Whatever the application object writes into them is copied back by
 * the wrapper. None of these methods checks arguments, catches exceptions or logs.
 */
namespace Velvivel.IC.RCNet.Communication
{
  public partial class OEMInterface
  {
    /// <summary>
    /// Called only by Adjust; its ReturnState becomes Adjust's result unchanged.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    AdjustF(
    int device,
    Velvivel.IC.OEMInterface.Direction direction
    )
    {
      // A null VelvivelOEMApplication, as after Dispose, throws here inside the lock.
      return this.VelvivelOEMApplication.Adjust(device, direction);
    }

    /// <summary>
    /// The bool result is combined with the lock outcome by CheckValidDeviceNumber.
    /// </summary>
    private bool
    CheckValidDeviceNumberF(
    int gn
    )
    {
      return this.VelvivelOEMApplication.CheckValidDeviceNumber(gn);
    }

    /// <summary>
    /// Same as CheckValidDeviceNumberF, for dn.
    /// </summary>
    private bool
    CheckValidSubDeviceNumberF(
    int dn
    )
    {
      return this.VelvivelOEMApplication.CheckValidSubDeviceNumber(dn);
    }

    /// <summary>
    /// Returns the application object's ReturnState as is.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    ClearErrorStackF(
    int device
    )
    {
      return this.VelvivelOEMApplication.ClearErrorStack(device);
    }

    /// <summary>
    /// position here is CockPos's local buffer, so a write lands in that buffer first.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    CockPosF(
    int device,
    ref int position
    )
    {
      return this.VelvivelOEMApplication.CockPos(device, ref position);
    }

    /// <summary>
    /// The ref path is the wrapper's buffer and reaches the caller only after this returns.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    ConfigLogF(
    int device,
    ref string configFullPath
    )
    {
      return this.VelvivelOEMApplication.ConfigLog(device, ref configFullPath);
    }

    /// <summary>
    /// Same buffer passing as ConfigLogF.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    ConfigReadF(
    int device,
    ref string configFullPath
    )
    {
      return this.VelvivelOEMApplication.ConfigRead(device, ref configFullPath);
    }

    /// <summary>
    /// No ref arguments, so nothing needs copying back.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    ConfigReadWriteF(
    int device
    )
    {
      return this.VelvivelOEMApplication.ConfigReadWrite(device);
    }

    /// <summary>
    /// Writes to configFullPath land in ConfigWrite's buffer.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    ConfigWriteF(
    int device,
    ref string configFullPath
    )
    {
      return this.VelvivelOEMApplication.ConfigWrite(device, ref configFullPath);
    }

    /// <summary>
    /// configXML is ConfigXMLRead's buffer.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    ConfigXMLReadF(
    int device,
    ref string configXML
    )
    {
      return this.VelvivelOEMApplication.ConfigXMLRead(device, ref configXML);
    }

    /// <summary>
    /// configXML is ConfigXMLWrite's buffer.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    ConfigXMLWriteF(
    int device,
    ref string configXML
    )
    {
      return this.VelvivelOEMApplication.ConfigXMLWrite(device, ref configXML);
    }

    /// <summary>
    /// Single-argument forward.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    ContinueF(
    int device
    )
    {
      return this.VelvivelOEMApplication.Continue(device);
    }

    /// <summary>
    /// Single-argument forward; the result goes straight back to Disconnect.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    DisconnectF(
    int device
    )
    {
      return this.VelvivelOEMApplication.Disconnect(device);
    }

    /// <summary>
    /// move is passed as the CockMove type from the application's namespace.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    DU_CockF(
    int device,
    int port,
    Velvivel.IC.OEMInterface.CockMove move,
    int notOver
    )
    {
      return this.VelvivelOEMApplication.DU_Cock(device, port, move, notOver);
    }

    /// <summary>
    /// The ten arguments must stay in the same order as the application's DU_Empty expects.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    DU_EmptyF(
    int device,
    int inPort,
    float inVolume,
    float inRate,
    int outPort,
    float outVolume,
    float outRate,
    int specPort,
    float specVolume,
    float specRate
    )
    {
      return this.VelvivelOEMApplication.DU_Empty(device, inPort, inVolume, inRate, outPort, outVolume, outRate, specPort, specVolume, specRate);
    }

    /// <summary>
    /// Three values, forwarded by value.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    DU_ExchangeF(
    int device,
    int port,
    float revRate
    )
    {
      return this.VelvivelOEMApplication.DU_Exchange(device, port, revRate);
    }

    /// <summary>
    /// Same shape as DU_ExchangeF.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    DU_FillF(
    int device,
    int port,
    float revRate
    )
    {
      return this.VelvivelOEMApplication.DU_Fill(device, port, revRate);
    }

    /// <summary>
    /// Six values, including a Direction, forwarded by value.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    DU_MakeStepF(
    int device,
    int fillPort,
    float volume,
    Velvivel.IC.OEMInterface.Direction direction,
    float fwdRate,
    float revRate
    )
    {
      return this.VelvivelOEMApplication.DU_MakeStep(device, fillPort, volume, direction, fwdRate, revRate);
    }

    /// <summary>
    /// Same ten-argument order as DU_EmptyF.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    DU_PrepF(
    int device,
    int inPort,
    float inVolume,
    float inRate,
    int outPort,
    float outVolume,
    float outRate,
    int specPort,
    float specVolume,
    float specRate
    )
    {
      return this.VelvivelOEMApplication.DU_Prep(device, inPort, inVolume, inRate, outPort, outVolume, outRate, specPort, specVolume, specRate);
    }

    /// <summary>
    /// fwdRate forwarded by value.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    DU_ToEndF(
    int device,
    float fwdRate
    )
    {
      return this.VelvivelOEMApplication.DU_ToEnd(device, fwdRate);
    }

    /// <summary>
    /// The three ref floats are GetCurMeasVal's buffers.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    GetCurMeasValF(
    int device,
    ref float time,
    ref float measVal,
    ref float temp
    )
    {
      return this.VelvivelOEMApplication.GetCurMeasVal(device, ref time, ref measVal, ref temp);
    }

    /// <summary>
    /// volume is GetCylVolume's int buffer.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    GetCylVolumeF(
    int device,
    ref int volume
    )
    {
      return this.VelvivelOEMApplication.GetCylVolume(device, ref volume);
    }

    /// <summary>
    /// serialNumber is the wrapper's buffer.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    GetDeviceSerialNumberF(
    int device,
    ref string serialNumber
    )
    {
      return this.VelvivelOEMApplication.GetDeviceSerialNumber(device, ref serialNumber);
    }

    /// <summary>
    /// serialBufSize forwarded by value alongside the buffer.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    GetDeviceSerialNumberF(
    int device,
    ref string serialNumber,
    int serialBufSize
    )
    {
      return this.VelvivelOEMApplication.GetDeviceSerialNumber(device, ref serialNumber, serialBufSize);
    }

    /// <summary>
    /// type is the wrapper's buffer.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    GetDeviceTypeF(
    int device,
    ref string type
    )
    {
      return this.VelvivelOEMApplication.GetDeviceType(device, ref type);
    }

    /// <summary>
    /// typeBufSize forwarded by value.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    GetDeviceTypeF(
    int device,
    ref string type,
    int typeBufSize
    )
    {
      return this.VelvivelOEMApplication.GetDeviceType(device, ref type, typeBufSize);
    }

    /// <summary>
    /// bitMapString is the wrapper's buffer.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    GetDigitalInputsF(
    int device,
    ref string bitMapString
    )
    {
      return this.VelvivelOEMApplication.GetDigitalInputs(device, ref bitMapString);
    }

    /// <summary>
    /// index is by value; bitMapString is the buffer.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    GetDigitalInputsF(
    int device,
    int index,
    ref string bitMapString
    )
    {
      return this.VelvivelOEMApplication.GetDigitalInputs(device, index, ref bitMapString);
    }

    /// <summary>
    /// bitMapStringSize is forwarded by value.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    GetDigitalInputsF(
    int device,
    ref string bitMapString,
    int bitMapStringSize
    )
    {
      return this.VelvivelOEMApplication.GetDigitalInputs(device, ref bitMapString, bitMapStringSize);
    }

    /// <summary>
    /// Output variant with an index, matching the input one.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    GetDigitalOutputsF(
    int device,
    int index,
    ref string bitMapString
    )
    {
      return this.VelvivelOEMApplication.GetDigitalOutputs(device, index, ref bitMapString);
    }

    /// <summary>
    /// errorCode is the wrapper's buffer.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    GetGeneralErrorF(
    int device,
    int errorNumber,
    ref string errorCode
    )
    {
      return this.VelvivelOEMApplication.GetGeneralError(device, errorNumber, ref errorCode);
    }

    /// <summary>
    /// errorBufSize is forwarded by value.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    GetGeneralErrorF(
    int device,
    int errorNumber,
    ref string errorCode,
    int errorBufSize
    )
    {
      return this.VelvivelOEMApplication.GetGeneralError(device, errorNumber, ref errorCode, errorBufSize);
    }

    /// <summary>
    /// All six ref values are GetMeasResults' buffers.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    GetMeasResultsF(
    int device,
    ref float time,
    ref bool tempMeasured,
    ref float tempInit,
    ref float tempFinal,
    ref float measInit,
    ref float measFinal
    )
    {
      return this.VelvivelOEMApplication.GetMeasResults(device, ref time, ref tempMeasured, ref tempInit, ref tempFinal, ref measInit, ref measFinal);
    }

    /// <summary>
    /// The int result becomes GetNumberOfDevices' value when the lock was taken.
    /// </summary>
    private int
    GetNumberOfDevicesF()
    {
      return this.VelvivelOEMApplication.GetNumberOfDevices();
    }

    /// <summary>
    /// programVersion is the wrapper's buffer.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    GetProgramVersionF(
    int device,
    ref string programVersion
    )
    {
      return this.VelvivelOEMApplication.GetProgramVersion(device, ref programVersion);
    }

    /// <summary>
    /// progVerBufSize is forwarded by value.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    GetProgramVersionF(
    int device,
    ref string programVersion,
    int progVerBufSize
    )
    {
      return this.VelvivelOEMApplication.GetProgramVersion(device, ref programVersion, progVerBufSize);
    }

    /// <summary>
    /// Same shape as GetGeneralErrorF.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    GetSpecificErrorF(
    int device,
    int errorNumber,
    ref string errorCode
    )
    {
      return this.VelvivelOEMApplication.GetSpecificError(device, errorNumber, ref errorCode);
    }

    /// <summary>
    /// errorBufSize is forwarded by value.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    GetSpecificErrorF(
    int device,
    int errorNumber,
    ref string errorCode,
    int errorBufSize
    )
    {
      return this.VelvivelOEMApplication.GetSpecificError(device, errorNumber, ref errorCode, errorBufSize);
    }

    /// <summary>
    /// stopType is the wrapper's int buffer.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    GetStopTypeF(
    int device,
    ref int stopType
    )
    {
      return this.VelvivelOEMApplication.GetStopType(device, ref stopType);
    }

    /// <summary>
    /// position and rate are forwarded by value.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    GoPosF(
    int device,
    int position,
    float rate
    )
    {
      return this.VelvivelOEMApplication.GoPos(device, position, rate);
    }

    /// <summary>
    /// Single-argument forward.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    HoldF(
    int device
    )
    {
      return this.VelvivelOEMApplication.Hold(device);
    }

    /// <summary>
    /// Its bool feeds InitVelvivelOEMInterface's result.
    /// </summary>
    private bool
    InitVelvivelOEMInterfaceF()
    {
      return this.VelvivelOEMApplication.InitVelvivelOEMInterface();
    }

    /// <summary>
    /// Single-argument forward.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    InitPosF(
    int device
    )
    {
      return this.VelvivelOEMApplication.InitPos(device);
    }

    /// <summary>
    /// state is forwarded by value.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    InjectF(
    int device,
    int state
    )
    {
      return this.VelvivelOEMApplication.Inject(device, state);
    }

    /// <summary>
    /// Gn is forwarded under the same name.
    /// </summary>
    private int
    InterfacemapF(
    int Gn
    )
    {
      return this.VelvivelOEMApplication.Interfacemap(Gn);
    }

    /// <summary>
    /// Four values, forwarded by value.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    LiftF(
    int device,
    int tower,
    float position,
    int liftrate
    )
    {
      return this.VelvivelOEMApplication.Lift(device, tower, position, liftrate);
    }

    /// <summary>
    /// position is LiftPos' float buffer.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    LiftPosF(
    int device,
    int tower,
    ref float position
    )
    {
      return this.VelvivelOEMApplication.LiftPos(device, tower, ref position);
    }

    /// <summary>
    /// Ten values in the order MeasCond passes them.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    MeasCondF(
    int device,
    float drift,
    int minTime,
    int maxTime,
    float stopMeas,
    float temp,
    float cellConst,
    float referenceTemp,
    bool useDinCoeff,
    float alphaTC
    )
    {
      return this.VelvivelOEMApplication.MeasCond(device, drift, minTime, maxTime, stopMeas, temp, cellConst, referenceTemp, useDinCoeff, alphaTC);
    }

    /// <summary>
    /// Seven values, forwarded by value.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    MeasIpolF(
    int device,
    float drift,
    int minTime,
    int maxTime,
    float stopMeas,
    int ipol,
    float temp
    )
    {
      return this.VelvivelOEMApplication.MeasIpol(device, drift, minTime, maxTime, stopMeas, ipol, temp);
    }

    /// <summary>
    /// Eight values, forwarded by value.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    MeasPhF(
    int device,
    float drift,
    int minTime,
    int maxTime,
    float stopMeas,
    float pHas,
    float slope,
    float temp
    )
    {
      return this.VelvivelOEMApplication.MeasPh(device, drift, minTime, maxTime, stopMeas, pHas, slope, temp);
    }

    /// <summary>
    /// Five values, forwarded by value.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    MeasTF(
    int device,
    float drift,
    int minTime,
    int maxTime,
    float stopMeas
    )
    {
      return this.VelvivelOEMApplication.MeasT(device, drift, minTime, maxTime, stopMeas);
    }

    /// <summary>
    /// Six values, forwarded by value.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    MeasUF(
    int device,
    float drift,
    int minTime,
    int maxTime,
    float stopMeas,
    float temp
    )
    {
      return this.VelvivelOEMApplication.MeasU(device, drift, minTime, maxTime, stopMeas, temp);
    }

    /// <summary>
    /// Seven values, mirroring MeasIpolF.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    MeasUpolF(
    int device,
    float drift,
    int minTime,
    int maxTime,
    float stopMeas,
    int upol,
    float temp
    )
    {
      return this.VelvivelOEMApplication.MeasUpol(device, drift, minTime, maxTime, stopMeas, upol, temp);
    }

    /// <summary>
    /// The int direction is forwarded as is.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    MoveF(
    int device,
    int tower,
    int position,
    int shiftRate,
    int direction,
    int swingRate
    )
    {
      return this.VelvivelOEMApplication.Move(device, tower, position, shiftRate, direction, swingRate);
    }

    /// <summary>
    /// speed is forwarded by value.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    PerPumpF(
    int device,
    int speed
    )
    {
      return this.VelvivelOEMApplication.PerPump(device, speed);
    }

    /// <summary>
    /// position is PistonPos' int buffer.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    PistonPosF(
    int device,
    ref int position
    )
    {
      return this.VelvivelOEMApplication.PistonPos(device, ref position);
    }

    /// <summary>
    /// tower and pump are forwarded by value.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    PumpF(
    int device,
    int tower,
    int pump
    )
    {
      return this.VelvivelOEMApplication.Pump(device, tower, pump);
    }

    /// <summary>
    /// qry by value; response is the wrapper's buffer.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    QueryF(
    int device,
    string qry,
    ref string response
    )
    {
      return this.VelvivelOEMApplication.Query(device, qry, ref response);
    }

    /// <summary>
    /// Both query and response are the wrapper's buffers.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    QueryF(
    int device,
    ref string query,
    int querySize,
    ref string response,
    int responseSize
    )
    {
      return this.VelvivelOEMApplication.Query(device, ref query, querySize, ref response, responseSize);
    }

    /// <summary>
    /// code is RackCode's int buffer.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    RackCodeF(
    int device,
    ref int code
    )
    {
      return this.VelvivelOEMApplication.RackCode(device, ref code);
    }

    /// <summary>
    /// position is RackPos' int buffer.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    RackPosF(
    int device,
    int tower,
    ref int position
    )
    {
      return this.VelvivelOEMApplication.RackPos(device, tower, ref position);
    }

    /// <summary>
    /// Single-argument forward.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    RackResetF(
    int device
    )
    {
      return this.VelvivelOEMApplication.RackReset(device);
    }

    /// <summary>
    /// rackFullPath is the wrapper's buffer.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    RackWriteF(
    int device,
    ref string rackFullPath
    )
    {
      return this.VelvivelOEMApplication.RackWrite(device, ref rackFullPath);
    }

    /// <summary>
    /// mask and level are forwarded by value.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    SetDigitalOutputsF(
    int device,
    int mask,
    int level
    )
    {
      return this.VelvivelOEMApplication.SetDigitalOutputs(device, mask, level);
    }

    /// <summary>
    /// Returns nothing, so Shutdown has no result to pass on.
    /// </summary>
    private void
    ShutdownF()
    {
      this.VelvivelOEMApplication.Shutdown();
    }

    /// <summary>
    /// deviceState is StateOfDevice's buffer.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    StateOfDeviceF(
    int device,
    ref Velvivel.IC.OEMInterface.DeviceState deviceState
    )
    {
      return this.VelvivelOEMApplication.StateOfDevice(device, ref deviceState);
    }

    /// <summary>
    /// state is Status' bool buffer.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    StatusF(
    int device,
    ref bool state
    )
    {
      return this.VelvivelOEMApplication.Status(device, ref state);
    }

    /// <summary>
    /// speed is forwarded by value.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    StirrerF(
    int device,
    int speed
    )
    {
      return this.VelvivelOEMApplication.Stirrer(device, speed);
    }

    /// <summary>
    /// tower and stirringRate are forwarded by value.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    StirTowerF(
    int device,
    int tower,
    int stirringRate
    )
    {
      return this.VelvivelOEMApplication.StirTower(device, tower, stirringRate);
    }

    /// <summary>
    /// Single-argument forward.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    StopDeviceF(
    int device
    )
    {
      return this.VelvivelOEMApplication.StopDevice(device);
    }

    /// <summary>
    /// angle is SwingAngle's float buffer.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    SwingAngleF(
    int device,
    int tower,
    ref float angle
    )
    {
      return this.VelvivelOEMApplication.SwingAngle(device, tower, ref angle);
    }

    /// <summary>
    /// angle and swingRate are forwarded by value.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    SwingF(
    int device,
    int tower,
    float angle,
    int swingRate
    )
    {
      return this.VelvivelOEMApplication.Swing(device, tower, angle, swingRate);
    }

    /// <summary>
    /// tower and valve are forwarded by value.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    ValveF(
    int device,
    int tower,
    int valve
    )
    {
      return this.VelvivelOEMApplication.Valve(device, tower, valve);
    }

    /// <summary>
    /// volume is Volume's float buffer.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    VolumeF(
    int device,
    ref float volume
    )
    {
      return this.VelvivelOEMApplication.Volume(device, ref volume);
    }

    /// <summary>
    /// revRate is forwarded by value.
    /// </summary>
    private Velvivel.IC.OEMInterface.ReturnState
    ZeroAdjustF(
    int device,
    float revRate
    )
    {
      return this.VelvivelOEMApplication.ZeroAdjust(device, revRate);
    }
  }
}
