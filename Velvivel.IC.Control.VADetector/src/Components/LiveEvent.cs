
namespace Velvivel.IC.Control.VADetector.Components
{
    /// <summary>
    /// Event of a running method: which statement of which subroutine it comes from.
    /// </summary>
    public class LiveEvent
    {
        private readonly string subroutineName;
        private readonly string stmtName;
        private readonly string stmtType;

        public LiveEvent(string subroutineName, string stmtName, string stmtType)
        {
            this.subroutineName = subroutineName;
            this.stmtName = stmtName;
            this.stmtType = stmtType;
        }
    }
}
