using System;

namespace Velvivel.IC.Control.VADetector.Components
{
    /// <summary>
    /// A method test that failed (see DBElcdModeParamStmt.testParameters).
    /// </summary>
    [Serializable()]
    public class MethodTestException : Exception
    {
        /// <summary>
        /// A failed method test, told by a text id and the values the text names.
        /// </summary>
        public MethodTestException(TID messageTID, params object[] parameters)
            : base(messageTID.getRef() + ": " + string.Join(", ", parameters))
        {
        }
    }
}
