namespace Velvivel.IC.Control.VADetector.Components
{
    /// <summary>
    /// Has no members beyond what MServiceIF supplies.
    /// </summary>
    public class RSProt : MServiceIF
    {
    }
}
