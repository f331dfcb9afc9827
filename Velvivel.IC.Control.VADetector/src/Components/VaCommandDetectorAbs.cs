/*
 * Abstract base for detector commands that gathers measurement and rangefinder settings through
 * validating setters and reports them through getters that serve the parameter interfaces it
 * implements. Range indices and compensation levels are checked when set, and bad values are
 * logged and rejected with IllegalArgumentException. The range table is built by addRange from
 * option enums mapped through VaCommandMapping. When parameters go out, paramMode writes the end
 * voltage (converted to DAC increments) and the mode settings into commonData before calling the
 * base. paramData fills a default nine-entry table if none was added, then lets the visitor read
 * measurement values and then ranges.
 */
using System;
using System.Collections.Generic;
using Velvivel.IC.Control.VADetector.Utilities;

namespace Velvivel.IC.Control.VADetector.Components
{
    public abstract class VaCommandDetectorAbs : VaCommandAbs, VaDetectorParamIF, VaDetectorParamOptionsIF, VaMeasValueIF, VaRangeIF
    {
        /// <summary>
        /// This field is private and nothing in the class changes it. Every branch that tests it
        /// therefore takes the non-prototype path: the R list in paramData and the mapped values in
        /// the filter getters.
        /// </summary>
        private bool ELCD_PROTOTYP = false;
        /// <summary>
        /// Stays NONE until a subclass assigns it; getCommandType returns it.
        /// </summary>
        protected CommandType commandType = CommandType.NONE;
        /// <summary>
        /// Read only by getMeasValueType, which maps it to a string.
        /// </summary>
        protected ELCDOutputParamOptionsIF.MeasMode measMode = ELCDOutputParamOptionsIF.MeasMode.CURRENT_CHARGE;
        private MeasChanel measChanel = MeasChanel.TP_UFI;
        private OperationMode operationMode = OperationMode.POT;
        private FeedbackMode feedbackMode = FeedbackMode.INF;
        private TestElectrode testElectrode = TestElectrode.OFF;
        private TestMeas testMeas = TestMeas.OFF;
        private ELCDOutputParamOptionsIF.KonfigMode konfigMode = ELCDOutputParamOptionsIF.KonfigMode.MODE_0V;

        // Measurement sequence
		protected int numInterpolValuesDeformation = 10;	// Anzahl interpolierte Messwerte während einer Deformation
	    	/// <summary>
	    	/// Neither interpolation count is checked by its setter; the getters return them
	    	/// unchanged.
	    	/// </summary>
	    	protected int numInterpolValuesRangeChanged = 1;	// Anzahl interpolierte Messwerte bei Messbereichsumschaltung	
		
	    	// Rangefinder
		protected int maxLimitRange = 5;	// max limit Messbereich
		/// <summary>
		/// Start, min and max are positions in rangefinderTable, not range codes. With the default
		/// table, index 0 is R_20MA with V_1, and the default max of 5 is R_200NA with V_1.
		/// </summary>
		protected int minLimitRange = 0;	// min limit Messbereich
		protected int startRange = 0;	// Start Messbereich
       	/// <summary>
       	/// Stays 0.0 if setEndVoltage is never called; paramMode converts it again on every call.
       	/// </summary>
       	private double endVoltage;
		/// <summary>
		/// Reported by getRangefinderPark and validated like the other range indices.
		/// </summary>
		private int potRange = 0;		// Enflow-Messbereich
		/// <summary>
		/// The filter states are stored as set and turned into ints only in the filter getters,
		/// through VaCommandMapping.
		/// </summary>
		private ELCDOutputParamOptionsIF.FilterState filterR2UA = ELCDOutputParamOptionsIF.FilterState.OFF;	// filterizing Messbereich < 2µA
		private ELCDOutputParamOptionsIF.FilterState filterR200NA = ELCDOutputParamOptionsIF.FilterState.OFF;	// filterizing Messbereich 200nA
		private ELCDOutputParamOptionsIF.FilterState filterR200NASpez = ELCDOutputParamOptionsIF.FilterState.OFF;	// filterizing limit to Speicherung
		private ELCDOutputParamOptionsIF.RangeWait rangeWait = ELCDOutputParamOptionsIF.RangeWait.WAIT;		// Messbereichswarten
		/// <summary>
		/// Each compensation level must stay within 0 to 255, as checkCompPegel enforces. UFI and
		/// MUX start with the same four defaults.
		/// </summary>
		protected int pegelUfiA = 242;	// UFI A
	    	protected int pegelUfiB =  13;	// UFI B
	    	protected int pegelUfiC = 138;	// UFI C
	    	protected int pegelUfiD = 117;	// UFI D
	    	protected int pegelMuxA = 242;	// MUX A
	    	protected int pegelMuxB =  13;	// MUX B
	    	protected int pegelMuxC = 138;	// MUX C
	    	protected int pegelMuxD = 117;	// MUX D
	    	
	    
		

