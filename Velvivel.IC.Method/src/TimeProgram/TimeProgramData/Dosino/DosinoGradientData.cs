namespace Velvivel.IC.Method.TimeProgram.TimeProgramData.Dosino
{
    /// <summary>
    /// State of a running dose-in gradient as the control hands it out (CMainControl.GetDosinoGradientData).
    /// No caller reads a member of it yet, so it declares none.
    /// </summary>
    public class DosinoGradientData
    {
    }
}
