/*
 * Collects the four-character PFC code of a reply, made of digits or spaces, and parses it into
 * the received PFC. The reply is followed further only when that code equals the data field of the
 * PFC being sent; otherwise the frame is dropped and listening restarts at STX. Stray bytes do the
 * same, and STX restarts at the identifier.
 */
using System;


namespace IC.SampleCenter.SparkClasses
{
  ///<summary>
  ///  Comm state, when waiting for the PFC
  ///</summary>
  internal class ListenForPfcState : CommState
  {
    private int index;
    private readonly char[] pfcData;

    public ListenForPfcState( CommStateContext context ) : base( context )
    {
      index = 0;
      pfcData = new char[ 4 ];
    }

    internal override void ProcessByte( int aByte )
    {
      /* accept
       * " "
       * digits
       * 
       * all others */

      if ( ( 48 <= aByte && aByte <= 57) || aByte == 32 )
      {
        pfcData[ index ] = (char)aByte;
        index++;
        if ( index == 4 )
        {
          string sValue = new string( pfcData );
          Context.RecPFC.PfcField = Int32.Parse( sValue );
          // For example, a sent PFC with data 42 accepts a reply code of "0042" and nothing else.
          if ( Context.PfcToSend.PfcData == Context.RecPFC.PfcField )
          {
            Context.ChangeState( Context.CommStates.ListenForPfcDataState );
          }
          else
          {
            Context.ChangeState( Context.CommStates.ListenForStxState );
          }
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

  } // end of class
} // endof namespace
