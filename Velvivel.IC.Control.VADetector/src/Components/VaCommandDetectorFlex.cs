/*
 * Turns a user-defined sequence of flex steps into detector parameters through a visitor; each
 * step either holds one potential or ramps the function generator between two voltages. Steps
 * enter through createNewStep and addNewStep, which enforce the step limit and a positive step
 * time, and require all function-generator steps to form one unbroken block. accept then derives
 * one sample clock from the block's total time and sizes every step against it. It expands the
 * block into per-sample voltage and mode lists, then calls the visitor for the potential steps
 * before the block, the block itself, and the potential steps after it, in that order. During each
 * visitor call the Pot* and Fg* fields hold the values being passed, and the visitor reads them
 * back through the getter methods.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using Velvivel.IC.Control.VADetector.Utilities;

namespace Velvivel.IC.Control.VADetector.Components
{
    /// <summary>
    /// The XmlInclude attributes let the XML serializer write and read the concrete step subclasses
    /// stored in the StepData list, whose element type is the abstract StepDataAbs.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(StepDataMeas))]
    [XmlInclude(typeof(StepDataPot))]
    public class VaCommandDetectorFlex : VaCommandDetectorAbs, VaDetectorParamFlexOptionsIF, VaDetectorParamFlexIF, VaDetectorParamIF, VaDetectorParamOptionsIF, VaSequenceFgIF, VaSequencePotentialIF, VaSweepControllerIF, VaCommandIF
    {
      // VA-Mode DENSE aller Flexschritte, exkl. AT, AD, QT, QD, RT, RD
      public static int MAX_FLEX_STEPS = 43;   // analog Array_FgPT.Net im IC.Software.Devices
      /// <summary>
      /// Sentinel for an index that has not been found. Because it is negative, fgExist returns
      /// false and the front loop in accept, which runs below IndexFirstFgStep, does nothing.
      /// </summary>
      private static int VALUE_NOT_SET = -99999;

      /// <summary>
      /// Sum of all steps' effective times after rounding, filled by determParam.
      /// </summary>
      private double cycleTime = 0;
      private double measVoltage = 0;
      private int fgRepeatState = 0;
      /// <summary>
      /// The potential fields hold only the step currently handed to visitor.visitPot; paramPot
      /// overwrites them for each potential step.
      /// </summary>
      private int potPotential = 0;
      private int potTimeInc = 0;
      private int potTimeBase = 0;
      private int potRepeatState = 0;
      private bool potIsSet0V = false;

      /// <summary>
      /// -1 means no cycle count was set; getNumSeqRepeat then reports 0x00FFFFFF instead.
      /// </summary>
      private int cycles = -1;

      /// <summary>
      /// Steps in output order. addAndCheckStep keeps the function-generator steps in one
      /// contiguous run, so setFgArray can cast every entry from IndexFirstFgStep to
      /// IndexLastFgStep to StepDataMeas.
      /// </summary>
      private List<StepDataAbs> stepData = new List<StepDataAbs>();

      /// <summary>
      /// All three indices are recomputed from scratch by addAndCheckStep each time a step is
      /// added.
      /// </summary>
      private int indexFirstFgStep = VALUE_NOT_SET;
      private int indexLastFgStep = VALUE_NOT_SET;
      private int indexLastStep = VALUE_NOT_SET;

      /// <summary>
      /// Per-sample lists built by setFgArray, one entry per function-generator clock tick; the
      /// three lists grow together and are read by the same index in determParam and paramFg.
      /// </summary>
      private List<double> fgVoltage = new List<double>();
      private List<byte> fgMode = new List<byte>();
      private List<byte> fgSet0V = new List<byte>();

      /**
       *  XML-Parser, KEIN Einsatz im Detector
       */
      public VaCommandDetectorFlex()
      {
        // commonData stays unset here; accept assigns it before any voltage is converted.
        commandType = CommandType.DETECTOR_FLEX;
      }

      /**
       *  Detektor-Modus im VADetectorCommandList
       */
      public VaCommandDetectorFlex(VaCommonDataDetector commonData)
      {
        commandType = CommandType.DETECTOR_FLEX;
        this.commonData = commonData;
      }

      public int IndexFirstFgStep
      {
        get { return indexFirstFgStep; }
        set { indexFirstFgStep = value; }
      }

      public double CycleTime
      {
        get { return cycleTime; }
        set { cycleTime = value; }
      }

      public double MeasVoltage
      {
        get { return measVoltage; }
        set { measVoltage = value; }
      }

      public List<StepDataAbs> StepData
      {
        get { return stepData; }
        set { stepData = value; }
      }

      public int IndexLastFgStep
      {
        get { return indexLastFgStep; }
        set { indexLastFgStep = value; }
      }

      public int IndexLastStep
      {
        get { return indexLastStep; }
        set { indexLastStep = value; }
      }

      public List<double> FgVoltage
      {
        get { return fgVoltage; }
        set { fgVoltage = value; }
      }

      public List<byte> FgMode
      {
        get { return fgMode; }
        set { fgMode = value; }
      }

      public List<byte> FgSet0V
      {
        get { return fgSet0V; }
        set { fgSet0V = value; }
      }

      public int FgRepeatState
      {
        get { return fgRepeatState; }
        set { fgRepeatState = value; }
      }

      public int PotPotential
      {
        get { return potPotential; }
        set { potPotential = value; }
      }

      public int PotTimeInc
      {
        get { return potTimeInc; }
        set { potTimeInc = value; }
      }

      public int PotTimeBase
      {
        get { return potTimeBase; }
        set { potTimeBase = value; }
      }

      public int PotRepeatState
      {
        get { return potRepeatState; }
        set { potRepeatState = value; }
      }

      public bool PotIsSet0V
      {
        get { return potIsSet0V; }
        set { potIsSet0V = value; }
      }

      // wird in VADetectorCommandList.createCommnadFlex() aufgerufen (im XmlParser NICHT verwendet!)
      public void accept(VisitorVaIF visitor, VaCommonDataDetector commonData)
      {
        // Order matters: determParam must run first, because the clock, step sizes, FG lists and
        // MeasVoltage it fills are read by every later call.
        Debug.GetInstance().Log(3, "Parametriert: FLEX-Mode");

        this.commonData = commonData;

        // Steperzeit rechnen
        determParam();

        // Zykluszeiten
        paramMode(visitor, 0);

        // Vorfahrt Flex: ersten Potential-Schritt ausfuehren
        for (int i = 0; i < IndexFirstFgStep; i++)
        {
          // Potential steps in front of the FG block, indices 0 to IndexFirstFgStep - 1. For steps
          // Pot, Meas, Meas, Pot only index 0 is visited here.
          paramPotRamp(visitor, i);
        }

        // Flex: Func. Gen. Array
        if (fgExist())
        {
          // The block is sent as one vector rather than step by step, and only when determParam
          // has built its lists.
          paramFg(visitor);
        }

        // Nachfahrt Flex: letzten Potential-Schritt ausfuehren
        for (int i = (fgExist() ? IndexLastFgStep + 1 : 0); i <= IndexLastStep; i++)
        {
          // Starts just after the FG block, or at 0 without one, so with the contiguity rule every
          // potential step is visited once. For Pot, Meas, Meas, Pot this visits index 3.
          paramPotRamp(visitor, i);
        }

        //Ev. Kommentierung als Sweeprampe
        visitor.visitSweep(this);

        // ADs
        paramData(visitor);
      }

      public double getTimeValue(int index)
      {
        // Linear time axis: index 3 with CycleTime 0.5 s gives 1.5 s.
        return index * CycleTime;
      }

      public double getVoltageValue(int index)
      {
        // Every index gets the same voltage, the single MeasVoltage chosen in determParam.
        return MeasVoltage;
      }

      public List<UtilVaRange> getRanges()
      {
        return rangefinderTable;
      }

      double VaCommandIF.getNumMeasAdcValues()
      {
        // Explicit interface member with a double return type, forwarding to the int method of the
        // same name.
        return getNumMeasAdcValues();
      }

      public int getNumMeasAdcValues()
      {
        // fgMeasSteps counts only the samples of MEAS_ADD and MEAS_SUB steps; setFgArray fills it.
        return fgMeasSteps;
      }

      public int getCycleNumber(int index)
      {
        return -1;
      }

      private bool fgExist()
      {
        // Both indices are non-negative only after addAndCheckStep has found at least one FG step.
        return ((IndexFirstFgStep >= 0) && (IndexLastFgStep >= 0));
      }

      /**
       * Prüfe, ob Potentialprogress versetzt zu Fg ist
       */
      private int determRepeatStatePot(int i)
      {
        // NEUTRAL - versetz
        if ((i == 0) && (IndexLastStep == i)) { return 3; }
        // RESET - versetzt
        else if (i == 0) { return 1; }
        // SET - versetzt
        else if (i == IndexLastStep) { return 2; }
        //LOCK, Niemals versetzt
        return 0;
      }

      /**
       * Prüfe, ob Fg versetzt zu Potentialprogress ist
       */
      private int determRepeatStateFg()
      {
        // NEUTRAL - versetz
        if ((IndexFirstFgStep == 0) && (IndexLastFgStep == IndexLastStep)) { return 3; }
        // RESET - versetzt
        else if (IndexFirstFgStep == 0) { return 1; }
        // SET - versetzt
        else if (IndexLastFgStep == IndexLastStep) { return 2; }
        //LOCK, Niemals versetzt
        return 0;
      }

      /**
       * Überprüft die AD's innerhalb von Flex
       */
      private void addAndCheckStep(StepDataAbs newStep)
      {
        // The step is added first so that the index scan below includes it. If it breaks the block
        // rule, it is removed again before the exception is thrown.
        StepData.Add(newStep);

        int cntFgSteps = 0;
        // Resetting to the sentinel lets the scan record the first FG index on its first hit.
        IndexFirstFgStep = VALUE_NOT_SET;
        IndexLastFgStep = VALUE_NOT_SET;

        for (int i = 0; i < StepData.Count; i++)
        {
          if (StepData[i].isFgStep())
          {
            cntFgSteps++;
            if (IndexFirstFgStep == VALUE_NOT_SET) { IndexFirstFgStep = i; }
            IndexLastFgStep = i;
          }
          // After the loop this is StepData.Count - 1.
          IndexLastStep = i;
        }

        // Verschiebung von FG-Steps mit einem PotentialStep nicht möglich
        if ((cntFgSteps > 0) && ((IndexLastFgStep - IndexFirstFgStep + 1) > cntFgSteps))
        {
          // A gap means a potential step sits between FG steps. With Meas, Pot, Meas, adding the
          // last step gives first 0 and last 2, a span of 3 but only 2 FG steps, so that newest
          // step is rejected.
          StepData.RemoveAt(StepData.Count - 1);
          throw new VaDetectorParamException(VaDetectorParamException.Reason.INVALID_FLEX_STEP, "Pot-Schritt innerhalb von FG-Schritte nicht möglich");
        }
      }

      /**
       * Berechnet die Zykluszeit der Flexschritte und den Messwert
       */
      private void determParam()
      {
        bool isMeasUp, isMeasDn;
        int indexMeasUp, indexMeasDn;

        // Fg-Verarbeitung
        if (fgExist())
        {
          // Aus FG-Zeit Steps
          double phaseTime = 0.0;
          for (int i = IndexFirstFgStep; i <= IndexLastFgStep; i++)
          {
            // Total requested time of the whole FG block, before any rounding.
            phaseTime = (phaseTime + StepData[i].stepTime);
          }

          // 1024 Dac-Schreibwerte, damit Reserve ins Potential möglich
          double period = 1024 - (MAX_FLEX_STEPS / 2.0);
          // MAX_FLEX_STEPS / 2.0 is 21.5, so the block is divided into 1002.5 ticks. For example,
          // 1.0025 s of FG time asks calcClockParFg for 0.001 s per tick.
          fgClockPar = UtilVaParam.calcClockParFg(phaseTime / period);

          Debug.GetInstance().Log(1, "Tacktzeit: " + fgClockPar.time + "sec");
        }

        // Potential-Verarbeitung
        CycleTime = 0;
        foreach (StepDataAbs d in StepData)
        {
          // Only StepDataMeas reads the clock, so without an FG block no step depends on
          // fgClockPar.
          d.calcParameter(fgClockPar);
          // Effective times replace the requested ones, so CycleTime includes the rounding of each
          // step to whole ticks or pot time increments.
          CycleTime += d.effectiveStepTime;
          d.debugParameter();
        }

        Debug.GetInstance().Log(1, "Gesamtzeit vom Zyklus: " + CycleTime + "sec");

        if (fgExist())
        {
          // setFgArray has to follow calcParameter, because it reads each step's Steps and
          // DeltaVoltage.
          setFgArray();
          // modifyFgArray has to follow setFgArray, because it rewrites entries of the finished
          // FgMode list.
          modifyFgArray();
        }

        // Messwert auf eine Spannungsangabe
        isMeasUp = FgMode.Contains((byte)1);
        isMeasDn = FgMode.Contains((byte)2);
        indexMeasUp = FgMode.IndexOf((byte)1);
        indexMeasDn = FgMode.IndexOf((byte)2);

        // When both modes occur, the earlier index wins: up at index 4 and down at index 2 give
        // FgVoltage[2].
        if (isMeasUp & isMeasDn)
        {
          // BEIDE MODE VORHANDEN
          MeasVoltage = (indexMeasUp <= indexMeasDn) ? FgVoltage[indexMeasUp] : FgVoltage[indexMeasDn];
        }
        else if (isMeasUp)
        {
          // Nur UP vorhanden
          MeasVoltage = FgVoltage[indexMeasUp];
        }
        else if (isMeasDn)
        {
          // Nur DN vorhanden
          MeasVoltage = FgVoltage[indexMeasDn];
        }
        else
        {
          // Keine vorhanden
          MeasVoltage = 0;
        }
      }

      private void setFgArray()
      {
        // The counters restart at zero here, while the three lists are only appended to.
        fgSteps = 0;
        fgMeasSteps = 0;

        byte stepMode = 3;
        byte switch0V = 0;

        for (int i = IndexFirstFgStep; i <= IndexLastFgStep; i++)
        {
          // This cast relies on the contiguity rule kept by addAndCheckStep, which guarantees that
          // every index in this range holds a StepDataMeas.
          StepDataMeas stpMeasStep = (StepDataMeas)StepData[i];

          // Messung ADD und SUB
          if ((stpMeasStep.MeasMode == StepMeasMode.MEAS_ADD) || (stpMeasStep.MeasMode == StepMeasMode.MEAS_SUB))
          {
            // Only measuring modes add to the AD sample count; other modes still produce FG
            // samples.
            fgMeasSteps += stpMeasStep.Steps;
          }

          // StepMode mappen
          stepMode = VaCommandMapping.STEPMODE[stpMeasStep.MeasMode];

          // Set0V
          switch0V = (byte)((stpMeasStep.isSet0V) ? 8 : 0);

          // Flex-Steps einzeln aufbauen
          for (int k = 0; k < stpMeasStep.Steps; k++)
          {
            // Sample k lies at start + k * DeltaVoltage. With 10 samples from 0 V to 0.9 V,
            // DeltaVoltage is 0.1 V and the last sample reaches 0.9 V.
            FgVoltage.Add(stpMeasStep.startVoltage + (k * stpMeasStep.DeltaVoltage));
            FgMode.Add(stepMode);
            // Set0V is stored as the value 8 so that paramFg can OR it onto the mode byte.
            FgSet0V.Add(switch0V);
            fgSteps++;
          }
        }
      }

      /**
       * Ex-Register-Leiche ADD_GET: wird ersetzt durch 2ten Pulse/Knautschung
       */
      private void modifyFgArray()
      {
        int startIndex;
        // LastIndexOf returns -1 when a mode is absent, so both absent leaves the array unchanged.
        startIndex = FgMode.LastIndexOf((byte)1);

        int stopIndex;
        stopIndex = FgMode.LastIndexOf((byte)2);

        // The later of the last mode-1 and last mode-2 samples is marked. Modes 1, 1, 2, 2 give 1
        // and 3, so index 3 becomes 6; modes 2, 1, 1 give 2 and 0, so index 2 becomes 5. Index 0
        // is never marked, since both tests need a value above 0.
        if (startIndex > stopIndex & startIndex > 0)
        {
          FgMode[startIndex] = (byte)5;
          Debug.GetInstance().Log(1, "Index ADD_GET: " + startIndex);
        }
        else if (stopIndex > 0)
        {
          FgMode[stopIndex] = (byte)6;
          Debug.GetInstance().Log(1, "Index SUB_GET: " + stopIndex);
        }
        else
        {
          // Keine Messung beachten
        }
      }

      private void paramFg(VisitorVaIF visitor)
      {
        // Set before visitFg, because the visitor reads it through getFgRepeatState.
        FgRepeatState = determRepeatStateFg();

        // The vector is assembled inside UtilVaParam: initVector must come before the
        // setVectorElement calls, and getVector after them.
        UtilVaParam.initVector();

        int v;
        byte fg;

        for (int k = 0; k < FgVoltage.Count; k++)
        {
          // Each voltage is converted with the slope, offset and increment from commonData, so
          // commonData must already be assigned, as accept does.
          v = UtilVaParam.dacCoarseVoltage2Inc(FgVoltage[k], commonData.SlopeDac, commonData.OffsetDac, commonData.IncDac);
          // OR merges the mode and the Set0V value 8 into one byte; for example, mode 6 with Set0V
          // gives 14.
          fg = (byte)(FgMode[k] | FgSet0V[k]);

          UtilVaParam.setVectorElement(v, fg);
        }

        // Kept in the field so that getFgArray can hand it to the visitor during visitFg.
        fgVector = UtilVaParam.getVector();
        visitor.visitFg(this);
      }

      private void paramPotRamp(VisitorVaIF visitor, int index)
      {
        // Only potential steps are valid here; an FG index ends in the error branch, which is
        // logged, not thrown.
        if (StepData[index].isPotStep())
        {
          // Must be set before paramPot, because visitPot reads it. The values are 3 for a single
          // step, 1 for index 0, 2 for the last index and 0 otherwise.
          PotRepeatState = determRepeatStatePot(index);
          paramPot(visitor, index);
        }
        else
        {
          Debug.GetInstance().LogError(1, "ungültiger Schrittyp");
        }
      }

      /**
       * Parametrierung Potential
       */
      private void paramPot(VisitorVaIF visitor, int index)
      {
        // With a null visitor, the Pot fields are left unchanged and nothing is emitted.
        if (visitor != null)
        {
          StepDataPot aStep = (StepDataPot)StepData[index];

          // The step voltage is converted to DAC increments with the detector's slope, offset and
          // increment.
          PotPotential = UtilVaParam.dacCoarseVoltage2Inc(aStep.startVoltage, commonData.SlopeDac, commonData.OffsetDac, commonData.IncDac);
          PotTimeInc = aStep.PotTimePar.increment;
          PotTimeBase = aStep.PotTimePar.baseClass;
          PotIsSet0V = aStep.isSet0V;

          // visitPot reads the fields just set through getPotPotential, getPotTimeInc,
          // getPotTimeBase and getSwitchSet0V.
          visitor.visitPot(this);
        }
      }

      /**
       *  Interface VaDetectorParamFlexOptionsIF
       */

      /**
       * Kreieren eines neuen FlexStep des entsprechenden Typs STEP_MEAS oder STEP_POT
       */
      public VaDetectorParamFlexStepIF createNewStep<T>(T interfaceClass)
      {

        // The limit counts only steps already added, so created steps never passed to addNewStep
        // do not count. With 43 steps stored, the next creation is refused.
        if (StepData.Count >= VaCommandDetectorFlex.MAX_FLEX_STEPS)
        {
          throw new VaDetectorParamException(VaDetectorParamException.Reason.TOO_MANY_FLEX_STEPS, "Anzahl der Flexschritte überschritten. Maximal: " + MAX_FLEX_STEPS);
        }

        // The argument is matched by its ToString() text against the full names of the two step
        // interfaces; any other text is logged and thrown.
        if (interfaceClass.ToString() == "Velvivel.IC.Control.VADetector.Components.VaDetectorParamFlexStepMeasIF")
        {
          return new StepDataMeas(commonData);
        }
        else if (interfaceClass.ToString() == "Velvivel.IC.Control.VADetector.Components.VaDetectorParamFlexStepPotIF")
        {
          return new StepDataPot(commonData);
        }
        else
        {
          Debug.GetInstance().LogError(1, "ungültiger Parameter: " + interfaceClass);
          throw new IllegalArgumentException("ungültiger Parameter: " + interfaceClass);
        }
      }

      /**
       * Hinzufügen eines neuen FlexStep
       */
      public void addNewStep(VaDetectorParamFlexStepIF flexStep)
      {
        // The cast requires a StepDataAbs, which both step types returned by createNewStep are.
        StepDataAbs stepFlex = (StepDataAbs)flexStep;
        // A step time of zero or less is refused before the step is stored or checked for
        // position.
        if (stepFlex.stepTime <= 0)
        {
          throw new VaDetectorParamException(VaDetectorParamException.Reason.INVALID_FLEX_STEP, "Schrittzeit ungültig: " + stepFlex.stepTime);
        }
        addAndCheckStep(stepFlex);
      }

      /**
       * Kann implementiert und gesetzt werden, muss aber nicht zwingend gesetzt werden.
       */
      public void setCycles(int cycles)
      {
        // Optional; if it is never called, cycles stays -1.
        this.cycles = cycles;
      }

      /**
       *  Interface VaSequencePotentialIF
       */

      public int getPotRepeatState()
      {
        return PotRepeatState;
      }

      public int getPotPotential()
      {
        return PotPotential;
      }

      public int getPotTimeBase()
      {
        return PotTimeBase;
      }

      public int getPotTimeInc()
      {
        return PotTimeInc;
      }

      public int getSwitchSet0V()
      {
        // Potential steps report Set0V as 4, while function-generator samples carry it as 8 in
        // their mode byte.
        return (PotIsSet0V) ? 4 : 0;

      }

      /**
       *  Interface VaSequenceFgIF
       */

      public int getFgRepeatState()
      {
        return FgRepeatState;
      }

      public byte[] getFgArray()
      {
        return fgVector;
      }

      public int getFgArrayConfig()
      {
        return 8;
      }

      public int getFgArraySize()
      {
        // Number of samples written by setFgArray, which is the sum of Steps over the FG block.
        return fgSteps;
      }

      public int getFgArrayFrequency()
      {
        // The frequency and the averaging count both come from the clock parameters chosen in
        // determParam.
        return fgClockPar.param;
      }

      public int getFgNumMeanValues()
      {
        return fgClockPar.adParam;
      }

      public int getFgArrayCycles()
      {
        return 1;
      }

      public int getFgArrayStrech()
      {
        return 1;
      }

      /**
       *  Interface VaSweepControllerIF
       */

      public int getStartVoltage()
      {
        // In flex mode the sweep controller gets fixed settings: start 32768, no increment, upward
        // direction and only ramp 1 enabled.
        return 32768;
      }

      public int getIncDec()
      {
        return 0;
      }

      public int getSlope()
      {
        return UtilVaParamConst.SWEEP_DIRECTION_UP();
      }

      public int getNumSeqRepeat()
      {
        // -1 maps to 0x00FFFFFF (16777215); any other value is passed on unchanged.
        return (cycles == -1) ? 0x00FFFFFF : cycles;
      }

      public int getSweepRamp1()
      {
        return 1;
      }

      public int getSweepRamp2()
      {
        return 0;
      }

      public int getSweepRamp3()
      {
        return 0;
      }

      /**
       * Klasse StepDataAbs, Flex-Zeitstempen und Schalter
       */
      [Serializable]
      public abstract class StepDataAbs
      {
        /// <summary>
        /// stepTime is the requested duration; effectiveStepTime is the duration after
        /// calcParameter has rounded it.
        /// </summary>
        public double stepTime = 0;
        public double startVoltage = 0;
        public bool isSet0V = false;
        public double effectiveStepTime = 0;

        /// <summary>
        /// Must run before debugParameter and before the step's effective values or timing are
        /// read.
        /// </summary>
        public abstract void calcParameter(UtilVaParam.ClockPar clockPar);

        public abstract void debugParameter();

        public abstract bool isFgStep();

        public abstract bool isPotStep();

        protected abstract bool isRampStep();
      }

      /**
       * Klasse StepDataPot, Random Access Methoden (Potential)
       */
      [Serializable]
      public class StepDataPot : StepDataAbs, VaDetectorParamFlexStepPotIF, VaDetectorParamFlexStepIF
      {
        private VaCommonDataDetector commonData = null;
        /// <summary>
        /// Filled by calcParameter; paramPot and debugParameter read its fields, so calcParameter
        /// has to run first.
        /// </summary>
        private UtilVaParam.TimePar potTimePar = null;

        // XML-Parser
        public StepDataPot()
        {
        }

        // Detector
        public StepDataPot(VaCommonDataDetector commonData)
        {
          CommonData = commonData;
        }

        public VaCommonDataDetector CommonData
        {
          get { return commonData; }
          set { commonData = value; }
        }

        public UtilVaParam.TimePar PotTimePar
        {
          get { return potTimePar; }
          set { potTimePar = value; }
        }

        public override void calcParameter(UtilVaParam.ClockPar clockPar)
        {
          // Potential steps ignore the FG clock and get their own increment, base and rounded time
          // from calcTimePar.
          potTimePar = UtilVaParam.calcTimePar(stepTime);
          effectiveStepTime = potTimePar.roundTime;
        }

        public override bool isPotStep()
        {
          return true;
        }

        protected override bool isRampStep()
        {
          return false;
        }

        public override bool isFgStep()
        {
          return false;
        }

        public override void debugParameter()
        {
          StringBuilder strB = new StringBuilder();

          strB.Append("Flexstep POT");
          Debug.GetInstance().Log(1, strB.ToString());

          strB = new StringBuilder();
          strB.Append("Target: ");
          strB.Append("tStep = " + stepTime + "sec, ");
          strB.Append("U = " + startVoltage + "V, ");
          strB.Append("Set0V = " + isSet0V);
          Debug.GetInstance().Log(1, strB.ToString());

          strB = new StringBuilder();
          strB.Append("Effective: ");
          strB.Append(effectiveStepTime + "sec, ");
          // Shows the voltage after rounding to the DAC grid of the detector settings.
          strB.Append("U = " + UtilVaParam.roundDacCoarseVoltage(startVoltage, CommonData.SlopeDac, CommonData.OffsetDac, CommonData.IncDac) + "V, ");
          strB.Append("Steps: " + potTimePar.increment + ", Basis: " + potTimePar.baseClass);
          Debug.GetInstance().Log(1, strB.ToString());
        }

        // New Methodes (useInterface)
        public void setStepTime(double stepTime)
        {
          this.stepTime = stepTime;
        }

        public void setStepStartVoltage(double stepStartVoltage)
        {
          this.startVoltage = stepStartVoltage;
        }

        public void setSwitch0V(bool isSet0V)
        {
          this.isSet0V = isSet0V;
        }
      }

      /**
       * Klasse StepDataMeas, Sequntial Access Methoden (FunctionGenerator)
       */
      [Serializable]
      public class StepDataMeas : StepDataAbs, VaDetectorParamFlexStepMeasIF, VaDetectorParamFlexStepIF
      {
        private double endVoltage = 0;
        private VaCommonDataDetector commonData = null;
        private StepMeasMode measMode = StepMeasMode.PREPARE_SHIFT;
        /// <summary>
        /// Stays -99999 until calcParameter sets the real sample count.
        /// </summary>
        private int steps = VaCommandDetectorFlex.VALUE_NOT_SET;
        private double deltaVoltage = -9999;

        // XMl-Parser
        public StepDataMeas()
        {
        }

        // Detector
        public StepDataMeas(VaCommonDataDetector commonData)
        {
          CommonData = commonData;
        }

        public double EndVoltage
        {
          get { return endVoltage; }
          set { endVoltage = value; }
        }

        public StepMeasMode MeasMode
        {
          get { return measMode; }
          set { measMode = value; }
        }

        public int Steps
        {
          get { return steps; }
          set { steps = value; }
        }

        public double DeltaVoltage
        {
          get { return deltaVoltage; }
          set { deltaVoltage = value; }
        }

        public VaCommonDataDetector CommonData
        {
          get { return commonData; }
          set { commonData = value; }
        }

        public override void calcParameter(UtilVaParam.ClockPar clockPar)
        {
          // The step time is rounded to whole clock ticks: 0.01 s at 0.001 s per tick gives 10
          // samples and 0.01 s effective time, and 0.0104 s also gives 10.
          steps = (int)Math.Round(stepTime / clockPar.time);
          effectiveStepTime = steps * clockPar.time;

          // With 0 or 1 samples there is no interval to divide by, so DeltaVoltage is 0 and the
          // step stays at its start voltage.
          if (steps > 1)
          {
            deltaVoltage = (EndVoltage - startVoltage) / (steps - 1);
          }
          else
          {
            deltaVoltage = 0;
            Debug.GetInstance().LogWarning(1, "Clockzeit vom FG ist grösser als die Zeit vom Teilstück");
          }
        }

        public override bool isPotStep()
        {
          return false;
        }

        protected override bool isRampStep()
        {
          return false;
        }

        public override bool isFgStep()
        {
          return true;
        }

        public override void debugParameter()
        {
          StringBuilder strB = new StringBuilder();

          strB.Append("Flexstep FG");
          Debug.GetInstance().Log(1, strB.ToString());

          strB = new StringBuilder();
          strB.Append("Target: ");
          strB.Append("tStep = " + stepTime + "sec, ");
          strB.Append("Ustart = " + startVoltage + "V, ");
          strB.Append("Uend = " + EndVoltage + "V, ");
          strB.Append("Set0V = " + isSet0V + ", ");
          strB.Append("Mode = " + measMode);
          Debug.GetInstance().Log(1, strB.ToString());

          strB = new StringBuilder();
          strB.Append("Effective: ");
          strB.Append(effectiveStepTime + "sec, ");
          strB.Append("Ustart = " + UtilVaParam.roundDacCoarseVoltage(startVoltage, CommonData.SlopeDac, CommonData.OffsetDac, CommonData.IncDac) + "V, ");

          double roundUend;
          // Recomputes the reached end voltage from the sample count; it equals EndVoltage when
          // steps > 1 and startVoltage otherwise.
          roundUend = startVoltage + (deltaVoltage * (steps - 1));
          strB.Append("Uend = " + UtilVaParam.roundDacCoarseVoltage(roundUend, CommonData.SlopeDac, CommonData.OffsetDac, CommonData.IncDac) + "V, ");
          strB.Append("Uinc = " + deltaVoltage + "V, ");
          strB.Append("Steps: " + steps);
          Debug.GetInstance().Log(1, strB.ToString());
        }

        // New Methodes (useInterface)
        public void setStepTime(double stepTime)
        {
          this.stepTime = stepTime;
        }

        public void setStepStartVoltage(double stepStartVoltage)
        {
          this.startVoltage = stepStartVoltage;
        }

        public void setStepEndVoltage(double stepEndVoltage)
        {
          this.EndVoltage = stepEndVoltage;
        }

        public void setStepMeasMode(StepMeasMode measMode)
        {
          this.measMode = measMode;
        }

        public void setSwitch0V(bool isSet0V)
        {
          this.isSet0V = isSet0V;
        }
      }
    }
}
