namespace Velvivel.IC.Method.TimeProgram.TimeProgramData.Sampler
{
    // Summaries of the sample processor tower commands (the lift has its own, TowerLiftData); each lists the entry's parameters as "name = value (unit)".
    public static class TowerMoveData
    {
        public static string GetSummary(TimeProgramEntry timeProgramEntry) => timeProgramEntry.GetGenericSummary();
    }

    public static class TowerPeristalticPumpOnOffData
    {
        public static string GetSummary(TimeProgramEntry timeProgramEntry) => timeProgramEntry.GetGenericSummary();
    }

    public static class TowerStirrerOnOffData
    {
        public static string GetSummary(TimeProgramEntry timeProgramEntry) => timeProgramEntry.GetGenericSummary();
    }

    public static class TowerSwingData
    {
        public static string GetSummary(TimeProgramEntry timeProgramEntry) => timeProgramEntry.GetGenericSummary();
    }
}
