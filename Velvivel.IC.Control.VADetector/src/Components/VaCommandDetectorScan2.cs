/*
 * Builds a detector scan with a triangular voltage sweep and answers the hardware visitor's
 * queries about it. The setters only store raw voltages, step times and a cycle count. accept
 * takes the shared calibration data and turns these into modulation parameters (parMod) and sweep
 * parameters (parSweep), then logs them. It then hands itself to the visitor for the mode, the
 * function-generator vector, the sweep and the measured data, in that order. Every getter that
 * reads parMod, parSweep or fgVector depends on accept having run first, since those fields start
 * out null.
 */
using System.Collections.Generic;
using Velvivel.IC.Control.VADetector.Utilities;


namespace Velvivel.IC.Control.VADetector.Components
{
    /// <summary>
    /// Implements the detector, sequence-FG and sweep-controller interfaces on one object, so the
    /// visitor can call any of their getters on the same instance inside accept.
    /// </summary>
    public class VaCommandDetectorScan2 : VaCommandDetectorAbs, VaDetectorParamScan2IF, VaCommandIF, VaSequenceFgIF, VaSweepControllerIF
    {
        private double startVoltage;        // Startspannung
        private double firstZenithVoltage;  // Spannung am ersten Zenit
        private double secondZenithVoltage; // Spannung am zweiten Zenit
        /// <summary>
        /// Sweep step height in volts, passed unchanged to UtilVaSweep.calcTrianglePar in
        /// initParam.
        /// </summary>
        private double stepVoltage;
        /// <summary>
        /// The four step timings are consumed only by UtilVaModulation.calcModPar4 in initParam.
        /// </summary>
        private double stepTime;
        private double stepShiftEndTime;
        private double stepMeasStartTime;
        private double stepMeasEndTime;

        // Ergebnisvariablen
        private UtilVaModulation.ModPar4 parMod;
        /// <summary>
        /// Null until initParam runs; holds the step counts, the DAC start and step values and the
        /// per-step voltage table that the getters read.
        /// </summary>
        private UtilVaSweep.ParTriangle parSweep;
        private double sweepRate;
        /// <summary>
        /// -1 means no cycle count was set, and getNumSeqRepeat then returns 16777215 instead of
        /// cycles * numSteps.
        /// </summary>
        private int cycles = -1;

        public VaCommandDetectorScan2()
        {
            this.commandType = CommandType.DETECTOR_SCAN_2;
        }

        /// <summary>
        /// commonData is set here, but accept overwrites it with whatever instance the visitor
        /// passes in.
        /// </summary>
        public VaCommandDetectorScan2(VaCommonDataDetector commonData) : base()
        {
            this.commandType = CommandType.DETECTOR_SCAN_2;
            this.commonData = commonData;
        }

        /// <summary>
        /// Methode fuer Visitor-Pattern
        /// </summary>
        /// <param name="visitor"></param>
        /// <param name="commonData"></param>
        public void accept(VisitorVaIF visitor, VaCommonDataDetector commonData)
        {
            // Debug
            Utilities.Debug.GetInstance().Log(3, "Parametriert: SCAN2-MODE");

            // Uebernahme der Daten
            this.commonData = commonData;

            // Berechnungen
            initParam();

            // Ausgabe
            debugParam();

            // Modus: Messung
            paramMode(visitor, 0);

            // Funktionsgenerator
            paramFg(visitor);

            // Sweep
            visitor.visitSweep(this);

            // Modus und Messdaten
            paramData(visitor);
        }

        public double getTimeValue(int index)
        {
            // Time grows linearly with the index: index 4 with a modTime of 0.25 s gives 1.0 s,
            // and unlike getVoltageValue it never wraps.
            return ((double)index) * this.parMod.modTime;
        }

        public double getVoltageValue(int index)
        {
            int k = this.parSweep.numSteps;
            // Adding one full period before the modulo keeps indices from -numSteps upward in
            // range, because C# % keeps the sign of the dividend; with numSteps 10, index -1
            // becomes 9 and index 13 becomes 3.
            index += k; // positive Zahl
            index %= k;
            return this.parSweep.voltageValues[index];
        }

        public List<UtilVaRange> getRanges()
        {
            return rangefinderTable;
        }

        /// <summary>
        /// Explicit interface member that widens the int count to double, so callers through
        /// VaCommandIF and through the class see the same number.
        /// </summary>
        double VaCommandIF.getNumMeasAdcValues()
        {
            return getNumMeasAdcValues();
        }

        public int getNumMeasAdcValues()
        {
            return this.fgMeasSteps;
        }

        public int getCycleNumber(int index)
        {

            // Integer division counts completed sweep periods: with numSteps 10, indices 0 to 9
            // are cycle 0 and index 25 is cycle 2.
            return index / this.parSweep.numSteps;
        }

        /// <summary>
        /// Berechnung von Messungsparametern aus den Eingabeparametern
        /// </summary>
        private void initParam()
        {
            // Signal-Parameter
            this.parMod = UtilVaModulation.calcModPar4(stepTime, stepShiftEndTime, stepMeasStartTime, stepMeasEndTime);

            // Sweep-Parameter
            this.parSweep = UtilVaSweep.calcTrianglePar(startVoltage, firstZenithVoltage, secondZenithVoltage, stepVoltage,
                                                        commonData.SlopeDac, commonData.OffsetDac, commonData.IncDac);
            // Volts per second, as the debug log labels it: a 0.01 V step every 0.1 s gives 0.1
            // V/s.
            this.sweepRate = this.parSweep.stepVoltage / this.parMod.modTime;

            // Anzahl Messpunkte
            this.fgMeasSteps = this.parMod.stepsC;
        }

