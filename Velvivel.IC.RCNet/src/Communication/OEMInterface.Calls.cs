/*
 * Wraps a device-control object built from a configuration string so that every public method
 * except Dispose runs its call through ExecuteAction. ExecuteAction holds one shared lock while
 * the call runs and gives up after 60 seconds. Each wrapper logs the call name inside a lambda and
 * invokes the matching private F method. When the lock cannot be taken, typed wrappers return
 * ReturnState.Error, false or 0. A lambda cannot capture ref parameters, so every ref argument is
 * copied into a local first and copied back only after a successful run. Exceptions from the
 * device object are not caught here; they leave ExecuteAction after the lock has been released.
 */
namespace Velvivel.IC.RCNet.Communication
{
  using System;
  using System.Threading;

  public partial class OEMInterface : IDisposable
  {
    /// <summary>
    /// A safety timeout for the action lock case.
    /// </summary>
    private const int LockTimeoutInSeconds = 60;

    /// <summary>
    /// Gets a token for lock of called methods.
    /// </summary>
    private object ExecuteActionLock { get; } = new object();

    /// <summary>
    /// Initializes a new instance of the <see cref="OEMInterface"/> class.
    /// </summary>
    public OEMInterface(string configuration)
    {
      // Only the application object is created here. No lock is needed because no other thread can
      // reach the instance before the constructor returns. InitVelvivelOEMInterface stays a
      // separate public call that the constructor does not make.
      this.VelvivelOEMApplication = new Velvivel.IC.OEMInterface.CVelvivelOEMApplication(configuration);
    }

    /// <summary>
    /// One instance shared by every wrapper through its F method. The private setter is used only
    /// by the constructor and by Dispose, which sets it to null.
    /// </summary>
    private Velvivel.IC.OEMInterface.CVelvivelOEMApplication VelvivelOEMApplication { get; set; }

    /// <summary>
    /// Executes the lock code over all kind of com calls.
    /// </summary>
    /// <remarks>
    /// Internal exceptions are thrown.
    /// </remarks>
    /// <param name="action">Code block with the call.</param>
    /// <returns><c>true</c> if the code was executed; false otherwise.</returns>
    private bool ExecuteAction(Action action)
    {
      // Stays false unless the action returned normally. If the action throws, this assignment is
      // skipped and the exception propagates instead of a false result.
      var executed = false;

      // Converted once per call. A caller queued behind a long device operation on another thread
      // waits at most this long before the wrapper reports failure.
      var timeOut = TimeSpan.FromSeconds(LockTimeoutInSeconds);

      // Must start false. TryEnter sets it to true only when the lock is acquired, and the finally
      // block reads it to decide whether Exit may be called.
      var took = false;

      // With the ref-bool overload of TryEnter, took reflects whether the lock was acquired even
      // if an exception interrupts the call. The finally block therefore never exits a lock this
      // thread does not hold.
      try
      {
        // lock
        Monitor.TryEnter(this.ExecuteActionLock, timeOut, ref took);

        // was locked?
        if (took)
        {
          // yes: execute
          action.Invoke();

          // set flag
          executed = true;
        }
      }
      finally
      {
        // unlock?
        if (took)
        {
          // Runs once per successful TryEnter. Monitor is reentrant, so a wrapper called from
          // inside an action on the same thread enters at once, and each level releases only its
          // own entry.
          Monitor.Exit(this.ExecuteActionLock);
        }
      }

      // Example: another thread holds the lock for the full 60 seconds. took stays false, the
      // action never runs and false comes back, so the wrapper returns its failure value without
      // touching the device object.
      return executed;
    }

    /// <summary>
    /// Forwards device and direction while holding the lock. A lock timeout yields
    /// ReturnState.Error with no separate signal, so the caller sees the same value either way.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    Adjust(
    int device,
    Velvivel.IC.OEMInterface.Direction direction
    )
    {
      // Initialised because the compiler cannot know that the lambda ran, and retVal must be
      // definitely assigned before the final return reads it.
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      // The lambda captures retVal as a shared variable, so the value assigned inside it is
      // visible here once ExecuteAction returns true.
      if (!ExecuteAction(() => {
        // Logging sits inside the lambda, so a call that times out on the lock leaves no log
        // entry, and the log order matches the order in which calls held the lock.
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"Adjust");
        retVal = this.AdjustF(device, direction);
      }))
      {
        // Reached only on lock timeout. An exception thrown by AdjustF skips this and passes
        // straight to the caller.
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      return retVal;
    }

