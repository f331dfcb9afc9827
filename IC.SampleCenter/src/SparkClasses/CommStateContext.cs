using System;
using System.IO;


namespace IC.SampleCenter.SparkClasses
{
  /// <summary>
  ///   Runs the comm states of one <see cref="PfcAccessor"/>: it sends a PFC, then feeds the bytes
  ///   read back to the current state until that state counts as completed.
  /// </summary>
  internal class CommStateContext
  {
    private const int Ack = 0x06;

    private readonly PfcAccessor accessor;
    private CommState currentState;
    private int retries;

    internal CommStateContext( PfcAccessor anAccessor )
    {
      accessor = anAccessor;
      CommStates = new CommStateSet( this );
      Reset();
    }

    internal CommStateSet CommStates { get; }

    /// <summary>
    ///   The PFC being sent, which the reply is checked against.
    /// </summary>
    internal Pfc PfcToSend { get; private set; }

    /// <summary>
    ///   The PFC being received; a new one is started with every send.
    /// </summary>
    internal Pfc RecPFC { get; private set; }

    internal void ChangeState( CommState newState )
    {
      newState.Regenerate();
      currentState = newState;
    }

    internal bool IsCorrectPfcReceived()
    { return RecPFC.IsResponseOf( PfcToSend ); }

    /// <summary>
    ///   Counts one more retry; true once more than MaxRetries were asked for.
    /// </summary>
    internal bool RetriesExceeded()
    { return ++retries > PfcAccessor.MaxRetries; }

    /// <summary>
    ///   Sends a new PFC, with a fresh retry count.
    /// </summary>
    internal void SendPfc( Pfc aPfc )
    {
      PfcToSend = aPfc;
      retries = 0;
      SendPfc();
    }

    /// <summary>
    ///   Sends PfcToSend (again) and waits for the answer from its start.
    /// </summary>
    internal void SendPfc()
    {
      RecPFC = new Pfc( 0, 1, 0, 0 );
      accessor.WritePfc( PfcToSend );
      ChangeState( CommStates.ListenForStxState );
    }

    /// <summary>
    ///   Waits for the ACK of a command; NACKs and timeouts are retried by the states.
    /// </summary>
    internal void ReadAck()
    {
      while ( !currentState.IsCompleted() )
      {
        int aByte = ReadNextByte();
        if ( aByte == Ack )
        { ChangeState( CommStates.NotListeningState ); }
        else if ( aByte >= 0 )
        { currentState.ProcessByte( aByte ); }
      }
    }

    /// <summary>
    ///   Waits for the reply frame of a request and returns it.
    /// </summary>
    internal Pfc ReadPfc()
    {
      while ( !currentState.IsCompleted() )
      {
        int aByte = ReadNextByte();
        if ( aByte >= 0 )
        { currentState.ProcessByte( aByte ); }
      }
      return RecPFC;
    }

    internal void Reset()
    {
      RecPFC = new Pfc( 0, 1, 0, 0 );
      retries = 0;
      ChangeState( CommStates.NotListeningState );
    }

    /// <summary>
    ///   A read timeout, or the end of the stream, is handed to the current state; -1 is then
    ///   returned.
    /// </summary>
    private int ReadNextByte()
    {
      try
      {
        int aByte = accessor.ReadByte();
        if ( aByte < 0 )
        { currentState.TimeOut( null ); }
        return aByte;
      }
      catch ( TimeoutException e )
      { currentState.TimeOut( e ); }
      catch ( IOException e )
      { currentState.TimeOut( e ); }
      return -1;
    }

    /// <summary>
    ///   The one instance of each state of a context.
    /// </summary>
    internal class CommStateSet
    {
      internal CommStateSet( CommStateContext context )
      {
        ListenForStxState = new ListenForStxState( context );
        ListenForIDState = new ListenForIDState( context );
        ListenForAiState = new ListenForAIState( context );
        ListenForPfcState = new ListenForPfcState( context );
        ListenForPfcDataState = new ListenForPfcDataState( context );
        ListenForEtxState = new ListenForEtxState( context );
        NotListeningState = new NotListeningState( context );
      }

      internal CommState ListenForStxState { get; }
      internal CommState ListenForIDState { get; }
      internal CommState ListenForAiState { get; }
      internal CommState ListenForPfcState { get; }
      internal CommState ListenForPfcDataState { get; }
      internal CommState ListenForEtxState { get; }
      internal CommState NotListeningState { get; }
    }
  }
}
