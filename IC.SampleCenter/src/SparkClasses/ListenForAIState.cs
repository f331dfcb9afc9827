/*
 * Collects the two-character additional-info field of an incoming frame, one byte per call. Once
 * two digits or uppercase A–F letters are held, the value is stored on the context's received PFC
 * and the state moves on to the PFC code. STX restarts the frame at the identifier, and any other
 * byte returns to waiting for STX.
 */
using System.Globalization;


namespace IC.SampleCenter.SparkClasses
{
  /// <summary>
  ///   Comm state, when waiting for sparkflex additional-info
  /// </summary>
  internal class ListenForAIState:CommState
  {
    private int index;
    private readonly char[] addInfo;

    public ListenForAIState( CommStateContext context ) : base( context )
    {
      index = 0;
      addInfo = new char[ 2 ];
    }

    internal override void ProcessByte( int aByte )
    {
      /* accept
       * digits
       * A..F
       * 
       * all others */
      if ( ( 48 <= aByte && aByte <= 57 )
           || ( 65 <= aByte && aByte <= 70 ) )
      {
        addInfo[ index ] = (char)aByte;
        index++;
        if ( index == 2 )
        {
          string sValue = new string( addInfo );
          int intValue;
          // Decimal is tried first, so "12" becomes 12 and IsHex is left untouched, while "0F"
          // fails decimal, parses as hex to 15 and marks the PFC as hex.
          if ( !int.TryParse( sValue, out intValue ) ) // The AI might be in hexadecimal
          { intValue = int.Parse( sValue, NumberStyles.AllowHexSpecifier ); }
          if ( addInfo[ 0 ].IsHexDigit() || addInfo[ 1 ].IsHexDigit() )
          {
            Context.RecPFC.IsHex = true;
          }
          Context.RecPFC.AI = intValue;
          Context.ChangeState( Context.CommStates.ListenForPfcState );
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

  } //endclass
} //endnamespace
