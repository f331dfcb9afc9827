/*
 * Collects the six-character PFC data field, made of digits or spaces, then parses it into the
 * received PFC and waits for ETX. STX restarts the frame at the identifier, and any other byte
 * returns to waiting for STX.
 */
using System;


namespace IC.SampleCenter.SparkClasses
{
  /// <summary>
  ///   Comm state, when waiting for the PFC data
  /// </summary>
  internal class ListenForPfcDataState : CommState
  {
    private int index;
    private readonly char[] pfcData;

    public ListenForPfcDataState( CommStateContext context ) : base( context )
    {
      index = 0;
      pfcData = new char[ 6 ];
    }

    internal override void ProcessByte( int aByte )
    {
      /* accept
       * " "
       * digits
       * 
       * all others */
      if ( ( 48 <= aByte && aByte <= 57 ) || aByte == 32 )
      {
        pfcData[ index ] = (char)aByte;
        index++;
        if ( index == 6 )
        {
          string sValue = new string( pfcData );
          // The default style of Int32.Parse allows leading and trailing spaces, so " 12345"
          // parses to 12345.
          Context.RecPFC.PfcData = Int32.Parse( sValue );
          Context.ChangeState( Context.CommStates.ListenForEtxState );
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

    internal override void Regenerate()
    { index = 0; }
  }
}