        /// <summary>
        /// Ausgabe der Messparameter
        /// </summary>
        private void debugParam()
        {
            // The null-conditional keeps the log call from throwing if a parameter object is
            // missing; debugParam runs right after initParam.
            Utilities.Debug.GetInstance().Log(1, "SWEEP  " + parSweep?.ToString() + ", R = " + sweepRate.ToString() + "V/sec");
            Utilities.Debug.GetInstance().Log(1, "MODULATION  " + parMod?.ToString());
        }

        private void paramFg(VisitorVaIF visitor)
        {
            // The vector is built through static state in UtilVaParam, so initVector must come
            // before the segments and getVector after the last one; the segments are written in
            // the order A, B, C, D.
            UtilVaParam.initVector();
            Utilities.Debug.GetInstance().Log(1, "Schritte 0 Volt ohne Messen = " + parMod.stepsA.ToString());
            UtilVaParam.setVectorElement(this.parMod.stepsA, 32768, 0);
            Utilities.Debug.GetInstance().Log(1, "Schritte 0 Volt ohne Messen = " + parMod.stepsB.ToString());
            UtilVaParam.setVectorElement(this.parMod.stepsB, 32768, 3);
            Utilities.Debug.GetInstance().Log(1, "Schritte 0 Volt mit Messen = " + parMod.stepsC.ToString());
            // The C segment is written as stepsC - 1 entries plus the single two-argument entry on
            // the next line, while initParam sets fgMeasSteps to stepsC.
            UtilVaParam.setVectorElement(this.parMod.stepsC - 1, 32768, 1);
            UtilVaParam.setVectorElement(32768, 5);
            Utilities.Debug.GetInstance().Log(1, "Schritte 0 Volt ohne Messen = " + parMod.stepsD.ToString());
            UtilVaParam.setVectorElement(this.parMod.stepsD, 32768, 0);
            // Stored so that getFgArray, which visitFg can call on the next line, returns this
            // vector.
            this.fgVector = UtilVaParam.getVector();

            // Funktionsgenerator
            visitor.visitFg(this);
        }


        /// <summary>
        /// Getter, Setter, Parameterklasse fuer Sweep
        /// </summary>
        public void setStartVoltage(double startVoltage)
        {
            // Each setter only stores its value; nothing is recalculated until the next accept
            // calls initParam.
            this.startVoltage = startVoltage;
        }

        public void setFirstZenithVoltage(double firstZenithVoltage)
        {
            this.firstZenithVoltage = firstZenithVoltage;
        }

        public void setSecondZenithVoltage(double secondZenithVoltage)
        {
            this.secondZenithVoltage = secondZenithVoltage;
        }

        public void setStepVoltage(double stepVoltage)
        {
            this.stepVoltage = stepVoltage;
        }

        public void setStepTime(double stepTime)
        {
            this.stepTime = stepTime;
        }

        public void setStepShiftEndTime(double stepShiftEndTime)
        {
            this.stepShiftEndTime = stepShiftEndTime;
        }

        public void setStepMeasStartTime(double stepMeasStartTime)
        {
            this.stepMeasStartTime = stepMeasStartTime;
        }

        public void setStepMeasEndTime(double stepMeasEndTime)
        {
            this.stepMeasEndTime = stepMeasEndTime;
        }

        public void setCycles(int cycles)
        {
            // Any value other than -1 is multiplied by numSteps in getNumSeqRepeat.
            this.cycles = cycles;
        }

        // VaSweepControllerIF

        public int getFgRepeatState()
        {
            return 3;
        }

        public byte[] getFgArray()
        {
            return this.fgVector;
        }

        public int getFgArrayConfig()
        {
            return 0;
        }

        /// <summary>
        /// The size comes from the modulation parameters, not from the length of fgVector.
        /// </summary>
        public int getFgArraySize()
        {
            return this.parMod.modSteps;
        }

        public int getFgArrayFrequency()
        {
            // Both clock values come from the clockPar computed by calcModPar4.
            return this.parMod.clockPar.param;
        }

        public int getFgNumMeanValues()
        {
            return this.parMod.clockPar.adParam;
        }

        public int getFgArrayCycles()
        {
            return 1;
        }

        public int getFgArrayStrech()
        {
            return 1;
        }

        public int getStartVoltage()
        {
            // The DAC values were computed during initParam from the slope, offset and increment
            // in commonData.
            return this.parSweep.startDac;
        }

        public int getIncDec()
        {
            return this.parSweep.stepDac;
        }

        public int getSlope()
        {
            return UtilVaSweep.sweepSlope(this.parSweep.slope);
        }

        public int getNumSeqRepeat()
        {
            // Example: cycles 3 with numSteps 40 gives 120 sequence repeats; with the default -1
            // the fixed value 16777215 is returned.
            if (this.cycles == -1)
            {
                return 16777215;
            }
            else
            {
                return this.cycles * this.parSweep.numSteps;
            }
        }

        /// <summary>
        /// The three ramp step counts of the triangle come straight from calcTrianglePar.
        /// </summary>
        public int getSweepRamp1()
        {
            return this.parSweep.numSteps1;
        }

        public int getSweepRamp2()
        {
            return this.parSweep.numSteps2;
        }

        public int getSweepRamp3()
        {
            return this.parSweep.numSteps3;
        }

    }
}
