/*
 * Waits for the start of a reply, and STX moves on to reading the identifier. NAK (0x15) and NACK0
 * (0x18) each cause the PFC to be resent after RetryDelay while retries remain, staying in this
 * state. Once retries are exceeded, listening stops and a byte-specific exception carrying a copy
 * of the sent PFC is thrown. Every other byte is ignored.
 */
using System.Threading;


namespace IC.SampleCenter.SparkClasses
{
  ///<summary>
  ///  Comm state, when we are waiting for STX
  ///</summary>
  internal class ListenForStxState : CommState
  {
    public ListenForStxState( CommStateContext context ) : base( context ) {}

    internal override void ProcessByte( int aByte )
    {
      switch ( aByte )
      {
        case 0x02: // received STX
          Context.ChangeState( Context.CommStates.ListenForIDState );
          break;
        case 0x15: // received NACK
          {
            if ( Context.RetriesExceeded() )
            {
              // The state changes before the throw so that the context is not left listening after
              // the exception.
              Context.ChangeState( Context.CommStates.NotListeningState );
              throw new NackReceivedException( "Nack received on " + Context.PfcToSend + ".",
                                               Context.PfcToSend.Clone() );
            }
            Thread.Sleep( PfcAccessor.RetryDelay );
            Context.SendPfc();
            break;
          }
        case 0x18: // received NACK0
          {
            if ( Context.RetriesExceeded() )
            {
              Context.ChangeState( Context.CommStates.NotListeningState );
              throw new Nack0ReceivedException( "Nack0 received on " + Context.PfcToSend + ".",
                                                Context.PfcToSend.Clone() );
            }
            Thread.Sleep( PfcAccessor.RetryDelay );
            Context.SendPfc();
            break;
          }
      }
    }
  }
} // endof namespace
