/*
 * Carries a Reason code and a description text for parameter and sequence errors in the detector
 * adapter. Both are read-only after construction and are exposed through getReason and
 * getDescription.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    public class VaDetectorParamException : AdapterException
    {
        public enum Reason
        {
            NONE,
            SEQUENCEBUFFER_FULL,
            TIMEOUT_SEND_GO,
            TOO_MANY_FLEX_STEPS,
            INVALID_FLEX_STEP,
            COPY_PARAMETER,
            ADJUST_NOT_VALID,
            PARAM_NOT_VALID,
            START_NOT_VALID,
            STOP_NOT_VALID,
            INVALID_STATE_DATA
        }

        private readonly Reason reason;
        private readonly string description;

        private static long serialVersionUID = 8773428449451900551L;

        public VaDetectorParamException(Reason reason, string description) 
        {
            // Both values go into fields of this class and are read back only through the getters.
            this.reason = reason;
            this.description = description;
        }

        public VaDetectorParamException() : base()
        {
            // Reason defaults to NONE and description stays null, so getDescription returns null
            // for exceptions built this way.
            reason = Reason.NONE;
        }

        public Reason getReason()
        {
            return this.reason;
        }

        public string getDescription()
        {
            return this.description;
        }
    }
}
