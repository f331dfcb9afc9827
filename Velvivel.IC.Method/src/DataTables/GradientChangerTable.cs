using System.Collections.Generic;

namespace Velvivel.IC.Method.DataTables
{
    /// <summary>
    /// The rows (time in min, shares of the eluents A to D in %) that a simulated gradient plays
    /// out, in the order they were added.
    /// </summary>
    public class GradientChangerTable
    {
        private readonly List<GradientChangerTableRow> rows = new List<GradientChangerTableRow>();

        public int Count => rows.Count;

        public GradientChangerTableRow this[int index] => rows[index];

        public void AddNewGradientChangerTableRow(double time, int a, int b, int c, int d)
        {
            rows.Add(new GradientChangerTableRow { Time = time, A = a, B = b, C = c, D = d });
        }
    }

    public class GradientChangerTableRow
    {
        public double Time { get; set; }

        public int A { get; set; }

        public int B { get; set; }

        public int C { get; set; }

        public int D { get; set; }
    }
}