    /// <summary>
    /// Returns a plain bool, so a lock timeout and a rejected device number both come back as
    /// false.
    /// </summary>
    public bool CheckValidDeviceNumber(int gn)
    {
      bool retVal = false;

      // success is false only when the lock was not taken within the timeout.
      bool success = ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"CheckValidDeviceNumber");
        retVal = this.CheckValidDeviceNumberF(gn);
      });

      // The non-short-circuit & on two bools is true only when the lock was taken and the device
      // object accepted gn. A timeout gives false & false = false; a taken lock with a rejected
      // number gives true & false = false.
      return (success & retVal);
    }

    /// <summary>
    /// Same shape as CheckValidDeviceNumber. retVal starts false, so a timeout also reports dn as
    /// invalid.
    /// </summary>
    public bool CheckValidSubDeviceNumber(int dn)
    {
      bool retVal = false;

      bool success = ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"CheckValidSubDeviceNumber");
        retVal = this.CheckValidSubDeviceNumberF(dn);
      });

      return (success & retVal);
    }

    /// <summary>
    /// Holding the lock means no other wrapper call on this instance can run between the start and
    /// end of the clear.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    ClearErrorStack(
    int device
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"ClearErrorStack");
        retVal = this.ClearErrorStackF(device);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      return retVal;
    }

    /// <summary>
    /// position is both sent and received. On timeout the early return skips the copy-back, so the
    /// caller's variable keeps its input. Example: 3 goes in, the lock times out, Error comes back
    /// and position is still 3.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    CockPos(
    int device,
    ref int position
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      /// ref param1
      var position_buffer = position;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"CockPos");
        // The local buffer goes by ref instead of position, because C# forbids using a ref
        // parameter inside a lambda.
        retVal = this.CockPosF(device, ref position_buffer);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      /// ref return
      position = position_buffer;

      // At this point position already holds whatever CockPosF wrote into the buffer.
      return retVal;
    }

    /// <summary>
    /// The path string round-trips through a local buffer. Whatever ConfigLogF leaves in the buffer
    /// replaces the caller's string only after a successful run.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    ConfigLog(
    int device,
    ref string configFullPath
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      /// ref param1
      var configFullPath_buffer = configFullPath;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"ConfigLog");
        // No null or empty check is made on the path; it is passed to the device object as given.
        retVal = this.ConfigLogF(device, ref configFullPath_buffer);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      /// ref return
      configFullPath = configFullPath_buffer;

      return retVal;
    }

    /// <summary>
    /// Same round-trip as ConfigLog. On timeout the caller's configFullPath stays unchanged and
    /// Error is returned.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    ConfigRead(
    int device,
    ref string configFullPath
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      /// ref param1
      var configFullPath_buffer = configFullPath;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"ConfigRead");
        retVal = this.ConfigReadF(device, ref configFullPath_buffer);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      /// ref return
      configFullPath = configFullPath_buffer;

      return retVal;
    }

    /// <summary>
    /// Takes only the device number, so there is no buffer to copy; the result is the device
    /// object's ReturnState or Error on timeout.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    ConfigReadWrite(
    int device
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"ConfigReadWrite");
        retVal = this.ConfigReadWriteF(device);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      return retVal;
    }

    /// <summary>
    /// The path is passed by ref through a buffer, so any value ConfigWriteF writes back reaches
    /// the caller after a successful run.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    ConfigWrite(
    int device,
    ref string configFullPath
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      /// ref param1
      var configFullPath_buffer = configFullPath;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"ConfigWrite");
        retVal = this.ConfigWriteF(device, ref configFullPath_buffer);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      /// ref return
      configFullPath = configFullPath_buffer;

      return retVal;
    }

    /// <summary>
    /// configXML is copied out before the lock and back in after it. If ConfigXMLReadF throws, the
    /// caller's string is left as it was.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    ConfigXMLRead(
    int device,
    ref string configXML
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      /// ref param1
      var configXML_buffer = configXML;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"ConfigXMLRead");
        retVal = this.ConfigXMLReadF(device, ref configXML_buffer);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      /// ref return
      configXML = configXML_buffer;

      return retVal;
    }

    /// <summary>
    /// Like ConfigXMLRead, but with ConfigXMLWriteF. The XML text still round-trips by ref, so the
    /// caller sees any change made to it.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    ConfigXMLWrite(
    int device,
    ref string configXML
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      /// ref param1
      var configXML_buffer = configXML;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"ConfigXMLWrite");
        retVal = this.ConfigXMLWriteF(device, ref configXML_buffer);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      /// ref return
      configXML = configXML_buffer;

      return retVal;
    }

    /// <summary>
    /// A single-argument call under the lock; timeout yields Error.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    Continue(
    int device
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"Continue");
        retVal = this.ContinueF(device);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      return retVal;
    }

    /// <summary>
    /// Runs under the same lock as every other call. A Disconnect therefore waits for any call
    /// already in progress on this instance to finish.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    Disconnect(
    int device
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"Disconnect");
        retVal = this.DisconnectF(device);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      return retVal;
    }

    /// <summary>
    /// Drops the reference to the application object. It takes no lock and does not call Shutdown,
    /// so the device object gets no notice from this method.
    /// </summary>
    public void Dispose()
    {
      try
      {
        // Setting this to null makes any later wrapper call fail inside its F method when it
        // dereferences the property.
        this.VelvivelOEMApplication = null;
      }
      catch (Exception ex)
      {
        // Any exception is logged at level 1 through LogErrorFormat instead of being rethrown.
        Velvivel.IC.RCNet.Helper.Debug.LogErrorFormat(1, "{0}", ex);
      }
    }

    /// <summary>
    /// port, move and notOver are forwarded unchanged; the wrapper checks none of them.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    DU_Cock(
    int device,
    int port,
    Velvivel.IC.OEMInterface.CockMove move,
    int notOver
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"DU_Cock");
        retVal = this.DU_CockF(device, port, move, notOver);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      return retVal;
    }

    public Velvivel.IC.OEMInterface.ReturnState
    DU_Empty(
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
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"DU_Empty");
        // All nine values after device are passed in declared order. Swapping two of the same
        // type, such as inRate and outRate, still compiles, so argument order matters when
        // changing this call.
        retVal = this.DU_EmptyF(device, inPort, inVolume, inRate, outPort, outVolume, outRate, specPort, specVolume, specRate);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      return retVal;
    }

    /// <summary>
    /// port and revRate are forwarded unchanged; timeout yields Error.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    DU_Exchange(
    int device,
    int port,
    float revRate
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"DU_Exchange");
        retVal = this.DU_ExchangeF(device, port, revRate);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      return retVal;
    }

    /// <summary>
    /// Same argument shape as DU_Exchange, forwarded to DU_FillF.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    DU_Fill(
    int device,
    int port,
    float revRate
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"DU_Fill");
        retVal = this.DU_FillF(device, port, revRate);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      return retVal;
    }

    /// <summary>
    /// Six values are forwarded unchanged, including a Direction enum; no validation of volume or
    /// rates happens here.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    DU_MakeStep(
    int device,
    int fillPort,
    float volume,
    Velvivel.IC.OEMInterface.Direction direction,
    float fwdRate,
    float revRate
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"DU_MakeStep");
        retVal = this.DU_MakeStepF(device, fillPort, volume, direction, fwdRate, revRate);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      return retVal;
    }

    /// <summary>
    /// Same ten-argument shape as DU_Empty, with the same need to keep the argument order aligned
    /// with DU_PrepF.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    DU_Prep(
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
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"DU_Prep");
        retVal = this.DU_PrepF(device, inPort, inVolume, inRate, outPort, outVolume, outRate, specPort, specVolume, specRate);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      return retVal;
    }

    /// <summary>
    /// Only fwdRate accompanies the device number.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    DU_ToEnd(
    int device,
    float fwdRate
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"DU_ToEnd");
        retVal = this.DU_ToEndF(device, fwdRate);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      return retVal;
    }

    /// <summary>
    /// Three float outputs travel through separate buffers. All three are copied back together
    /// after success, so the caller never sees one updated without the others from this call.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    GetCurMeasVal(
    int device,
    ref float time,
    ref float measVal,
    ref float temp
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      /// ref param1
      var time_buffer = time;

      /// ref param2
      var measVal_buffer = measVal;

      /// ref param3
      var temp_buffer = temp;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"GetCurMeasVal");
        retVal = this.GetCurMeasValF(device, ref time_buffer, ref measVal_buffer, ref temp_buffer);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      /// ref return
      time = time_buffer;
      // The copy-back order has no effect on the result, since each buffer belongs to a different
      // caller variable.
      measVal = measVal_buffer;
      temp = temp_buffer;

      return retVal;
    }

    /// <summary>
    /// volume is an int here, unlike the float used by Volume. It round-trips through a buffer and
    /// keeps its input on timeout.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    GetCylVolume(
    int device,
    ref int volume
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      /// ref param1
      var volume_buffer = volume;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"GetCylVolume");
        retVal = this.GetCylVolumeF(device, ref volume_buffer);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      /// ref return
      volume = volume_buffer;

      return retVal;
    }

    /// <summary>
    /// serialNumber is passed in and replaced only if the call ran. Example: a caller passing an
    /// empty string gets it back unchanged when the lock times out.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    GetDeviceSerialNumber(
    int device,
    ref string serialNumber
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      /// ref param1
      var serialNumber_buffer = serialNumber;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"GetDeviceSerialNumber");
        retVal = this.GetDeviceSerialNumberF(device, ref serialNumber_buffer);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      /// ref return
      serialNumber = serialNumber_buffer;

      return retVal;
    }

    /// <summary>
    /// Overload that also forwards serialBufSize unchanged. This wrapper does not compare that size
    /// with the string's length.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    GetDeviceSerialNumber(
    int device,
    ref string serialNumber,
    int serialBufSize
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      /// ref param1
      var serialNumber_buffer = serialNumber;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"GetDeviceSerialNumber");
        retVal = this.GetDeviceSerialNumberF(device, ref serialNumber_buffer, serialBufSize);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      /// ref return
      serialNumber = serialNumber_buffer;

      return retVal;
    }

    /// <summary>
    /// The type string round-trips through a buffer in the same way as the serial number.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    GetDeviceType(
    int device,
    ref string type
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      /// ref param1
      var type_buffer = type;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"GetDeviceType");
        retVal = this.GetDeviceTypeF(device, ref type_buffer);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      /// ref return
      type = type_buffer;

      return retVal;
    }

    /// <summary>
    /// The typeBufSize overload of GetDeviceType; the size goes through untouched.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    GetDeviceType(
    int device,
    ref string type,
    int typeBufSize
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      /// ref param1
      var type_buffer = type;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"GetDeviceType");
        retVal = this.GetDeviceTypeF(device, ref type_buffer, typeBufSize);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      /// ref return
      type = type_buffer;

      return retVal;
    }

    /// <summary>
    /// The bit map comes back as a string in bitMapString. The wrapper does not parse it.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    GetDigitalInputs(
    int device,
    ref string bitMapString
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      /// ref param1
      var bitMapString_buffer = bitMapString;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"GetDigitalInputs");
        retVal = this.GetDigitalInputsF(device, ref bitMapString_buffer);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      /// ref return
      bitMapString = bitMapString_buffer;

      return retVal;
    }

    /// <summary>
    /// The index overload. index is passed by value; only the bit map string round-trips.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    GetDigitalInputs(
    int device,
    int index,
    ref string bitMapString
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      /// ref param1
      var bitMapString_buffer = bitMapString;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"GetDigitalInputs");
        retVal = this.GetDigitalInputsF(device, index, ref bitMapString_buffer);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      /// ref return
      bitMapString = bitMapString_buffer;

      return retVal;
    }

    /// <summary>
    /// The size overload. bitMapStringSize goes through unchanged, after the ref string.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    GetDigitalInputs(
    int device,
    ref string bitMapString,
    int bitMapStringSize
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      /// ref param1
      var bitMapString_buffer = bitMapString;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"GetDigitalInputs");
        retVal = this.GetDigitalInputsF(device, ref bitMapString_buffer, bitMapStringSize);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      /// ref return
      bitMapString = bitMapString_buffer;

      return retVal;
    }

    /// <summary>
    /// Mirrors the index overload of GetDigitalInputs, but for outputs.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    GetDigitalOutputs(
    int device,
    int index,
    ref string bitMapString
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      /// ref param1
      var bitMapString_buffer = bitMapString;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"GetDigitalOutputs");
        retVal = this.GetDigitalOutputsF(device, index, ref bitMapString_buffer);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      /// ref return
      bitMapString = bitMapString_buffer;

      return retVal;
    }

    /// <summary>
    /// errorNumber selects what is read and is passed by value. errorCode round-trips and keeps its
    /// input on timeout.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    GetGeneralError(
    int device,
    int errorNumber,
    ref string errorCode
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      /// ref param1
      var errorCode_buffer = errorCode;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"GetGeneralError");
        retVal = this.GetGeneralErrorF(device, errorNumber, ref errorCode_buffer);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      /// ref return
      errorCode = errorCode_buffer;

      return retVal;
    }

    /// <summary>
    /// Adds errorBufSize, forwarded unchanged.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    GetGeneralError(
    int device,
    int errorNumber,
    ref string errorCode,
    int errorBufSize
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      /// ref param1
      var errorCode_buffer = errorCode;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"GetGeneralError");
        retVal = this.GetGeneralErrorF(device, errorNumber, ref errorCode_buffer, errorBufSize);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      /// ref return
      errorCode = errorCode_buffer;

      return retVal;
    }

    /// <summary>
    /// Six outputs, including the bool tempMeasured, each get their own buffer. All six are written
    /// back only after a successful run, so a timeout or exception leaves every caller variable as
    /// passed.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    GetMeasResults(
    int device,
    ref float time,
    ref bool tempMeasured,
    ref float tempInit,
    ref float tempFinal,
    ref float measInit,
    ref float measFinal
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      /// ref param1
      var time_buffer = time;

      /// ref param2
      var tempMeasured_buffer = tempMeasured;

      /// ref param3
      var tempInit_buffer = tempInit;

      /// ref param4
      var tempFinal_buffer = tempFinal;

      /// ref param5
      var measInit_buffer = measInit;

      /// ref param6
      var measFinal_buffer = measFinal;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"GetMeasResults");
        retVal = this.GetMeasResultsF(device, ref time_buffer, ref tempMeasured_buffer, ref tempInit_buffer, ref tempFinal_buffer, ref measInit_buffer, ref measFinal_buffer);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      /// ref return
      time = time_buffer;
      // The remaining five outputs are copied in the same order as they are declared.
      tempMeasured = tempMeasured_buffer;
      tempInit = tempInit_buffer;
      tempFinal = tempFinal_buffer;
      measInit = measInit_buffer;
      measFinal = measFinal_buffer;

      return retVal;
    }

    /// <summary>
    /// The only wrapper with no device argument. A lock timeout returns 0, the same value as a
    /// reported count of zero devices.
    /// </summary>
    public int
    GetNumberOfDevices()
    {
      // 0 is the failure value, not ReturnState.Error, because the result is a plain int.
      int retVal = 0;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"GetNumberOfDevices");
        retVal = this.GetNumberOfDevicesF();
      }))
      {
        return 0;
      }

      return retVal;
    }

    /// <summary>
    /// The version string round-trips through a buffer like the other string getters.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    GetProgramVersion(
    int device,
    ref string programVersion
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      /// ref param1
      var programVersion_buffer = programVersion;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"GetProgramVersion");
        retVal = this.GetProgramVersionF(device, ref programVersion_buffer);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      /// ref return
      programVersion = programVersion_buffer;

      return retVal;
    }

    /// <summary>
    /// Adds progVerBufSize, forwarded unchanged.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    GetProgramVersion(
    int device,
    ref string programVersion,
    int progVerBufSize
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      /// ref param1
      var programVersion_buffer = programVersion;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"GetProgramVersion");
        retVal = this.GetProgramVersionF(device, ref programVersion_buffer, progVerBufSize);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      /// ref return
      programVersion = programVersion_buffer;

      return retVal;
    }

    /// <summary>
    /// Same shape as GetGeneralError, routed to GetSpecificErrorF.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    GetSpecificError(
    int device,
    int errorNumber,
    ref string errorCode
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      /// ref param1
      var errorCode_buffer = errorCode;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"GetSpecificError");
        retVal = this.GetSpecificErrorF(device, errorNumber, ref errorCode_buffer);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      /// ref return
      errorCode = errorCode_buffer;

      return retVal;
    }

    /// <summary>
    /// Adds errorBufSize, forwarded unchanged.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    GetSpecificError(
    int device,
    int errorNumber,
    ref string errorCode,
    int errorBufSize
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      /// ref param1
      var errorCode_buffer = errorCode;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"GetSpecificError");
        retVal = this.GetSpecificErrorF(device, errorNumber, ref errorCode_buffer, errorBufSize);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      /// ref return
      errorCode = errorCode_buffer;

      return retVal;
    }

    /// <summary>
    /// stopType is an int round-tripped through a buffer; it keeps its input value on timeout.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    GetStopType(
    int device,
    ref int stopType
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      /// ref param1
      var stopType_buffer = stopType;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"GetStopType");
        retVal = this.GetStopTypeF(device, ref stopType_buffer);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      /// ref return
      stopType = stopType_buffer;

      return retVal;
    }

    /// <summary>
    /// position and rate are forwarded by value; nothing is returned through arguments.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    GoPos(
    int device,
    int position,
    float rate
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"GoPos");
        retVal = this.GoPosF(device, position, rate);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      return retVal;
    }

    /// <summary>
    /// Holding the lock means this waits behind any call already running on this instance, for up
    /// to 60 seconds.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    Hold(
    int device
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"Hold");
        retVal = this.HoldF(device);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      return retVal;
    }

    /// <summary>
    /// The explicit success check gives the same result as the success &amp; retVal form used by
    /// the CheckValid wrappers: false on timeout, otherwise the device object's answer.
    /// </summary>
    public bool InitVelvivelOEMInterface()
    {
      bool retVal = false;

      bool success = ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"InitVelvivelOEMInterface");
        retVal = this.InitVelvivelOEMInterfaceF();
      });

      if (!success)
      {
        return false;
      }

      return retVal;
    }

    /// <summary>
    /// A single device argument under the lock; timeout yields Error.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    InitPos(
    int device
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"InitPos");
        retVal = this.InitPosF(device);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      return retVal;
    }

    /// <summary>
    /// state is an int forwarded unchanged.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    Inject(
    int device,
    int state
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"Inject");
        retVal = this.InjectF(device, state);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      return retVal;
    }

    /// <summary>
    /// Gn is forwarded as is. Timeout yields 0, so a mapped value of 0 and a lock timeout look the
    /// same.
    /// </summary>
    public int
    Interfacemap(
    int Gn
    )
    {
      int retVal = 0;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"Interfacemap");
        retVal = this.InterfacemapF(Gn);
      }))
      {
        return 0;
      }

      return retVal;
    }

    /// <summary>
    /// position is a float here and liftrate an int, both forwarded unchanged.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    Lift(
    int device,
    int tower,
    float position,
    int liftrate
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"Lift");
        retVal = this.LiftF(device, tower, position, liftrate);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      return retVal;
    }

    /// <summary>
    /// The float position round-trips through a buffer and keeps its input on timeout.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    LiftPos(
    int device,
    int tower,
    ref float position
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      /// ref param1
      var position_buffer = position;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"LiftPos");
        retVal = this.LiftPosF(device, tower, ref position_buffer);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      /// ref return
      position = position_buffer;

      return retVal;
    }

    /// <summary>
    /// Ten values, including the bool useDinCoeff, are forwarded in declared order. Several
    /// adjacent floats share a type, so the order must stay aligned with MeasCondF.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    MeasCond(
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
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"MeasCond");
        retVal = this.MeasCondF(device, drift, minTime, maxTime, stopMeas, temp, cellConst, referenceTemp, useDinCoeff, alphaTC);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      return retVal;
    }

    /// <summary>
    /// drift, minTime, maxTime and stopMeas lead every Meas wrapper in this order. Here ipol and
    /// temp follow.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    MeasIpol(
    int device,
    float drift,
    int minTime,
    int maxTime,
    float stopMeas,
    int ipol,
    float temp
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"MeasIpol");
        retVal = this.MeasIpolF(device, drift, minTime, maxTime, stopMeas, ipol, temp);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      return retVal;
    }

    /// <summary>
    /// Adds pHas, slope and temp after the common four measurement values.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    MeasPh(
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
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"MeasPh");
        retVal = this.MeasPhF(device, drift, minTime, maxTime, stopMeas, pHas, slope, temp);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      return retVal;
    }

    /// <summary>
    /// Only the common four measurement values follow the device number.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    MeasT(
    int device,
    float drift,
    int minTime,
    int maxTime,
    float stopMeas
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"MeasT");
        retVal = this.MeasTF(device, drift, minTime, maxTime, stopMeas);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      return retVal;
    }

    /// <summary>
    /// The common four, plus temp.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    MeasU(
    int device,
    float drift,
    int minTime,
    int maxTime,
    float stopMeas,
    float temp
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"MeasU");
        retVal = this.MeasUF(device, drift, minTime, maxTime, stopMeas, temp);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      return retVal;
    }

    /// <summary>
    /// The common four, then upol and temp, mirroring MeasIpol.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    MeasUpol(
    int device,
    float drift,
    int minTime,
    int maxTime,
    float stopMeas,
    int upol,
    float temp
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"MeasUpol");
        retVal = this.MeasUpolF(device, drift, minTime, maxTime, stopMeas, upol, temp);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      return retVal;
    }

    /// <summary>
    /// Five int values follow device. direction is a plain int here, not the Direction enum used by
    /// Adjust and DU_MakeStep.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    Move(
    int device,
    int tower,
    int position,
    int shiftRate,
    int direction,
    int swingRate
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"Move");
        retVal = this.MoveF(device, tower, position, shiftRate, direction, swingRate);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      return retVal;
    }

    /// <summary>
    /// speed is forwarded unchanged.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    PerPump(
    int device,
    int speed
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"PerPump");
        retVal = this.PerPumpF(device, speed);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      return retVal;
    }

    /// <summary>
    /// The int position round-trips through a buffer, as in CockPos.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    PistonPos(
    int device,
    ref int position
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      /// ref param1
      var position_buffer = position;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"PistonPos");
        retVal = this.PistonPosF(device, ref position_buffer);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      /// ref return
      position = position_buffer;

      return retVal;
    }

    /// <summary>
    /// tower and pump are forwarded unchanged.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    Pump(
    int device,
    int tower,
    int pump
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"Pump");
        retVal = this.PumpF(device, tower, pump);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      return retVal;
    }

    /// <summary>
    /// qry is passed by value and is not copied back. Only response round-trips through a buffer.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    Query(
    int device,
    string qry,
    ref string response
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      /// ref param2
      var response_buffer = response;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"Query");
        retVal = this.QueryF(device, qry, ref response_buffer);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      /// ref return
      response = response_buffer;

      return retVal;
    }

    /// <summary>
    /// Both query and response are ref here, so any change the device object makes to query is
    /// returned to the caller too. The two sizes are passed by value.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    Query(
    int device,
    ref string query,
    int querySize,
    ref string response,
    int responseSize
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      /// ref param1
      var query_buffer = query;

      /// ref param3
      var response_buffer = response;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"Query");
        retVal = this.QueryF(device, ref query_buffer, querySize, ref response_buffer, responseSize);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      /// ref return
      query = query_buffer;
      // Both copies happen only after a successful run, so on timeout neither caller string
      // changes.
      response = response_buffer;

      return retVal;
    }

    /// <summary>
    /// code round-trips through an int buffer.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    RackCode(
    int device,
    ref int code
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      /// ref param1
      var code_buffer = code;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"RackCode");
        retVal = this.RackCodeF(device, ref code_buffer);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      /// ref return
      code = code_buffer;

      return retVal;
    }

    /// <summary>
    /// tower is passed by value; the int position round-trips.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    RackPos(
    int device,
    int tower,
    ref int position
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      /// ref param1
      var position_buffer = position;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"RackPos");
        retVal = this.RackPosF(device, tower, ref position_buffer);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      /// ref return
      position = position_buffer;

      return retVal;
    }

    /// <summary>
    /// A single device argument under the lock; timeout yields Error.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    RackReset(
    int device
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"RackReset");
        retVal = this.RackResetF(device);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      return retVal;
    }

    /// <summary>
    /// rackFullPath round-trips through a buffer like the config paths.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    RackWrite(
    int device,
    ref string rackFullPath
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      /// ref param1
      var rackFullPath_buffer = rackFullPath;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"RackWrite");
        retVal = this.RackWriteF(device, ref rackFullPath_buffer);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      /// ref return
      rackFullPath = rackFullPath_buffer;

      return retVal;
    }

    /// <summary>
    /// mask and level are forwarded unchanged. The wrapper does no bit manipulation of its own.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    SetDigitalOutputs(
    int device,
    int mask,
    int level
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"SetDigitalOutputs");
        retVal = this.SetDigitalOutputsF(device, mask, level);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      return retVal;
    }

    /// <summary>
    /// Returns nothing. When the lock is not taken within the timeout, ShutdownF is not called and
    /// the method returns normally; exceptions from ShutdownF still propagate.
    /// </summary>
    public void Shutdown()
    {
      ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"Shutdown");
        this.ShutdownF();
      });
    }

    /// <summary>
    /// The DeviceState value round-trips through a buffer and is replaced only after a successful
    /// run.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    StateOfDevice(
    int device,
    ref Velvivel.IC.OEMInterface.DeviceState deviceState
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      /// ref param1
      var deviceState_buffer = deviceState;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"StateOfDevice");
        retVal = this.StateOfDeviceF(device, ref deviceState_buffer);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      /// ref return
      deviceState = deviceState_buffer;

      return retVal;
    }

    /// <summary>
    /// state is a bool output. On timeout it keeps whatever the caller passed, so callers should
    /// check the ReturnState before reading it.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    Status(
    int device,
    ref bool state
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      /// ref param1
      var state_buffer = state;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"Status");
        retVal = this.StatusF(device, ref state_buffer);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      /// ref return
      state = state_buffer;

      return retVal;
    }

    /// <summary>
    /// speed is forwarded unchanged.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    Stirrer(
    int device,
    int speed
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"Stirrer");
        retVal = this.StirrerF(device, speed);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      return retVal;
    }

    /// <summary>
    /// tower and stirringRate are forwarded unchanged.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    StirTower(
    int device,
    int tower,
    int stirringRate
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"StirTower");
        retVal = this.StirTowerF(device, tower, stirringRate);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      return retVal;
    }

    /// <summary>
    /// Takes the same lock as every other call, so a stop request waits behind a running call on
    /// this instance.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    StopDevice(
    int device
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"StopDevice");
        retVal = this.StopDeviceF(device);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      return retVal;
    }

    /// <summary>
    /// angle is a float and swingRate an int, both forwarded by value.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    Swing(
    int device,
    int tower,
    float angle,
    int swingRate
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"Swing");
        retVal = this.SwingF(device, tower, angle, swingRate);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      return retVal;
    }

    /// <summary>
    /// The float angle round-trips through a buffer and keeps its input on timeout.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    SwingAngle(
    int device,
    int tower,
    ref float angle
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      /// ref param2
      var angle_buffer = angle;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"SwingAngle");
        retVal = this.SwingAngleF(device, tower, ref angle_buffer);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      /// ref return
      angle = angle_buffer;

      return retVal;
    }

    /// <summary>
    /// tower and valve are forwarded unchanged.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    Valve(
    int device,
    int tower,
    int valve
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"Valve");
        retVal = this.ValveF(device, tower, valve);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      return retVal;
    }

    /// <summary>
    /// The float volume round-trips through a buffer. GetCylVolume uses an int for its volume
    /// instead.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    Volume(
    int device,
    ref float volume
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      /// ref param1
      var volume_buffer = volume;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"Volume");
        retVal = this.VolumeF(device, ref volume_buffer);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      /// ref return
      volume = volume_buffer;

      return retVal;
    }

    /// <summary>
    /// revRate is forwarded unchanged; timeout yields Error.
    /// </summary>
    public Velvivel.IC.OEMInterface.ReturnState
    ZeroAdjust(
    int device,
    float revRate
    )
    {
      var retVal = Velvivel.IC.OEMInterface.ReturnState.Error;

      if (!ExecuteAction(() => {
        Velvivel.IC.RCNet.Helper.Debug.Log(1,"ZeroAdjust");
        retVal = this.ZeroAdjustF(device, revRate);
      }))
      {
        return Velvivel.IC.OEMInterface.ReturnState.Error;
      }

      return retVal;
    }
  }
}