		/// <summary>
		/// Filled by addRange calls or, if still empty when paramData runs, by the default set. A
		/// range's position in this list is the index used by start, the limits and pot.
		/// </summary>
		protected List<UtilVaRange> rangefinderTable = new List<UtilVaRange>();
		/// <summary>
		/// Starts at the first clock entry; getMeasTime multiplies its time by the value count.
		/// </summary>
		protected UtilVaParam.ClockPar fgClockPar = UtilVaParamConst.FG_CLOCK_VALUES[0];
		protected int fgSteps = 0;
		/// <summary>
		/// Any value below 1 makes getNumMeasValues report 1.
		/// </summary>
		protected int fgMeasSteps = 0;
		protected byte[] fgVector;

        /// <summary>
        /// The end voltage is converted with the SlopeDac, OffsetDac and IncDac that commonData
        /// holds at the moment of the call, so those must be set before this runs.
        /// </summary>
        protected void paramMode(VisitorVaIF visitor, int infoNumber)
        {
		    // Logs the three filter states at level 1 before anything is written.
		    Debug.GetInstance().Log(1,
					    "filterR2UA: " + filterR2UA +
					    "; filterR200NA: " + filterR200NA +
					    "; filterR200NASpez: " + filterR200NASpez);
            commonData.EndVoltageDac = UtilVaParam.dacCoarseVoltage2Inc(endVoltage, commonData.SlopeDac, commonData.OffsetDac, commonData.IncDac);

            commonData.OperationMode = operationMode;
            commonData.FeedbackMode = feedbackMode;
            commonData.MeasChanel = measChanel;
            commonData.TestElectrode = testElectrode;
            commonData.TestMeas = testMeas;
            commonData.KonfigMode = konfigMode;

            // Runs last, once commonData holds this command's end voltage and modes.
            base.paramMode(visitor, infoNumber);
        }

