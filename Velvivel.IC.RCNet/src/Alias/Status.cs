namespace Velvivel.IC.RCNet.Alias
{
    /// <summary>
    /// The sample center's machine status as its status reply (PFC 152) gives it: idle, or the
    /// run it is busy with. UpdateStatusData parses the reply text into this type and compares the
    /// old and the new status to tell when an injection or a wash has ended.
    /// </summary>
    public enum Status
    {
        IDLE = 0,
        RUN_INJECT = 1,
        RUN_WASH = 2,
        RUN_INJECT_WASH = 3
    }
}
