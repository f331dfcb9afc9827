namespace Velvivel.IC.Control.VADetector.Components
{
    /// <summary>
    /// getErrorIndex always returns 1, and the stored position is never read.
    /// </summary>
    public class ParsePosition
    {
        private int parsePosition;

        public int getErrorIndex()
        {
            return 1; // we do not care if error occures
        }

        public ParsePosition(int parsePosition)
        {
            this.parsePosition = parsePosition;
        }
    }
}
