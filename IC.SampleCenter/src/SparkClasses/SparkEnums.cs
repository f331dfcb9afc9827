namespace IC.SampleCenter.SparkClasses
{
  /// <summary>
  ///   Serial link settings; the value is the baud rate.
  /// </summary>
  public enum CommunicationMode
  {
    Standard = 9600
  }

  /// <summary>
  ///   Injection modes as sent with PFC 124.
  /// </summary>
  public enum InjectionMode
  {
    FullLoop = 0,
    PartialLoop = 1,
    PickUp = 2
  }

  /// <summary>
  ///   Syringe plunger end positions as sent with PFC 5140: Empty pushes the plunger up, Full
  ///   draws it down.
  /// </summary>
  public enum SyringePosition
  {
    Empty = 0,
    Full = 1
  }

  /// <summary>
  ///   Ports of the syringe valve as sent with PFC 5137 and read back with query 5137.
  /// </summary>
  public enum SyringeValvePosition
  {
    Needle = 0,
    Reservoir = 1,
    A = 2,
    Inject = 3
  }

  /// <summary>
  ///   Device identifier (ID field) of the PFCs the industrial PC sends.
  /// </summary>
  internal static class PfcOrigin
  {
    internal const int IndustrialPc = 1;
  }

  /// <summary>
  ///   Additional information (AI field) addressing a module of the sample center.
  /// </summary>
  internal static class HardwareModule
  {
    internal const int Sampler = 1;
  }
}
