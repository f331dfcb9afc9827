using System;


namespace IC.SampleCenter.SparkClasses
{
  /// <summary>
  /// Comm state, when we are sending/... so we are not expecting 
  /// something in the receive buffer
  /// </summary>
  internal class NotListeningState : CommState
  {
    public NotListeningState( CommStateContext context ) : base( context ) {}

    /// <summary>
    /// Bytes that arrive while nothing is expected are dropped.
    /// </summary>
    internal override void ProcessByte( int aByte ) { }

    internal override void TimeOut( Exception innerException )
    {
      /* Nothing to do here */
    }

    /// <summary>
    /// Reaching this state means the current exchange is finished, whether it succeeded or failed.
    /// </summary>
    internal override bool IsCompleted()
    { return true; }
  }
}
