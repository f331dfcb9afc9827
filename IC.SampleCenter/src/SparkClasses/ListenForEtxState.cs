/*
 * Handles the byte that should close a reply frame. On ETX the received PFC is checked: a correct
 * one ends listening, and a wrong one is resent after RetryDelay before waiting for STX again.
 * Once retries run out, listening stops and an exception is thrown instead. STX restarts the frame
 * at the identifier, and other bytes return to waiting for STX.
 */
using System.Threading;


namespace IC.SampleCenter.SparkClasses
{
  ///<summary>
  ///  Comm state, when waiting for ETX
  ///</summary>
  internal class ListenForEtxState : CommState
  {
    public ListenForEtxState( CommStateContext context ) : base( context ) {}

    internal override void ProcessByte( int aByte )
    {
      if ( aByte == 0x03 )
      {
        if ( Context.IsCorrectPfcReceived() )
        { Context.ChangeState( Context.CommStates.NotListeningState ); }
        else
        {
          if ( Context.RetriesExceeded() )
          {
            Context.ChangeState( Context.CommStates.NotListeningState );
            throw new IncorrectPfcException( string.Format( "Incorrect PFC received ({0})", Context.RecPFC ),
                                             Context.PfcToSend.Clone() );
          }
          Thread.Sleep( PfcAccessor.RetryDelay );
          Context.SendPfc();
          Context.ChangeState( Context.CommStates.ListenForStxState );
        }
      }
      else
      {
        if ( aByte == 0x02 )
        {
          Context.ChangeState( Context.CommStates.ListenForIDState );
        }
        else
        {
          Context.ChangeState( Context.CommStates.ListenForStxState );
        }
      }
    }
  }
}