        protected void paramData(VisitorVaIF visitor)
        {
            // Defaults go only into an empty table. Ranges added earlier through addRange
            // therefore replace the whole default set, and repeated calls add no duplicates.
            if (rangefinderTable.Count == 0)
            {
                // Since ELCD_PROTOTYP is false, the else list is used. It yields index 0 R_20MA, 1
                // R_2MA, 2 R_200UA, 3 R_20UA, 4 R_2UA, then 5 to 8 R_200NA with V_1, V_10, V_100
                // and V_1000. Every entry waits W_2560us both up and down.
                if (ELCD_PROTOTYP)
                {
                    // ELCD-Prototyp Messbereiche
                    addRange(ELCDOutputParamOptionsIF.RangeResistor.R_2MA, ELCDOutputParamOptionsIF.RangeSense.V_1, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us);      //M3
                    addRange(ELCDOutputParamOptionsIF.RangeResistor.R_200UA, ELCDOutputParamOptionsIF.RangeSense.V_1, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us);    //M5
                    addRange(ELCDOutputParamOptionsIF.RangeResistor.R_20UA, ELCDOutputParamOptionsIF.RangeSense.V_1, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us);     //M7
                    addRange(ELCDOutputParamOptionsIF.RangeResistor.R_2UA, ELCDOutputParamOptionsIF.RangeSense.V_1, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us);      //M9
                    addRange(ELCDOutputParamOptionsIF.RangeResistor.R_200NA, ELCDOutputParamOptionsIF.RangeSense.V_1, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us);    //M12
                    addRange(ELCDOutputParamOptionsIF.RangeResistor.R_200NA, ELCDOutputParamOptionsIF.RangeSense.V_10, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us);   //M11
                    addRange(ELCDOutputParamOptionsIF.RangeResistor.R_200NA, ELCDOutputParamOptionsIF.RangeSense.V_100, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us);  //M10
                    addRange(ELCDOutputParamOptionsIF.RangeResistor.R_200NA, ELCDOutputParamOptionsIF.RangeSense.V_1000, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us); //M8
                }
                else
				{
				// bei VA Detector mit 20mA (r1000, r200, r20) 
				addRange(ELCDOutputParamOptionsIF.RangeResistor.R_20MA, ELCDOutputParamOptionsIF.RangeSense.V_1, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us);      //R2
				addRange(ELCDOutputParamOptionsIF.RangeResistor.R_2MA, ELCDOutputParamOptionsIF.RangeSense.V_1, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us);      //R3
				addRange(ELCDOutputParamOptionsIF.RangeResistor.R_200UA, ELCDOutputParamOptionsIF.RangeSense.V_1, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us);    //R5
				addRange(ELCDOutputParamOptionsIF.RangeResistor.R_20UA, ELCDOutputParamOptionsIF.RangeSense.V_1, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us);     //R7
				addRange(ELCDOutputParamOptionsIF.RangeResistor.R_2UA, ELCDOutputParamOptionsIF.RangeSense.V_1, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us);      //R9
				addRange(ELCDOutputParamOptionsIF.RangeResistor.R_200NA, ELCDOutputParamOptionsIF.RangeSense.V_1, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us);    //R12
				addRange(ELCDOutputParamOptionsIF.RangeResistor.R_200NA, ELCDOutputParamOptionsIF.RangeSense.V_10, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us);   //R11
				addRange(ELCDOutputParamOptionsIF.RangeResistor.R_200NA, ELCDOutputParamOptionsIF.RangeSense.V_100, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us);  //R10
				addRange(ELCDOutputParamOptionsIF.RangeResistor.R_200NA, ELCDOutputParamOptionsIF.RangeSense.V_1000, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us, ELCDOutputParamOptionsIF.RangeWaitTime.W_2560us); //R8
				}
            }
            // Measurement values are visited before ranges, and both visits receive this object.
            visitor.visitMeasValue(this);
            visitor.visitRange(this);
        }

        public CommandType getCommandType()
        {
            return commandType;
        }

        public void setMeasMode(ELCDOutputParamOptionsIF.MeasMode measMode)
        {
            this.measMode = measMode;
        }

        public void setEndVoltage(double endVoltage)
        {
            this.endVoltage = endVoltage;
        }
            
        public void setChanel(MeasChanel chanel)
        {
        	measChanel=chanel;
        }
        
        public void setOperationMode(OperationMode operationMode)
        {
        	this.operationMode = operationMode;
        }
        public void setFeedbackMode(FeedbackMode feedbackMode)
        {
        	this.feedbackMode = feedbackMode;
        }
        public void setTestElectrode(TestElectrode testElectrode)
        {
        	this.testElectrode = testElectrode;
        }
        public void setTestMeas(TestMeas testMeas)
        {
        	this.testMeas = testMeas;
        }
        public void setKonfigMode(ELCDOutputParamOptionsIF.KonfigMode konfigMode)
        {
        	this.konfigMode = konfigMode;
        }
		public void setNumInterpolValuesDeformation( int numInterpolValuesDeformation )
		{
			this.numInterpolValuesDeformation = numInterpolValuesDeformation;
		}

