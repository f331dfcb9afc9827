/*
 * Serializes PFC exchanges with a device over a stream. Command and Request take a shared lock and
 * hand the PFC to the CommStateContext built in the constructor, then read an acknowledgement or a
 * reply PFC. WritePfc, ReadByte and RecreateBaseStream are the internal stream operations. Command
 * lets most failures propagate, while Request logs them and returns a placeholder. WritePfc
 * applies a PFC's own read timeout and undoes it later.
 */
using System;
using System.IO;
using System.Threading;


namespace IC.SampleCenter.SparkClasses
{
  /// <summary>
  ///   Controlls the Comm-Context and provides an interface to use the Comm-States
  /// </summary>
  public class PfcAccessor
  {
    #region Constants

    public const int MaxRetries = 5;
    /// <summary>
    /// The comm states pass this to Thread.Sleep, so 750 milliseconds pass between a failed reply
    /// and the resend.
    /// </summary>
    public const int RetryDelay = 750;
    public const int SleeptimeAfterBaudrateChange = 1000;

    #endregion Constants

    #region Attributes

    public Action<string> PublishLog;
    private readonly CommStateContext context;
    /// <summary>
    /// This is five seconds, the time Command and Request wait for syncAccessMonitor before
    /// throwing TimeoutException.
    /// </summary>
    private readonly TimeSpan communicationTimeout = new TimeSpan( 0, 0, 5 );
    private Pfc lastWrittenPfc;
    private Stream stream;
    /// <summary>
    /// Holds the stream's own ReadTimeout while a PFC-specific timeout is active; null means
    /// nothing needs restoring.
    /// </summary>
    private int? baseReadTimeout;

    private readonly object syncAccessMonitor = new object();
    private readonly object syncLastWrittenPfc = new object();

    #endregion Attributes

    #region Delegates

    public delegate Stream DelReOpenSerialStream( CommunicationMode mode );

    public delegate Stream RecreateBaseStreamEvent();

    #endregion Delegates

    #region Constructors

    internal PfcAccessor( Stream aStream )
    {
      stream = aStream;
      context = new CommStateContext( this );
    }

    #endregion Constructors

    #region Properties

    public event ScConnectionChangedHandler ConnectionChanged;
    public event RecreateBaseStreamEvent OnRecreateBaseStream;

    public Stream BaseStream
    {
      get { return stream; }
      set { stream = value; }
    }

    /// <summary>
    /// PFC that was written last.
    /// </summary>
    public Pfc LastWrittenPfc
    {
      get
      {
        Pfc pfc;
        lock ( syncLastWrittenPfc )
        {
          pfc = lastWrittenPfc;
        }

        return pfc;
      }
    }

    #endregion Properties

    #region Methods

    /// <summary>
    ///   resets the context, so it counts as if no PFC has yet been received
    /// </summary>
    public void Reset()
    { context.Reset(); }

    /// <summary>
    ///   Command to send the PFC
    /// </summary>
    /// <param name="aPfc"></param>
    internal void Command( Pfc aPfc )
    {
      bool entered = false;
      try
      {
        // The ref flag records whether the lock was actually taken, so finally calls Exit only
        // when it was, since Exit without ownership throws.
        Monitor.TryEnter( syncAccessMonitor, communicationTimeout, ref entered );
        if ( !entered )
        { throw new TimeoutException(); }

        context.SendPfc( aPfc );
        context.ReadAck();
      }
      catch ( Nack0ReceivedException e )
      { Debug.GetInstance().LogError( 1, e.Message ); }
      finally
      {
        if ( entered )
        { Monitor.Exit( syncAccessMonitor ); }
      }
    }

    internal int ReadByte()
    { return stream.ReadByte(); }

    internal void RecreateBaseStream()
    {
      if ( OnRecreateBaseStream != null )
      {
        // With several handlers subscribed, the stream returned by the last one invoked is kept.
        stream = OnRecreateBaseStream();
      }
    }

    /// <summary>
    ///   Request sended by pfc-object
    /// </summary>
    /// <param name="aPfc"></param>
    /// <returns></returns>
    internal Pfc Request( Pfc aPfc )
    {
      // This placeholder is returned when anything fails, including a lock timeout, because every
      // exception is caught and logged below.
      Pfc result = new Pfc( 0, 1, 0, 0 );
      try
      {
        bool entered = false;
        try
        {
          Monitor.TryEnter( syncAccessMonitor, communicationTimeout, ref entered );
          if ( !entered )
          { throw new TimeoutException(); }
          
          context.SendPfc( aPfc );
          // The clone makes the returned PFC independent of the object that ReadPfc hands back.
          result = context.ReadPfc().Clone();
        }
        finally
        {
          if ( entered )
          { Monitor.Exit( syncAccessMonitor ); }
        }
      }

      catch ( NotRespondingException e )
      {
        // A NotRespondingException is the one failure that also notifies ConnectionChanged
        // subscribers.
        RaiseConnectionChanged( Reason.DeviceNotResponding, this );
        Debug.GetInstance().LogError( 1, e.Message );
      }

      catch ( Exception e )
      { Debug.GetInstance().LogError( 1, e.Message ); }

      return result;
    }

    internal void WritePfc( Pfc aPfc )
    {
      byte[] sendBytes = aPfc.ToByteArrayForComm();
      if (stream != null)
      {
        // Only positive values change the read timeout. Later PFCs without their own value get
        // the base timeout back.
        if ( aPfc.DifferentTimeOut > 0 )
        {
          // The base value is saved only once, so consecutive PFCs with their own timeouts still
          // restore the original. For example, a base of 2000 followed by 10000 and then 8000, and
          // then a PFC with -1, brings back 2000.
          if ( !baseReadTimeout.HasValue )
          { baseReadTimeout = stream.ReadTimeout; }
          stream.ReadTimeout = aPfc.DifferentTimeOut;
        }
        else if ( baseReadTimeout.HasValue )
        {
          stream.ReadTimeout = baseReadTimeout.Value;
          baseReadTimeout = null;
        }
        stream.Write( sendBytes, 0, sendBytes.Length );
        // A copy is stored so that later changes to the caller's PFC do not alter LastWrittenPfc.
        lastWrittenPfc = aPfc.Clone();
      }
      else
      {
        Debug.GetInstance()
             .LogError( 1,
                        "Communication stream instance not available when sending Pfc: " +
                        ( aPfc.IsHex ? aPfc.ToString( "x" ) : aPfc.ToString() ) );
        throw new InvalidOperationException( "Communication stream instance not available." );
      }
    }

    private void RaiseConnectionChanged( Reason reason, object sender )
    {
      ScConnectionChangedEventArgs args = new ScConnectionChangedEventArgs
                                            { Reason = reason, Sender = sender };
      ConnectionChanged?.Invoke( args );
    }

    #endregion Methods
  } // endclass
} // endnamespace
