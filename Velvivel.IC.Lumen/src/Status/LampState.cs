namespace Velvivel.IC.Lumen.Status
{
    /// <summary>
    /// The possible lamp modes.
    /// </summary>
    public enum LampState { Off = 0, TurnOn = 1, On = 2, Error = 3 }
}