		public void setNumInterpolValuesRangeChanged( int numInterpolValuesRangeChanged )
		{
			this.numInterpolValuesRangeChanged = numInterpolValuesRangeChanged;
		}

		/// <summary>
        /// Hilfsfunktion zum Hinzufügen der Messbereich-Machine-Parameter.
        /// </summary>
        /// <param name="rangeResistor"></param>
        /// <param name="rangeSense"></param>
        /// <param name="waitUp">Wartezeit nach Hochschalten</param>
        /// <param name="waitDown">Wartezeit nach Runterschalten</param>
        public void addRange(ELCDOutputParamOptionsIF.RangeResistor rangeResistor, ELCDOutputParamOptionsIF.RangeSense rangeSense, ELCDOutputParamOptionsIF.RangeWaitTime waitUp, ELCDOutputParamOptionsIF.RangeWaitTime waitDown)
        {
            // Once the table holds RANGE_TAB_SIZE() entries, the error is logged, the exception is
            // thrown, and nothing is added.
            if (rangefinderTable.Count >= UtilVaParamConst.RANGE_TAB_SIZE())
            {
                Debug.GetInstance().LogError(1, "Anzahl Messbereiche überschritten!");
                throw new IllegalArgumentException("Anzahl Messbereiche überschritten!");
            }
            UtilVaRangeDetector.Resistor resistor;
            // Each option is mapped through a VaCommandMapping dictionary. If any of the four
            // lookups misses, the method returns without adding anything and without an error. The
            // table then comes out shorter and the indices of later entries move down.
            if (VaCommandMapping.RESISTOR.TryGetValue(rangeResistor, out resistor))
            {
                UtilVaRangeDetector.Sense sense;
                if (VaCommandMapping.SENSE.TryGetValue(rangeSense, out sense))
                {
                    UtilVaRange.RangefinderWait wUp;
                    if (VaCommandMapping.WAIT.TryGetValue(waitUp, out wUp))
                    {
                        UtilVaRange.RangefinderWait wDown;
                        if (VaCommandMapping.WAIT.TryGetValue(waitDown, out wDown))
                        {
                            // The new range computes its calcFactor from the mapped resistor and
                            // sense, as in UtilVaRangeDetector.FillValues.
                            UtilVaRangeDetector range = new UtilVaRangeDetector(
                                resistor,
                                sense,
                                wUp,
                                wDown
                                );
                            // Appended at the end, so the order of the addRange calls fixes each
                            // range's index.
                            rangefinderTable.Add(range);
                        }
                    }
                }
            }
        }

        public void setMinLimitRange(int minLimitRange)
        {
            // Checked against the table capacity, not the number of ranges added so far, so these
            // setters can be called before the table is filled. Min, max and start are not checked
            // against each other.
            checkRangeIndex(minLimitRange, "Min");
            this.minLimitRange = minLimitRange;
        }

        public void setMaxLimitRange(int maxLimitRange)
        {
            checkRangeIndex(maxLimitRange, "Max");
            this.maxLimitRange = maxLimitRange;
        }

        public void setStartRange(int startRange)
        {
            checkRangeIndex(startRange, "Start");
            this.startRange = startRange;
        }

        /// <summary>
        /// Messbereich für Warten / Einfließen
        /// </summary>
        /// <param name="potRange"></param>
        public void setPotRange(int potRange)
        {
            checkRangeIndex(potRange, "Pot");
            this.potRange = potRange;
        }

        /// <summary>
        /// aktiviert/deaktiviert den Filter für Messbereich &lt; 2µA
        /// </summary>
        /// <param name="state"></param>
        public void setFilter2UA(ELCDOutputParamOptionsIF.FilterState state)
        {
            // The three filter setters only store the state; it is mapped later in
            // getRangefinderFilter and getRangefinderFilterSpez.
            filterR2UA = state;
        }

        /// <summary>
        /// aktiviert/deaktiviert den Filter für Messbereich 200nA
        /// </summary>
        /// <param name="state"></param>
        public void setFilter200NA(ELCDOutputParamOptionsIF.FilterState state)
        {
            filterR200NA = state;
        }

