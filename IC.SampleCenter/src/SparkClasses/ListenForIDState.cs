/*
 * Collects the two-digit device identifier that follows STX, parses it into the received PFC and
 * moves on to the additional-info field. A repeated STX only clears the buffer and stays in this
 * state, while any other non-digit returns to waiting for STX.
 */
using System;


namespace IC.SampleCenter.SparkClasses
{
  /// <summary>
  ///   Comm state, when we are waiting for the device identifier
  /// </summary>
  internal class ListenForIDState : CommState
  {
    private int index;
    private readonly char[] deviceIdentifier;

    public ListenForIDState( CommStateContext context ) : base( context )
    {
      index = 0;
      deviceIdentifier = new char[ 2 ];
    }

    internal override void ProcessByte( int aByte )
    {
      if ( ( 48 <= aByte && aByte <= 57 ) )
      {
        deviceIdentifier[ index ] = (char)aByte;
        index++;
        if ( index == 2 )
        {
          string sValue = new string( deviceIdentifier );
          // Only ASCII digits reach this buffer, so "07" parses to 7.
          Context.RecPFC.ID = Int32.Parse( sValue );
          Context.ChangeState( Context.CommStates.ListenForAiState );
        }
      }
      else
      {
        if ( aByte == 0x02 )
        { index = 0; }
        else
        {
          Context.ChangeState( Context.CommStates.ListenForStxState );
        }
      }
    }

    internal override void Regenerate()
    { index = 0; }
  }
}
