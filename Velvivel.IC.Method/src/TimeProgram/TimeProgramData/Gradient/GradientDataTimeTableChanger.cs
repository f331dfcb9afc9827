namespace Velvivel.IC.Method.TimeProgram.TimeProgramData.Gradient
{
    /// <summary>
    /// The shares in % of the eluents A to D for a gradient that is simulated without a gradient
    /// pump: one eluent line (1 = A to 4 = D) is switched fully open, the others are closed;
    /// line 0 has all lines closed.
    /// </summary>
    public class GradientDataTimeTableChanger
    {
        private const int ByShare = 0;
        private const int ByLine = 1;

        public GradientDataTimeTableChanger(int line)
            : this(line == 1 ? 100 : 0, line == 2 ? 100 : 0, line == 3 ? 100 : 0, line == 4 ? 100 : 0)
        {
        }

        private GradientDataTimeTableChanger(int a, int b, int c, int d)
        {
            A = a;
            B = b;
            C = c;
            D = d;
        }

        public int A { get; }

        public int B { get; }

        public int C { get; }

        public int D { get; }

        /// <summary>
        /// mode 1: value is an eluent line (0 to 4), gives its shares. mode 0: value is the share of
        /// one eluent in %, gives that share on every line, so the eluent's own column reads it back.
        /// Null for a line outside 0 to 4, a closed (0) or impossible share, or another mode.
        /// </summary>
        public static GradientDataTimeTableChanger FindGradientPump(int mode, int value)
        {
            switch (mode)
            {
                case ByLine:
                    return value >= 0 && value <= 4 ? new GradientDataTimeTableChanger(value) : null;
                case ByShare:
                    return value > 0 && value <= 100 ? new GradientDataTimeTableChanger(value, value, value, value) : null;
                default:
                    return null;
            }
        }
    }
}