        /// <summary>
        /// aktiviert/deaktiviert den Filter für den Schwellwert für Speicherung im Messbereich 200nA
        /// </summary>
        /// <param name="state"></param>
        public void setFilter200NASpez(ELCDOutputParamOptionsIF.FilterState state)
        {
            filterR200NASpez = state;
        }

        /// <summary>
        /// Stored as given; getRangefinderEnableWait turns it into an int.
        /// </summary>
        public void setRangefinderWait(ELCDOutputParamOptionsIF.RangeWait rangeWait)
        {
            this.rangeWait = rangeWait;
        }

        /// <summary>
        /// Compensation Potential UFI A.
        /// </summary>
        /// <param name="pegelUfiA"></param>
        public void setUfiA(int pegelUfiA)
        {
            // Each compensation setter rejects values outside 0 to 255 before storing, so a failed
            // call leaves the old level in place.
            checkCompPegel(pegelUfiA, "UFI A");
            this.pegelUfiA = pegelUfiA;
        }

        /// <summary>
        /// Compensation Potential UFI B.
        /// </summary>
        /// <param name="pegelUfiB"></param>
        public void setUfiB(int pegelUfiB)
        {
            checkCompPegel(pegelUfiB, "UFI B");
            this.pegelUfiB = pegelUfiB;
        }

        /// <summary>
        /// Compensation Potential UFI C.
        /// </summary>
        /// <param name="pegelUfiC"></param>
        public void setUfiC(int pegelUfiC)
        {
            checkCompPegel(pegelUfiC, "UFI C");
            this.pegelUfiC = pegelUfiC;
        }

        /// <summary>
        /// Compensation Potential UFI D
        /// </summary>
        /// <param name="pegelUfiD"></param>
        public void setUfiD(int pegelUfiD)
        {
            checkCompPegel(pegelUfiD, "UFI D");
            this.pegelUfiD = pegelUfiD;
        }

        /// <summary>
        /// Compensation Potential MUX A
        /// </summary>
        /// <param name="pegelMuxA"></param>
        public void setMuxA(int pegelMuxA)
        {
            checkCompPegel(pegelMuxA, "MUX A");
            this.pegelMuxA = pegelMuxA;
        }

        /// <summary>
        /// Compensation Potential MUX B
        /// </summary>
        /// <param name="pegelMuxB"></param>
        public void setMuxB(int pegelMuxB)
        {
            checkCompPegel(pegelMuxB, "MUX B");
            this.pegelMuxB = pegelMuxB;
        }

        /// <summary>
        /// Compensation Potential MUX C
        /// </summary>
        /// <param name="pegelMuxC"></param>
        public void setMuxC(int pegelMuxC)
        {
            checkCompPegel(pegelMuxC, "MUX C");
            this.pegelMuxC = pegelMuxC;
        }

        /// <summary>
        /// Compensation Potential MUX D
        /// </summary>
        /// <param name="pegelMuxD"></param>
        public void setMuxD(int pegelMuxD)
        {
            checkCompPegel(pegelMuxD, "MUX D");
            this.pegelMuxD = pegelMuxD;
        }

        /// <summary>
        /// Accepts 0 through RANGE_TAB_SIZE(), both ends included. Any other value is logged at
        /// level 1 and causes an IllegalArgumentException that names which index was wrong, for
        /// example "Min".
        /// </summary>
        private void checkRangeIndex(int rangeIndex, string type)
        {
            if (rangeIndex < 0 || rangeIndex > UtilVaParamConst.RANGE_TAB_SIZE())
            {
                String text = "ungültiger Index vom " + type + "-Messbereichsindex: " + rangeIndex;

                Debug.GetInstance().LogError(1, text);
                throw new IllegalArgumentException(text);
            }
        }

        private void checkCompPegel(int pegel, string type)
        {
            // Accepts 0 to 255 inclusive, the range of one unsigned byte. For example, 256 or -1
            // is logged and rejected.
            if (pegel < 0 || pegel > 255)
            {
                String text = "Ungültiger Pegel " + type + ": " + pegel;

                Debug.GetInstance().LogError(1, text);
                throw new IllegalArgumentException(text);
            }
        }

