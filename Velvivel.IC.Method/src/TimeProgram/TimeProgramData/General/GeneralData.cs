namespace Velvivel.IC.Method.TimeProgram.TimeProgramData.General
{
    // Summaries of the general time program commands; each lists the entry's parameters as "name = value (unit)".
    public static class TimeProgramWaitData
    {
        public static string GetSummary(TimeProgramEntry timeProgramEntry) => timeProgramEntry.GetGenericSummary();
    }

    public static class TimeProgramLoopData
    {
        public static string GetSummary(TimeProgramEntry timeProgramEntry) => timeProgramEntry.GetGenericSummary();
    }

    public static class TimeProgramParallelData
    {
        public static string GetSummary(TimeProgramEntry timeProgramEntry) => timeProgramEntry.GetGenericSummary();
    }

    public static class TimeProgramSequenceData
    {
        public static string GetSummary(TimeProgramEntry timeProgramEntry) => timeProgramEntry.GetGenericSummary();
    }
}
