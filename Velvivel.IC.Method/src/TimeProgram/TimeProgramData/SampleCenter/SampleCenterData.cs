/*
 * Each of the ten sample center time program commands gets a static class whose GetSummary passes
 * the entry straight to TimeProgramEntry.GetGenericSummary. None of them adds text of its own, and
 * the general and tower commands share that same method. To give one command a different summary,
 * replace its expression body here; editing GetGenericSummary would change every one of them.
 */
namespace Velvivel.IC.Method.TimeProgram.TimeProgramData.SampleCenter
{
    // Summaries of the sample center time program commands; each lists the entry's parameters as "name = value (unit)".
    public static class ScNeedleMoveData
    {
        /// <summary>
        /// The needle move summary depends only on the entry passed in; no needle state is read.
        /// </summary>
        public static string GetSummary(TimeProgramEntry timeProgramEntry) => timeProgramEntry.GetGenericSummary();
    }

    public static class ScRackMoveData
    {
        public static string GetSummary(TimeProgramEntry timeProgramEntry) => timeProgramEntry.GetGenericSummary();
    }

    public static class ScSyringeAspirateData
    {
        public static string GetSummary(TimeProgramEntry timeProgramEntry) => timeProgramEntry.GetGenericSummary();
    }

    public static class ScSyringeChangePortData
    {
        public static string GetSummary(TimeProgramEntry timeProgramEntry) => timeProgramEntry.GetGenericSummary();
    }

    public static class ScSyringeDispenseData
    {
        public static string GetSummary(TimeProgramEntry timeProgramEntry) => timeProgramEntry.GetGenericSummary();
    }

    public static class ScSyringeData
    {
        public static string GetSummary(TimeProgramEntry timeProgramEntry) => timeProgramEntry.GetGenericSummary();
    }

    public static class ScFullLoopInjectionData
    {
        public static string GetSummary(TimeProgramEntry timeProgramEntry) => timeProgramEntry.GetGenericSummary();
    }

    public static class ScPartialLoopInjectionData
    {
        public static string GetSummary(TimeProgramEntry timeProgramEntry) => timeProgramEntry.GetGenericSummary();
    }

    public static class ScPickUpInjectionData
    {
        public static string GetSummary(TimeProgramEntry timeProgramEntry) => timeProgramEntry.GetGenericSummary();
    }

    public static class ScWaitForInjectionData
    {
        /// <summary>
        /// Waiting for an injection also uses the generic summary, so its text comes from the
        /// entry's parameters alone.
        /// </summary>
        public static string GetSummary(TimeProgramEntry timeProgramEntry) => timeProgramEntry.GetGenericSummary();
    }
}
