using System;
using System.Collections.Generic;
using System.Text;

namespace IC.SampleCenter.SparkClasses
{
  /// <summary>
  ///   Represents a single PFC instruction
  /// </summary>
  public class Pfc : IEquatable<Pfc>, IComparable<Pfc>
  {
    private int id;
    private int ai;
    private int pfcField;
    private int pfcData;
    private bool isHex;

    /// <summary>
    ///   Device Identifier
    /// </summary>
    internal int ID
    {
      get { return id; }
      set { id = value; }
    }

    /// <summary>
    ///   Additional information
    /// </summary>
    internal int AI
    {
      get { return ai; }
      set { ai = value; }
    }

    /// <summary>
    ///   The PFC-code
    /// </summary>
    internal int PfcField
    {
      get { return pfcField; }
      set { pfcField = value; }
    }

    /// <summary>
    ///   The PFC-data
    /// </summary>
    internal int PfcData
    {
      get { return pfcData; }
      set { pfcData = value; }
    }

    /// <summary>
    ///   This PFC is hexadecimal ( Written with an X )
    /// </summary>
    internal bool IsHex
    {
      get { return isHex; }
      set { isHex = value; }
    }

    /// <summary>
    ///   Different timeout for this PFC, if 0 we use the base timeout, if -1 we use a infinite timeout
    /// </summary>
    internal int DifferentTimeOut { get; set; }

    /// <summary>
    ///   Pfc constructur
    /// </summary>
    /// <param name="ident">Device identifier</param>
    /// <param name="addInfo">Additional information</param>
    /// <param name="pfc">the pfc field</param>
    /// <param name="data">the pfc data field</param>
    /// <param name="isHexadecimal">Specifies if the current DSV is hexadecimal</param>
    internal Pfc( int ident, int addInfo, int pfc, int data, bool isHexadecimal = false )
    {
      // A value of -1 means an infinite timeout unless the caller sets DifferentTimeOut
      // afterwards, as Clone does.
      DifferentTimeOut = -1;
      isHex = isHexadecimal;
      id = ident;
      ai = addInfo;
      pfcField = pfc;
      pfcData = data;
      DifferentTimeOut = -1;
      // Construction throws ApplicationException for out-of-range fields, so every Pfc instance is
      // valid.
      Validate();
    }

    /// <summary>
    ///   The deep copied Pfc instance
    /// </summary>
    /// <returns></returns>
    internal Pfc Clone()
    { return new Pfc( ID, AI, PfcField, PfcData, isHex ) { DifferentTimeOut = DifferentTimeOut }; }

    /// <summary>
    ///   Validates a Pfc class instance based on its property`s values
    /// </summary>
    private void Validate()
    {
      if ( IsValidPfc() )
      { return; }
      if ( isHex )
      {
        throw new ApplicationException( "Invalid PFC (hex): " + ToString( "XS" ) );
      }
      throw new ApplicationException( "Invalid PFC: " + ToString( "S" ) );
    }

    /// <summary>
    ///   Checks if a given Pfc class instance is a valid hexadecimal or dezimal format PFC
    /// </summary>
    /// <returns></returns>
    private bool IsValidPfc()
    {
      if ( ( ID < 0 ) || ( ID > 99 ) )
      { return false; }
      // AI must be at least 1, so an AI of 0 is rejected.
      if ( ai < 1 )
      { return false; }
      if ( isHex )
      {
        // A hex AI may be up to 255 because it is sent as two hex digits (X2); a decimal AI is
        // limited to two digits, 99.
        if ( ai > 255 )
        { return false; }
      }
      else
      {
        if ( ai > 99 )
        { return false; }
      }
      return ( pfcField >= 0 )
             && ( pfcField <= 9999 )
             && ( pfcData >= 0 )
             && ( pfcData <= 999999 );
    }

    /// <summary>
    ///   The string of this PFC class instance
    /// </summary>
    /// <param name="format">Options: ".", "S", "X", "XS"</param>
    internal string ToString( string format )
    {
      // Any "X" or "S" in the format counts, in either case; "." only adds dots when "S" is
      // absent, since spaces win.
      bool isHexadecimal = format.ToUpper().Contains( "X" );
      bool withSpaces = format.ToUpper().Contains( "S" );
      bool withDots = format.Contains( "." );
      string aiFormat = isHexadecimal ? "X2" : "00";
      bool withSeparator = withSpaces || withDots;
      char separator = withSpaces ? ' ' : '.';
      // Fixed widths give ID 2, AI 2, PFC 4 and data 6 characters, e.g. 1, 5, 1000, 42 becomes
      // "01051000000042", or "01 05 1000 000042" with "S".
      string sReturn = withSeparator ?
                        string.Format( "{0:00}{1}{2}{3}{4:0000}{5}{6:000000}",
                                       id,
                                       separator,
                                       ai.ToString( aiFormat ),
                                       separator,
                                       PfcField,
                                       separator,
                                       PfcData )
                        : string.Format( "{0:00}{1}{2:0000}{3:000000}",
                                         id,
                                         ai.ToString( aiFormat ),
                                         PfcField,
                                         PfcData );

      return sReturn;
    }

