namespace IC.SampleCenter.SparkClasses
{
  internal static class PfcExtensions
  {
    /// <summary>
    ///   Checks if a character is A-F
    /// </summary>
    /// <param name="c"></param>
    /// <returns></returns>
    public static bool IsHexDigit( this char c )
    {
      // Only uppercase A..F count, which matches the bytes the AI state accepts.
      return c >= 'A' && c <= 'F';
    }
  }
}
