using System;


namespace IC.SampleCenter.SparkClasses
{
  /// <summary>
  ///   A PFC exchange failed; Pfc is the PFC that was sent.
  /// </summary>
  public class PfcException : Exception
  {
    internal PfcException( string message, Pfc aPfc, Exception innerException = null ) : base( message, innerException )
    { Pfc = aPfc; }

    public Pfc Pfc { get; }
  }

  /// <summary>
  ///   The device kept answering NACK (0x15).
  /// </summary>
  public class NackReceivedException : PfcException
  {
    internal NackReceivedException( string message, Pfc aPfc ) : base( message, aPfc ) {}
  }

  /// <summary>
  ///   The device kept answering NACK0 (0x18).
  /// </summary>
  public class Nack0ReceivedException : PfcException
  {
    internal Nack0ReceivedException( string message, Pfc aPfc ) : base( message, aPfc ) {}
  }

  /// <summary>
  ///   The device kept answering with a frame that is no response to the PFC sent.
  /// </summary>
  public class IncorrectPfcException : PfcException
  {
    internal IncorrectPfcException( string message, Pfc aPfc ) : base( message, aPfc ) {}
  }

  /// <summary>
  ///   The device did not answer within the read timeout, retries included.
  /// </summary>
  public class NotRespondingException : Exception
  {
    internal NotRespondingException( string message, Exception innerException ) : base( message, innerException ) {}
  }
}
