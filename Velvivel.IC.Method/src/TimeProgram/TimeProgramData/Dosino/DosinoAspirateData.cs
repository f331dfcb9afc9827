namespace Velvivel.IC.Method.TimeProgram.TimeProgramData.Dosino
{
    // Summary of the dosing unit aspirate command; it lists the entry's parameters as "name = value (unit)".
    public static class DosinoAspirateData
    {
        public static string GetSummary(TimeProgramEntry timeProgramEntry) => timeProgramEntry.GetGenericSummary();
    }
}
