
/*
 * LiveEvent tagged with the ELCDModifyModeLiveEventIF marker; the constructor just forwards its
 * three strings to LiveEvent.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    public class ELCDModifyModeLiveEvent : LiveEvent, ELCDModifyModeLiveEventIF
    {
        public ELCDModifyModeLiveEvent(string subroutineName, string stmtName, string stmtType) : base(subroutineName, stmtName, stmtType)
        {
        }
    }
}
