using System;

namespace Velvivel.IC.Control.VADetector.Components
{
    /**
     * Serielle Exceptions, die zu den Statementcontrollern für die Elektrochemischen Module passen. Sie tragen denselben
     * Namen wie die Controller mit 'Exception' am Ende. Beispiel: ELCDetectorControllerException.
     */
    [Serializable]
    public class ELCDetectorStmtCtrlException : Exception
    {
        /**
         * Ordnungskriterien für den Fehler. Über die Lebenszeit dieser Exception hinweg kann es wichtig sein die Exception
         * selbst von außen zu analysieren. Der von Seite Embedded definierte Fehlertype wird mithilfe des ErrorNumTable von
         * Seite App auf die Exceptionklasse ELCDetectorControllerException übersetzt: z.B. ERROR_ELCD_DEFAULT ->
         * ELCDetectorControllerException
         */

        public enum ParamKey {
            /// <summary>
            /// Key of the error code among the values that classify the error.
            /// </summary>
            ERROR_CODE
	}

        public enum Type {
            /// <summary>
            /// The only error type defined, used for the default ELCD error.
            /// </summary>
            ELCD_DEFAULT_ERROR
	}
    }

}