    /// <summary>
    ///   Returns the string of this PFC
    /// </summary>
    /// <returns>the string of this PFC</returns>
    public override string ToString()
    { return ToString( string.Empty ); }

    /// <summary>
    ///   The byte-array of this PFC
    /// </summary>
    /// <returns></returns>
    internal byte[] ToByteArrayForComm()
    {
      // Without "X" a hex AI would be written in decimal, e.g. 31 as "31" rather than "1F".
      string pfcString = isHex ? ToString( "X" ) : ToString();
      ASCIIEncoding enc = new ASCIIEncoding();

      // The frame is STX, 14 ASCII characters and ETX, 16 bytes in all, which matches the initial
      // capacity.
      List<byte> outBytes = new List<byte>( 16 ) { 0x02 }; // STX
      outBytes.AddRange( enc.GetBytes( pfcString ) );
      outBytes.Add( 0x03 ); // ETX
      return outBytes.ToArray();
    }

    /// <summary>
    ///   Checks if the given PFC is a response of this instance
    /// </summary>
    /// <param name="other"></param>
    /// <returns></returns>
    internal bool IsResponseOf( Pfc other )
    {
      // A reply with device identifier 0 never counts as a response.
      if ( other.ID == 0 )
      { return false; }
      // Only data read (1000) and data write (1001) replies can match. Their data field echoes the
      // PFC code of the request.
      if ( other.PfcField == 1000 || other.PfcField == 1001 )
      {
        // 1000 = Data read/ 1001 = Data write
        // DiD, dec(AI) and DSx need to be the same to be a valid answer
        if ( other.ID != ID )
        { return false; }
        if ( other.PfcData != pfcField )
        { return false; }
        // It should always be hexadecimal, but for MFC with positive and negative AI (like -31) we enable hex also for decimal
        if ( other.AI == ai )
        { return true; }
        // The AI digits are read as hex in both directions, e.g. a received AI of 31 matches a
        // sent AI of 49 (3*16+1).
        int lsb = other.AI%10;
        int msb = other.AI/10;
        int val = (msb*16) + lsb;
        bool valid = ( ai == val );
        if ( valid )
        { return true; }
        lsb = ai%10;
        msb = ai/10;
        val = ( msb*16 ) + lsb;
        valid = ( other.AI == val );
        return valid;
      }
      return false;
    }

    /// <summary>
    ///   Gets the hash code for this instance
    /// </summary>
    public override int GetHashCode()
    {
      // This can overflow and wrap for large data values, which is harmless for a hash code. IsHex
      // is left out, matching Equals.
      return ( 100000000 * pfcData.GetHashCode() ) +
             ( 10000 * pfcField.GetHashCode() ) +
             ( 100 * ai.GetHashCode() ) +
             id.GetHashCode();
    }

    #region IComparable<Pfc> Members

    /// <summary>
    ///   Compares a Pfe instance to another by id, ai, pfcField and pfcData
    /// </summary>
    /// <param name="other"></param>
    /// <returns></returns>
    public int CompareTo( Pfc other )
    {
      int returnValue = id.CompareTo( other.id );
      if ( returnValue == 0 )
      { returnValue = ai.CompareTo( other.ai ); }
      if ( returnValue == 0 )
      { returnValue = pfcField.CompareTo( other.pfcField ); }
      if ( returnValue == 0 )
      { returnValue = pfcData.CompareTo( other.pfcData ); }

      return returnValue;
    }

    #endregion IComparable<Pfc> Members

    #region IEquatable<Pfc> Members

    /// <summary>
    ///   Compares a Pfe instance to another and checks if the id, ai, pfcField and pfcData are equal
    /// </summary>
    /// <param name="other"></param>
    /// <returns></returns>
    public bool Equals( Pfc other )
    { return other != null && ( ( ID == other.ID ) && ( AI == other.AI ) && ( PfcField == other.PfcField ) && ( PfcData == other.PfcData ) ); }

    #endregion IEquatable<Pfc> Members
  } // end of class
}