        public string getMeasValueType()
        {
            string val;

            // If measMode has no mapping, TryGetValue leaves val null, and null is returned.
            VaCommandMapping.MEASMODE.TryGetValue(measMode, out val);
            return val;
        }

        public int getNumMeasValues()
        {
            // The count is never below 1; with the default fgMeasSteps of 0, it is 1.
            if (fgMeasSteps < 1)
            {
                return 1;
            }
            else
            {
                return fgMeasSteps;
            }
        }

        public double getMeasTime()
        {
            // Clock time multiplied by the value count. For example, fgMeasSteps 200 gives 200
            // times fgClockPar.time, while fgMeasSteps 0 gives one clock time.
            return( fgClockPar.time * getNumMeasValues() );
        }

		public int getNumInterpolValuesDeformation()
		{
			return (numInterpolValuesDeformation);
		}

		public int getNumInterpolValuesRangeChanged()
		{
			return (numInterpolValuesRangeChanged);
		}

        /// <summary>
        /// Returns the table field itself, so changes made through it change this command's ranges;
        /// getRangeParameters returns the same list.
        /// </summary>
        public List<UtilVaRange> getRangeFactors()
        {
            return rangefinderTable;
        }

        public int getRangefinderStart()
        {
            return startRange;
        }

        public int getRangefinderMaxLimit()
        {
            return maxLimitRange;
        }

        public int getRangefinderMinLimit()
        {
            return minLimitRange;
        }

        /// <summary>
        /// The pot range index is what gets reported as the park range.
        /// </summary>
        public int getRangefinderPark()
        {
            return potRange;
        }

        public int getRangefinderEnableWait()
        {
            int val;

            // If rangeWait has no mapping, val stays 0.
            VaCommandMapping.WAITSETTING.TryGetValue(rangeWait, out val);
            return val;
        }

        public int getRangefinderFilter()
        {
            // ELCD_PROTOTYP is false, so the mapped branch runs.
            if (ELCD_PROTOTYP)
            {
                return 0;
            }
            else
            {
                int filter200NA;
                int filter2UA;

                // Each filter state maps to an int, and the two ints are ORed into one value. A
                // state missing from its map contributes 0.
                VaCommandMapping.FILTER200NA.TryGetValue(filterR200NA, out filter200NA);
                VaCommandMapping.FILTER2UA.TryGetValue(filterR2UA, out filter2UA);
                return filter200NA | filter2UA;
            }
        }

        public int getRangefinderFilterSpez()
        {
            if (ELCD_PROTOTYP)
            {
                return 0;
            }
            else
            {
                int filter200NASpez;

                // A state missing from the map yields 0.
                VaCommandMapping.FILTER200NASPEZ.TryGetValue(filterR200NASpez, out filter200NASpez);
                return filter200NASpez;
            }
        }

        /// <summary>
        /// The UFI and MUX getters return the stored levels unchanged, all within 0 to 255 because
        /// of the setters' checks.
        /// </summary>
        public int getRangefinderUfiA()
        {
            return pegelUfiA;
        }

        public int getRangefinderUfiB()
        {
            return pegelUfiB;
        }

        public int getRangefinderUfiC()
        {
            return pegelUfiC;
        }

        public int getRangefinderUfiD()
        {
            return pegelUfiD;
        }

        public int getRangefinderMuxA()
        {
            return pegelMuxA;
        }

        public int getRangefinderMuxB()
        {
            return pegelMuxB;
        }

        public int getRangefinderMuxC()
        {
            return pegelMuxC;
        }

        public int getRangefinderMuxD()
        {
            return pegelMuxD;
        }

        /// <summary>
        /// Returns the same list object as getRangeFactors.
        /// </summary>
        public List<UtilVaRange> getRangeParameters()
        {
            return rangefinderTable;
        }
    }
}
