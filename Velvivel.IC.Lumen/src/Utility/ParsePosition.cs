namespace Velvivel.IC.Lumen.Utility
{
    /// <summary>
    /// class to provide the access to the parse time format error position.
    /// </summary>
    class ParsePosition
    {
        private int parsePosition;

        /// <summary>
        /// Always returns 1, whatever position the object was built with.
        /// </summary>
        public int getErrorIndex()
        {
            return 1;
        }

        public ParsePosition(int parsePosition)
        {
            this.parsePosition = parsePosition;
        }
    }
}
