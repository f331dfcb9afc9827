namespace Velvivel.IC.Control.VADetector.Components
{
	using Velvivel.IC.Control.VADetector.Utilities;

	/// <summary>
	/// Conversions between physical values (volts, seconds) and hardware parameters, plus a shared
	/// FG vector buffer. The buffer is static and has no locking, so vector building must not
	/// overlap between callers.
	/// </summary>
	public static class UtilVaParam
	{
	  /// <summary>
	  /// 3072 bytes holds 1024 entries of 3 bytes each (mode, DA high byte, DA low byte). That
	  /// matches ARRAY_SIZE.
	  /// </summary>
	  private static readonly byte[] fgVector = new byte[3072];
	  private static int fgVectorIndex;

	  public class TimePar
	  {
		public int increment;
		public int baseClass;
		public double roundTime;

		public TimePar()
		{
		}

		public TimePar(int increment, int baseClass, double roundTime)
		{
		  this.increment = increment;
		  this.baseClass = baseClass;
		  this.roundTime = roundTime;
		}
		public string toString()
		{
		  return "TimePar  increment = " + increment + ", base = " + baseClass + ", roundTime = " + string.Format("{0:F4}",roundTime) + "sec";
		}

		/// <summary>
		/// Shared instance with public mutable fields. Writing to it changes it for every user.
		/// </summary>
		public static TimePar NULL = new TimePar(0, 0, 0);
	  }

	  /// <summary>
	  /// A clock choice: the period in seconds, the hardware parameter, the A/D averaging count and
	  /// its parameter. The shorter constructor sets the A/D fields to -1, meaning they are not
	  /// given.
	  /// </summary>
	  public class ClockPar
	  {
		public double time;
		public int param;
		public int adMeanValues;
		public int adParam;
		public string description;

		public ClockPar()
		{
		}

		public ClockPar(double time, int param, int adMeanValues, int adParam, string description)
		{
		  this.time = time;
		  this.param = param;
		  this.adMeanValues = adMeanValues;
		  this.adParam = adParam;
		  this.description = description;
		}
		public ClockPar(double time, int param, string description)
		{
		  this.time = time;
		  this.param = param;
		  this.adMeanValues = -1;
		  this.adParam = -1;
		  this.description = description;
		}
		public ClockPar(ClockPar arg)
		{
		  this.time = arg.time;
		  this.param = arg.param;
		  this.adMeanValues = arg.adMeanValues;
		  this.adParam = arg.adParam;
		  this.description = arg.description;
		}

		public string toString()
		{
		  return "ClockPar  time = " + string.Format("{0:F4}",time) + "sec, param = " + param + ", adMeanValues = " + adMeanValues + ", adParam = " + adParam;
		}

	  }

	  /// <summary>
	  /// A clock plus an integer multiple of it. effTime is the step time the hardware will really
	  /// produce.
	  /// </summary>
	  public class ClockFactorPar : ClockPar
	  {
		public int factor;
		public double effTime;

		public ClockFactorPar(ClockPar clockPar, int factor, double effTime) : base(clockPar)
		{
		  this.factor = factor;
		  this.effTime = effTime;
		}
		public ClockFactorPar(ClockPar clockPar, int factor) : base(clockPar)
		{
		  this.factor = factor;
		  // Example: a 1.28 ms clock with factor 100 gives effTime = 0.128 s.
		  this.effTime = factor * clockPar.time;
		}
	  }

	  public static int dacCoarseVoltage2Inc(double voltage, double slopeDac)
	  {
		return dacCoarseVoltage2Inc(voltage, slopeDac, 0.0, UtilVaParamConst.DA_COARSE_INC());
	  }

	  /// <summary>
	  /// Transformiere eine Spannung in einen 16-Bit Wert für den DA-Wandler.
	  /// Die Spannung wird unter Berücksichtigung der
	  /// DA-Unsymmetrie (Offset), der DA-Steigung und der DA-Stufen (Inkrement) umgerechnet.
	  /// Gültiger Wertebereich: [-DAmax, DAmax]
	  /// </summary>
	  /// <param name="voltage"> gewünschte Spannung im Bereich des DA-Ausgangs (Feinpot).
	  /// Der Bereich liegt zwischen -DAmax und +DAmax.
	  /// </param>
	  /// <param name="slopeDac">   Spannungsteilertransferfaktor.
	  /// </param>
	  /// <param name="offsetDac">  DA-Unsymmetrie. Dieser Wert wird im Abgleich ermittelt und gespeichert.
	  /// Er korrigiert die Offsetabweichung im Bereich des DA-Ausgangs.
	  /// </param>
	  /// <param name="incDac">     DA-Stufen bzw. DA-Inkrement (2 * DAmax / 65535).
	  /// </param>
	  /// <returns>			    Wert für den DA-Wandler im Intveervalle 0 bis  65535 (0xFFFF)
	  /// </returns>
	  public static int dacCoarseVoltage2Inc(double voltage, double slopeDac, double offsetDac, double incDac)
	  {

		// The range check is done in whole microvolts so that values that are equal apart from
		// floating-point error are not rejected.
		int dummyVoltage_uV = (int) System.Math.Round(voltage * 1e6);
		int dummyMax = (int) System.Math.Round(UtilVaParamConst.DA_COARSE_MAX_AMPL() * 1e6);
		if (dummyVoltage_uV < -dummyMax || dummyVoltage_uV > dummyMax)
		{
		  Debug.GetInstance().LogError(1, "ungültige Sweep Spannung: " + voltage);
		  throw new IllegalArgumentException("ungültige Sweep Spannung: " + voltage);
		}
		// The offset is converted to steps. Unlike the voltage, it is not divided by the slope.
		double tmpValue = (voltage / incDac / slopeDac) + offsetDac / incDac;
		// Example with slope 1, offset 0 and DETECTOR: +1 V gives 32768 + round(1 / 321e-6) ≈
		// 35881.
		int retVal = UtilVaParamConst.DA_OUT_NULL + (int) System.Math.Round(1.0 * tmpValue);

		// The input range check does not account for slope or offset, so the result can still go
		// past 16 bits. Clamp it to the DA range.
		if (retVal > UtilVaParamConst.DA_OUT_MAX)
		{
		  retVal = UtilVaParamConst.DA_OUT_MAX;
		}

		if (retVal < UtilVaParamConst.DA_OUT_MIN)
		{
		  retVal = UtilVaParamConst.DA_OUT_MIN;
		}

		return retVal;
	  }
	  /// <summary>
	  /// Transformiere einen 16-Bit Wert für den DA-Wandler in eine Spannung.
	  /// Die Spannung wird unter Berücksichtigung der
	  /// DA-Unsymmetrie (Offset), der DA-Steigung und der DA-Stufen (Inkrement) umgerechnet.
	  /// Gültiger Wertebereich: [-DAmax, DAmax]
	  /// </summary>
	  /// <param name="dacInc"> Wert für den DA-Wandler im Intveervalle 0 bis  65535 (0xFFFF)
	  /// </param>
	  /// <param name="slopeDac">  Spannungsteilertransferfaktor.
	  /// </param>
	  /// <returns>			   gewünschte Spannung im Bereich des DA-Ausgangs (Grobpot).
	  /// Der Bereich liegt zwischen -DAmax und +DAmax.
	  /// </returns>
	  public static double dacCoarseInc2Voltage(int dacInc, double slopeDac)
	  {
		return dacCoarseInc2Voltage(dacInc, slopeDac, 0.0, UtilVaParamConst.DA_COARSE_INC());
	  }

	  /// <summary>
	  /// Transformiere einen 16-Bit Wert für den DA-Wandler in eine Spannung.
	  /// Die Spannung wird unter Berücksichtigung der
	  /// DA-Unsymmetrie (Offset), der DA-Steigung und der DA-Stufen (Inkrement) umgerechnet.
	  /// Gültiger Wertebereich: [-DAmax, DAmax]
	  /// </summary>
	  /// <param name="dacInc">    Wert für den DA-Wandler im Intveervalle 0 bis  65535 (0xFFFF)
	  /// </param>
	  /// <param name="slopeDac">  Spannungsteilertransferfaktor.
	  /// </param>
	  /// <param name="offsetDac">  DA-Unsymmetrie. Dieser Wert wird im Abgleich ermittelt und gespeichert.
	  /// Er korrigiert die Offsetabweichung im Bereich des DA-Ausgangs.
	  /// </param>
	  /// <param name="incDac">     DA-Stufen bzw. DA-Inkrement (2 * DAmax / 65535).
	  /// </param>
	  /// <returns> gewünschte Spannung im Bereich des DA-Ausgangs (Grobpot).
	  /// Der Bereich liegt zwischen -DAmax und +DAmax.
	  /// </returns>
	  public static double dacCoarseInc2Voltage(int dacInc, double slopeDac, double offsetDac, double incDac)
	  {

		// Inverse of dacCoarseVoltage2Inc, except that rounding and clamping are not undone.
		return 1.0 * incDac * slopeDac * (dacInc - UtilVaParamConst.DA_OUT_NULL - offsetDac / incDac);
	  }

	  /// <summary>
	  /// Returns the voltage the DA will really output for the requested value, after quantization
	  /// and clamping.
	  /// </summary>
	  public static double roundDacCoarseVoltage(double voltage, double slopeDac, double offsetDac, double incDac)
	  {
		int dacValue = dacCoarseVoltage2Inc(voltage, slopeDac, offsetDac, incDac);
		return dacCoarseInc2Voltage(dacValue, slopeDac, offsetDac, incDac);
	  }

	  public static int dacCoarseStepVoltage2Inc(double voltage, double slopeDac)
	  {
		return dacCoarseStepVoltage2Inc(voltage, slopeDac, UtilVaParamConst.DA_COARSE_INC());
	  }

	  /// <param name="voltage">   gewünschte Spannung im Bereich des DA-Ausgangs (Grobpot).
	  /// Der Bereich liegt zwischen 0 und 2 * DAmax.
	  /// </param>
	  /// <param name="slopeDac">   Spannungsteilertransferfaktor.
	  /// </param>
	  public static int dacCoarseStepVoltage2Inc(double voltage, double slopeDac, double incDac)
	  {

		// A step is a magnitude, not an absolute level. It is checked against 0..2 * DAmax with no
		// midpoint offset.
		int dummyVoltage_uV = (int) System.Math.Round(voltage * 1e6);
		int dummyMax = (int) System.Math.Round(2.0 * UtilVaParamConst.DA_COARSE_MAX_AMPL() * 1e6);
		if (dummyVoltage_uV < 0 || dummyVoltage_uV > dummyMax)
		{
		  Debug.GetInstance().LogError(1, "ungültige Spannung: " + voltage);
		  throw new IllegalArgumentException("ungültige Spannung: " + voltage);
		}
		int retVal = (int) System.Math.Round(voltage / incDac / slopeDac);

		// A step of zero would produce no ramp. Any positive request smaller than one DA step is
		// raised to the minimum step of 1.
		if (retVal <= 0)
		{
		  retVal = 1;
		}

		return retVal;
	  }

	  public static double dacCoarseStepInc2Voltage(int dacInc, double slopeDac)
	  {
		return dacCoarseStepInc2Voltage(dacInc, slopeDac, UtilVaParamConst.DA_COARSE_INC());
	  }

	  public static double dacCoarseStepInc2Voltage(int dacInc, double slopeDac, double incDac)
	  {

		return (dacInc * incDac * slopeDac);
	  }

	  /// <summary>
	  /// Transformiere eine Spannung in einen 16-Bit Wert für den DA-Wandler.
	  /// Die Spannung wird unter Berücksichtigung der DA-Steigung und
	  /// der DA-Stufen (Inkrement) umgerechnet.
	  /// Gültiger Wertebereich: [-DAmax, DAmax]
	  /// </summary>
	  /// <param name="voltage">   gewünschte Spannung im Bereich des DA-Ausgangs (Feinpot).
	  /// Der Bereich liegt zwischen -DAmax und +DAmax.
	  /// </param>
	  /// <param name="slopeDac">   Spannungsteilertransferfaktor.
	  /// </param>
	  /// <returns> Wert für den DA-Wandler im Intveervalle 0 bis  65535 (0xFFFF)
	  /// </returns>
	  public static int dacFineVoltage2Inc(double voltage, double slopeDac)
	  {

		int dummyVoltage_uV = (int) System.Math.Round(voltage * 1e6);
		int dummyMax = (int) System.Math.Round(UtilVaParamConst.DA_FINE_MAX_AMPL() * 1e6);
		if (dummyVoltage_uV < -dummyMax || dummyVoltage_uV > dummyMax)
		{
		  Debug.GetInstance().LogError(1, "ungültige Modulator Spannung: " + voltage);
		  throw new IllegalArgumentException("ungültige Modulator Spannung: " + voltage);
		}

		// The fine DA always uses DA_FINE_INC from the context and has no offset correction.
		double tmpValue = 1.0 * voltage / UtilVaParamConst.DA_FINE_INC() / slopeDac;

		int retVal = UtilVaParamConst.DA_OUT_NULL + (int) System.Math.Round(tmpValue);

		if (retVal > UtilVaParamConst.DA_OUT_MAX)
		{
		  retVal = UtilVaParamConst.DA_OUT_MAX;
		}

		if (retVal < UtilVaParamConst.DA_OUT_MIN)
		{
		  retVal = UtilVaParamConst.DA_OUT_MIN;
		}

		return retVal;
	  }
	  /// <summary>
	  /// Transformiere einen 16-Bit Wert für den DA-Wandler in eine Spannung.
	  /// Die Spannung wird unter Berücksichtigung der DA-Steigung und der DA-Stufen (Inkrement)
	  /// umgerechnet.
	  /// Gültiger Wertebereich: [-DAmax, DAmax]
	  /// </summary>
	  /// <param name="dacInc"> Wert für den DA-Wandler im Intveervalle 0 bis  65535 (0xFFFF)
	  /// </param>
	  /// <param name="slopeDac"> Spannungsteilertransferfaktor.
	  /// </param>
	  /// <returns> gewünschte Spannung im Bereich des DA-Ausgangs (Grobpot).
	  /// Der Bereich liegt zwischen -DAmax und +DAmax.
	  /// </returns>
	  public static double dacFineInc2Voltage(int dacInc, double slopeDac)
	  {

		return (dacInc - UtilVaParamConst.DA_OUT_NULL) * UtilVaParamConst.DA_FINE_INC() * slopeDac;
	  }

	  /// <summary>
	  /// Berechne die minimal einzustellenden Zeit für die einzelnen Sequenzen.
	  /// Das SI-Device verfügt eine Ganglinie (Sequenz), die unterschiedliche
	  /// Potentiale in genau definierte festgelegten Zeiten darstellen kann.
	  /// Hierzu hat die Ganglinie eine feste Abfolge von Sequenzen auf die
	  /// stattdessen Punkte eines Ganglinie verteilt werden können. Bei der
	  /// Abbildung der Zeiten sind bestimmte feste Zeitschritte (Inkrement) und
	  /// eine feste Grundzeit (BaseTime)festgelegt. Diese sind von dem eingestellte Zeitbereich (Class)
	  /// abhängig. Für das entsprechende RoundTime (Die Zeit die das SI-Device benötigt um die
	  /// Sequenzen wie verlangt auszuführen)muss nach folgender Formel gerechnet werden:
	  /// RoundTime = BaseTime * Increment
	  /// </summary>
	  /// <param name="time">  gewünschte Zeit in Sek.
	  /// </param>
	  /// <returns>       Time-Class: Die Instanz enthält den Zeitbasis, den Zeitinkrement und die gerechnete Sequenz-Zeit
	  /// </returns>
	  public static TimePar calcTimePar(double time)
	  {
		// Despite its name, this value is in milliseconds (time * 1e3). The check therefore works
		// at 1 ms resolution.
		int dummyTime_us = (int) System.Math.Round(time * 1e3);
		int dummyMax = (int) System.Math.Round(UtilVaParamConst.POT_MAX_TIME * 1e3);
		if (dummyTime_us < 0 || dummyTime_us > dummyMax)
		{
		  Debug.GetInstance().LogError(1, "ungültige Zeit: " + time);
		  throw new IllegalArgumentException("ungültige Zeit: " + time);
		}

		int baseClass;
		int increment;
		double roundTime;

		// Each threshold is 65535 increments of its time base. Example: 65535 * 80 us = 5.2428 s.
		// Choosing the finest base whose increment still fits in 16 bits keeps roundTime as close
		// as possible.
		if (time <= 5.2428)
		{
		  baseClass = UtilVaParamConst.POT_TIMEBASE_80US_PAR;
		  // Example: 1 s gives increment 12500 at base class 0, and roundTime = 1.0 s.
		  increment = (int) System.Math.Round(time / UtilVaParamConst.POT_TIMEBASE_80US_VALUE);
		  roundTime = UtilVaParamConst.POT_TIMEBASE_80US_VALUE * increment;
		}
		else if (time <= 83.8848)
		{
		  baseClass = UtilVaParamConst.POT_TIMEBASE_1_28MS_PAR;
		  increment = (int) System.Math.Round(time / UtilVaParamConst.POT_TIMEBASE_1_28MS_VALUE);
		  roundTime = UtilVaParamConst.POT_TIMEBASE_1_28MS_VALUE * increment;
		}
		else if (time <= 1342.1568)
		{
		  baseClass = UtilVaParamConst.POT_TIMEBASE_20_48MS_PAR;
		  increment = (int) System.Math.Round(time / UtilVaParamConst.POT_TIMEBASE_20_48MS_VALUE);
		  roundTime = UtilVaParamConst.POT_TIMEBASE_20_48MS_VALUE * increment;
		}
		else
		{
		  baseClass = UtilVaParamConst.POT_TIMEBASE_327_68MS_PAR;
		  increment = (int) System.Math.Round(time / UtilVaParamConst.POT_TIMEBASE_327_68MS_VALUE);
		  roundTime = UtilVaParamConst.POT_TIMEBASE_327_68MS_VALUE * increment;
		}
		return new TimePar(increment, baseClass, roundTime);
	  }

	  /// <summary>
	  /// Picks the LIVE_CLOCK_VALUES entry nearest to clockTime and returns a copy, so callers can
	  /// change it without touching the table. A distance is only accepted if it is below 1 s, so a
	  /// request far outside the table falls back to entry 0.
	  /// </summary>
	  public static ClockPar calcPotLiveClockPar(double clockTime)
	  {
		double temp_min, finalmin;
		int entry = 0;
		finalmin = 1.0;

		for (int i = 0; i < UtilVaParamConst.LIVE_CLOCK_VALUES.Length; i++)
		{
					temp_min = System.Math.Abs(UtilVaParamConst.LIVE_CLOCK_VALUES[i].time - clockTime);
		  if (temp_min < finalmin)
		  {
			entry = i;
			finalmin = temp_min;
		  }
		}
		return new ClockPar(UtilVaParamConst.LIVE_CLOCK_VALUES[entry]);
	  }

	  /// <summary>
	  /// Starts the range search in the middle of the allowed index span, rounding up. Example: min
	  /// 3 and max 8 give 6.
	  /// </summary>
	  public static int getStartRange(int minRangeIndex, int maxRangeIndex)
	  {
		if (minRangeIndex < 0 || minRangeIndex >= UtilVaParamConst.RANGE_TAB_SIZE())
		{
		  Debug.GetInstance().LogError(1, "Bereich minRangeIndex ungültig: " + minRangeIndex);
		  throw new IllegalArgumentException("Bereich minRangeIndex ungültig: " + minRangeIndex);
		}
		if (maxRangeIndex < 0 || maxRangeIndex >= UtilVaParamConst.RANGE_TAB_SIZE())
		{
		  Debug.GetInstance().LogError(1, "Bereich maxRangeIndex ungültig: " + maxRangeIndex);
		  throw new IllegalArgumentException("Bereich maxRangeIndex ungültig: " + maxRangeIndex);
		}
		return (int) System.Math.Ceiling((minRangeIndex + maxRangeIndex) / 2.0);
	  }
	/*******************************************************************************
	   FG-Vector method
	*******************************************************************************/

	  public static void initVector()
	  {
		// Resets the write position and fills every byte with 10. Unwritten entries therefore hold
		// 10 instead of 0.
		fgVectorIndex = 0;
		for (int i = 0; i < fgVector.Length; i++)
		{
		  fgVector[i] = 10;
		}
	  }

	  /// <summary>
	  /// Appends the same entry numbValues times. The index is not bounds-checked: going past 1024
	  /// entries throws IndexOutOfRangeException, and the index stays advanced.
	  /// </summary>
	  public static void setVectorElement(int numbValues, int potentialDa, byte mode)
	  {
		for (int i = 0; i < numbValues; i++)
		{
		  fgVector[fgVectorIndex++] = mode;
		  // The DA value is stored big-endian. Only the low 16 bits are kept.
		  fgVector[fgVectorIndex++] = (byte)((potentialDa >> 8) & 0xFF);
		  fgVector[fgVectorIndex++] = (byte)(potentialDa & 0xFF);
		}
	  }

	  public static void setVectorElement(int potentialDa, byte mode)
	  {
		fgVector[fgVectorIndex++] = mode;
		fgVector[fgVectorIndex++] = (byte)((potentialDa >> 8) & 0xFF);
		fgVector[fgVectorIndex++] = (byte)(potentialDa & 0xFF);
	  }


	  /// <summary>
	  /// Returns a copy of the buffer. Later writes through setVectorElement do not change arrays
	  /// already handed out.
	  /// </summary>
	  public static byte[] getVector()
	  {
		return Clone(fgVector);
	  }

	  private static byte[] Clone(byte[] data)
	  {
		return (data == null) ? null : (byte[]) data.Clone();
	  }

	  private static int[] Clone(int[] data)
	  {
		return (data == null) ? null : (int[]) data.Clone();
	  }

	  /// <summary>
	  /// Berechne die optimale Taktzeit unter Berücksichtigung der eingestellten gewünschten Potential-Zeit.
	  /// Das SI-Device verfügt unterschiedliche Frequenzen (Taktzeiten), die die Arbeit der Zeitschleifen steuern.
	  /// Die Taktzeit soll so gewählt werden, dass die Genauigkeit des eingesetzten DA-Zeitstufe (80 us) möglichst wenig beeinträchtigt wird.
	  /// Normalen Wert liegt die Taktzeit im 20 bis 1/100 mal kleiner als die DA-Zeitstufe.
	  /// </summary>
	  /// <param name="clockTime">    gewünschte Potential-Zeit in Sek (max. = 10)
	  /// </param>
	  /// <returns>      die passende Taktzeit abhängig von der gewünschten Potential-Zeit
	  /// </returns>
	  public static ClockPar calcClockParFg(double clockTime)
	  {
		// The upper limit comes from the last table entry. This relies on FG_CLOCK_VALUES being
		// sorted by ascending time.
		int arrayLength = UtilVaParamConst.FG_CLOCK_VALUES.Length;
		double maxTime = UtilVaParamConst.FG_CLOCK_VALUES[arrayLength - 1].time;
		if (clockTime < 0.0 || clockTime > maxTime)
		{
		  Debug.GetInstance().LogError(1, "ungültige FG-Zeit: " + clockTime);
		  throw new IllegalArgumentException("ungültige FG-Zeit: " + clockTime);
		}

		// Returns the shortest clock that is not shorter than clockTime. This returns the shared
		// table entry itself, not a copy.
		for (int i = 0; i < arrayLength; i++)
		{
		  if (UtilVaParamConst.FG_CLOCK_VALUES[i].time >= clockTime)
		  {
			return UtilVaParamConst.FG_CLOCK_VALUES[i];
		  }
		}
		Debug.GetInstance().LogError(1, "Keine mögliche Taktzeit gefunden! FG-Zeit : " + clockTime);
		throw new IllegalArgumentException("Keine mögliche Taktzeit gefunden! FG-Zeit : " + clockTime);
	  }

	  /// <summary>
	  /// Berechne die sowohl die optimale Taktzeit unter Berücksichtigung
	  /// der eingestellten gewünschten Potential-Zeit  als auch den Faktor für
	  /// für diesen Zeitschritt.
	  /// </summary>
	  /// <param name="stepTime">    gewünschte Potential-Zeit
	  /// </param>
	  /// <returns>          die Klock-Factor-Klass: Infornationen zu der eingestellten Takt- und Potential-Zeit
	  /// </returns>
	  public static ClockFactorPar calcStepTimePar(double stepTime)
	  {
		int stepTime_us = (int) System.Math.Round(stepTime * 1e6);
		int dummyMin = (int) System.Math.Round(UtilVaParamConst.MIN_MEAS_DATA_INTERVALTIME() * 1e6);
		// The upper limit is 10 s (MAX_FG_TIME), expressed in microseconds.
		int dummyMax = (int) System.Math.Round(1e7);
		if (stepTime_us < dummyMin || stepTime_us > dummyMax)
		{
		  Debug.GetInstance().LogError(1, "ungültige FG-Zeit: " + stepTime);
		  throw new IllegalArgumentException("ungültige FG-Zeit: " + stepTime);
		}

		// Aim for about 256 clock ticks per step. The table clock at or above stepTime / 256 is
		// the finest one that does not need many more ticks.
		double clockTimePar = stepTime / 256;

		for (int i = 0; i < UtilVaParamConst.FG_CLOCK_VALUES.Length; i++)
		{
		  if (UtilVaParamConst.FG_CLOCK_VALUES[i].time >= clockTimePar)
		  {
			clockTimePar = UtilVaParamConst.FG_CLOCK_VALUES[i].time;
			// Example: 0.1 s gives 0.1 / 256 ≈ 391 us. The table gives 640 us, so the factor is
			// round(156.25) = 156 and effTime = 99.84 ms.
			int factor = (int) System.Math.Round(stepTime / clockTimePar);
			stepTime = clockTimePar * factor;
			return new ClockFactorPar(UtilVaParamConst.FG_CLOCK_VALUES[i], factor, stepTime);
		  }
		}
		Debug.GetInstance().LogError(1, "Keine mögliche Taktzeit gefunden! stepTime = " + stepTime);
		throw new IllegalArgumentException("Keine mögliche Taktzeit gefunden! stepTime = " + stepTime);
	  }
	}

}
