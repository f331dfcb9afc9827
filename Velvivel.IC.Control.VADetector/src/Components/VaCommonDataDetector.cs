/*
 * Holds the settings shared by the commands of a sequence, each with a default, and is handed to
 * each command's accept. The DAC slope, offset and increment feed the sweep calculation, and
 * EndVoltageDac sets the final potential of VaCommandEnd.
 */
using System;
using static Velvivel.IC.Control.VADetector.Components.ELCDOutputParamOptionsIF;

namespace Velvivel.IC.Control.VADetector.Components
{
    /// <summary>
    /// Marked [Serializable], so all private fields, including the enum settings, are serialized
    /// together.
    /// </summary>
    [Serializable]
    public class VaCommonDataDetector
    {
        // https://docs.microsoft.com/de-de/dotnet/api/system.runtime.serialization.serializable?view=netframework-4.0

        private OperationMode operationMode = OperationMode.POT;
        private FeedbackMode feedbackMode = FeedbackMode.INF;
        private MeasChanel measChanel = MeasChanel.TP_UFI;
        private TestElectrode testElectrode = TestElectrode.OFF;
        private TestMeas testMeas = TestMeas.OFF;
        private KonfigMode konfigMode = KonfigMode.MODE_0V;
        /// <summary>
        /// The same 32768 value that VaCommandDetectorScan2 writes into its function-generator
        /// vector entries.
        /// </summary>
        private int endVoltageDac = 32768;
        /// <summary>
        /// Slope 1 and an offset left at 0 are what calcTrianglePar receives unless a caller sets
        /// them.
        /// </summary>
        private double slopeDac = 1;
        private double offsetDac;
        /// <summary>
        /// Taken from UtilVaParamConst when each instance is created.
        /// </summary>
        private double incDac = UtilVaParamConst.DA_COARSE_INC();

        public OperationMode OperationMode { get => operationMode; set => operationMode = value; }
        public FeedbackMode FeedbackMode { get => feedbackMode; set => feedbackMode = value; }
        public MeasChanel MeasChanel { get => measChanel; set => measChanel = value; }
        public TestElectrode TestElectrode { get => testElectrode; set => testElectrode = value; }
        public TestMeas TestMeas { get => testMeas; set => testMeas = value; }
        public KonfigMode KonfigMode { get => konfigMode; set => konfigMode = value; }
        public int EndVoltageDac { get => endVoltageDac; set => endVoltageDac = value; }
        public double SlopeDac { get => slopeDac; set => slopeDac = value; }
        public double OffsetDac { get => offsetDac; set => offsetDac = value; }
        public double IncDac { get => incDac; set => incDac = value; }
    }
}
