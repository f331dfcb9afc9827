using System;


namespace IC.SampleCenter.SparkClasses
{
  /// <summary>
  ///   One state of the PFC receive machine run by a <see cref="CommStateContext"/>: it takes the
  ///   bytes read from the stream one at a time and moves the context on.
  /// </summary>
  internal abstract class CommState
  {
    protected CommState( CommStateContext context )
    { Context = context; }

    protected CommStateContext Context { get; }

    internal abstract void ProcessByte( int aByte );

    /// <summary>
    ///   Nothing came within the read timeout: the PFC is sent again, until the retries are used
    ///   up and the device counts as not responding.
    /// </summary>
    internal virtual void TimeOut( Exception innerException )
    {
      if ( Context.RetriesExceeded() )
      {
        Context.ChangeState( Context.CommStates.NotListeningState );
        throw new NotRespondingException( "No answer on " + Context.PfcToSend + ".", innerException );
      }
      Context.SendPfc();
    }

    internal virtual bool IsCompleted()
    { return false; }

    /// <summary>
    ///   Called each time the state is entered, so a state that collects characters starts afresh.
    /// </summary>
    internal virtual void Regenerate() {}
  }
}
