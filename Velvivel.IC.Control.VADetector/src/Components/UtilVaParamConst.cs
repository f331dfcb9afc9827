/*
 * Holds fixed register codes, flag bits, timebases and clock tables for the device, plus limits
 * that depend on a process-wide Context. The context-dependent methods throw IllegalStateException
 * while the context is NONE. setContext must therefore run before them and before any UtilVaParam
 * conversion that calls them. Both clock tables are in ascending time order, and the UtilVaParam
 * lookups rely on this: calcClockParFg and calcStepTimePar take the first FG entry at or above a
 * time, and calcClockParFg treats the last entry as the maximum.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
	using Velvivel.IC.Control.VADetector.Utilities;

	public static class UtilVaParamConst
	{

	  public const int SEQUENCE_SIZE = 50;

	  public const int SEQUENCE_MAX_CYCLES = 16777215; // 24 Bit;
	  public const int SEQUENCE_FLOW_STANDARD = 0x00;
	  public const int SEQUENCE_FLOW_LABEL = 0x01;
	  public const int SEQUENCE_FLOW_GOTO_LABEL = 0x02;
	  public const int SEQUENCE_FLOW_REPEAT = 0x03;
	  public const int SEQUENCE_INFO_START = 0x00;

	  public const int SEQUENCE_INFO_NEXT_HOLD = 0x3E;
	  public const int SEQUENCE_INFO_END = 0x3F;
	  public const int SEQUENCE_ACKNOWLEDGE_OFF = 0x00;
	  public const int SEQUENCE_ACKNOWLEDGE_ON = 0x40;
	  public const int SEQUENCE_LIVEDATA_OFF = 0x00;
	  public const int SEQUENCE_LIVEDATA_ON = 0x04;
	  public const int DA_SIGN = 1; // -> MSB (Vorzeichen-Bit)
	  public const int DA_OUT_MIN = 0;
	  /// <summary>
	  /// This is the midscale code: UtilVaParam maps 0 V to 0x8000 and clamps its results to
	  /// DA_OUT_MIN..DA_OUT_MAX.
	  /// </summary>
	  public const int DA_OUT_NULL = 0x8000; // 32768;
	  public const int DA_OUT_MAX = 0xFFFF; // 65535;

	  public const int RANGE_FINDER_WAIT = 0;
	  public const int RANGE_FINDER_NO_WAIT = 1;
	  public const int RANGE_FINDER_DC_CURRENT = 0x00;
	  public const int RANGE_FINDER_AC_CURRENT = 0x10;
	  public const int RANGE_FINDER_DC_VOLTAGE = 0x20;

	  public const int FILTER_2UA_OFF = 1;
	  public const int FILTER_2UA_ON = 0;
	  public const int FILTER_200NA_OFF = 2;
	  public const int FILTER_200NA_ON = 0;
	  public const int SPEZFILTER_200NA_OFF = 32;
	  public const int SPEZFILTER_200NA_ON = 0;

	  public const int RV_OFF = 0x38;
	  public const int RV_POT = 0x30;
	  public const int RV_GAL = 0x18;
	  public const int RV_REF = 0x28;
	  public const int RV_V2 = 0;
	  public const int RV_VINF = 64;
	  public const int RV_P1 = 6;
	  public const int RV_P2 = 5;
	  public const int RV_P12 = 4;
	  public const int RV_P123 = 0;
	  public const int RV_P3 = 3;

	  public const int RV_VAD_OFF = 40;
	  public const int RV_VAD_POT = 32;
	  public const int RV_VAD_GAL = 8;
	  public const int RV_VAD_V2 = 0;
	  public const int RV_VAD_VINF = 64;

	  public const int LOOP_OPEN = 0x00;
	  public const int LOOP_CLOSE = 0x40;

	  public const int MUX_VTREF = 0xBE0;
	  public const int MUX_0V = 0xBE4;
	  public const int MUX_GK = 0xBE8;
	  public const int MUX_FEIN_DAC = 0xBEC;
	  public const int MUX_GROB_DAC = 0xBF0;
	  public const int MUX_0V_2 = 0xBF4;
	  public const int MUX_UFIDC = 0xF98;
	  public const int MUX_UFIAC = 0xEB8;
	  public const int MUX_0V_MEAS = 0xBF8;
	  public const int MUX_URM = 0x7F8;
	  public const int MUX_REFA_KOMP = 0xDD8;
	  public const int MUX_PT1000 = 0xBFC;
	  public const int MUX_VAD_TEMP_ADC = 0x00;
	  public const int MUX_VAD_GROB = 0x04;
	  public const int MUX_VAD_FEIN = 0x08;
	  private const bool ELCD_PROTOTYP = false;
	  public const int MUX_VAD_TP_AC = 0x1C;
	  public const int MUX_VAD_TP_UPOT = 0x10;
	  public const int MUX_VAD_TP_AC_SH = 0x18;
	  public const int MUX_VAD_TP_UFI = 0x14;
	  public const int MUX_VAD_POT_0V = 0x0C;
	  public const int MUX_VAD_TEST_OFF = 0x03;
	  public const int MUX_VAD_TEST_WE = 0x02;
	  public const int MUX_VAD_TEST_RE_AE = 0x01;
	  public const int MUX_VAD_TEST_ALL = 0x00;
	  public const int MUX_VAD_DUMMY_OFF = 0x820;
	  public const int MUX_VAD_DUMMY_NOISE = 0x20;
	  public const int MUX_VAD_DUMMY_MEAS = 0x800;
	  public const int MUX_VAD_KONFIG_OFF = 0x640;
	  public const int MUX_VAD_KONFIG_CC = 0x600;
	  public const int MUX_VAD_KONFIG_CV = 0x440;
	  public const int MUX_VAD_KONFIG_0V = 0x240;

	  public const int POT_MODE_POTENTIAL = 0x00;
	  public const int POT_MODE_SWITCH = 0x01;
	  public const int POT_CHANEL_DA_COARSE = 0x00;
	  public const int POT_CHANEL_DA_FINE = 0x02;
	  public const int POT_SET_NULLV_ON = 0x04;
	  public const int POT_SET_NULLV_OFF = 0x00;
	  public const int POT_RANGEFINDER_AUTO = 0x00;
	  public const int POT_RANGEFINDER_FIX = 0x08;
	  public const int STIR_SPEED_MAX = 3000;

	  public const double POT_TIMEBASE_80US_VALUE = 80e-6;
	  /// <summary>
	  /// calcTimePar picks a timebase by time: 80 µs up to 5.2428 s, which is 65535 × 80 µs, then
	  /// 1.28 ms up to 83.8848 s and 20.48 ms up to 1342.1568 s, with 327.68 ms beyond that. Each
	  /// limit is the largest increment count times its base, and the _PAR value is stored as
	  /// TimePar.baseClass.
	  /// </summary>
	  public const int POT_TIMEBASE_80US_PAR = 0;
	  // 1.28 ms = 80 us * 16
	  public const double POT_TIMEBASE_1_28MS_VALUE = 1.28e-3;
	  public const int POT_TIMEBASE_1_28MS_PAR = 1;
	  // 20.48 ms = 80 us * 256
	  public const double POT_TIMEBASE_20_48MS_VALUE = 20.48e-3;
	  public const int POT_TIMEBASE_20_48MS_PAR = 2;
	  // 327.68 ms = 80 us * 4096
	  public const double POT_TIMEBASE_327_68MS_VALUE = 327.68e-3;
	  public const int POT_TIMEBASE_327_68MS_PAR = 3;

	  /// <summary>
	  /// This is the minimum measurement interval in the DEVICE context, returned by
	  /// MIN_MEAS_DATA_INTERVALTIME.
	  /// </summary>
	  public const double POT_MIN_TIME = 1e-3;
	  // maximale Time-Increments
	  public const double POT_MAX_TIME_INC = 65535;

	  // 21474.50880 s = 65535 * 327.68 ms (Time-Base) --> POT_MAX_TIME_INC * POT_TIMEBASE_327_68MS_VALUE
	  public  const double POT_MAX_TIME = 65535 * POT_TIMEBASE_327_68MS_VALUE;


	  /// <summary>
	  /// NONE is the starting value and makes every context-dependent method throw.
	  /// </summary>
	  public enum Context
	  {
		NONE,
		DETECTOR,
		DEVICE
	  }

	public const int ARRAY_SIZE = 1024;
	public const byte ARRAY_CONFIG_SWEEP_STD_DA_COARSE = 0x08;
	public const byte ARRAY_CONFIG_SWEEP_STD_DA_FINE = 0x00;
	public const int ARRAY_MAX_CYCLES = 250;
	public const int ARRAY_INV_CYCLES = 255; // Endlosschleife

	public const byte ARRAY_ACTION_NO_SHIFT = 0x03;
	public const byte ARRAY_ACTION_SHIFT = 0x00;
	public const byte ARRAY_ACTION_ADD = 0x01; // add incFactor
	public const byte ARRAY_ACTION_SUB = 0x02; // subt. incFactor
	public const byte ARRAY_ACTION_ADD_GET = 0x05; // add incFactorDac
	public const byte ARRAY_ACTION_SUB_GET = 0x06; // subt. incFactorDac
	public const byte ARRAY_ACTION_GET = 0x04;

	public const byte ARRAY_ACTION_SET0V_OFF = 0x00;
	public const byte ARRAY_ACTION_SET0V_ON = 0x08;

	public const double MAX_FG_TIME = 10.0;
	public const double SWEEP_AC_RESERVE_TIME = 0.03;


	// Sample-Rate = 500kHz / stepFactor
	// -> 10us Sample-Rate --> stepFactor 20
	//    Sample-Rate = 5us --> stepFactor = 100
	//  max. 65535 Schritte
	public const double SWEEP_MAX_STEPS = 65535;


	/// <summary>
	/// There is one value for the whole process, read at each call, so switching it changes every
	/// later conversion.
	/// </summary>
	private static Context actualContext = Context.NONE;

	  public static void setContext(Context context)
	  {
		actualContext = context;
	  }

	  /// <summary>
	  /// calcStepTimePar rejects step times below this value, comparing both in microseconds.
	  /// </summary>
	  public static double MIN_MEAS_DATA_INTERVALTIME()
	  {
		switch (actualContext)
		{
		  case Context.DEVICE:
			return POT_MIN_TIME;
		  case Context.DETECTOR:
			return 20e-3;
		  default:
			// A warning is logged before throwing so that the missing setContext call shows up in
			// the log.
			Debug.GetInstance().LogWarning(1, "Contex not Set MIN_MEAS_DATA_INTERVALTIME " + actualContext);
			throw new IllegalStateException("Context not set");
		}
	  }

	  /// <summary>
	  /// This is the largest coarse output in volts, and the DETECTOR value is twice the DEVICE
	  /// one. dacCoarseVoltage2Inc rejects voltages beyond plus or minus this value, and
	  /// dacCoarseStepVoltage2Inc accepts 0 up to twice it.
	  /// </summary>
	  public static double DA_COARSE_MAX_AMPL()
	  {
		switch (actualContext)
		{
		  case Context.DEVICE:
			return 5.26315;
		  case Context.DETECTOR:
			return 10.5263;
		  default:
			Debug.GetInstance().LogWarning(1, "Contex not Set DA_COARSE_MAX_AMPL " + actualContext);
			throw new IllegalStateException("Context not set");
		}
	  }
	  /// <summary>
	  /// Gives volts per coarse DAC step across 65535 steps: in DEVICE, 2 × 5.26315 / 65535 ≈
	  /// 1.606e-4 V.
	  /// </summary>
	  public static double DA_COARSE_INC()
	  {
		return 2.0 * DA_COARSE_MAX_AMPL() / 65535.0;
	  }
	  public static double DA_FINE_MAX_AMPL()
	  {
		switch (actualContext)
		{
		  case Context.DEVICE:
			return 0.525;
		  case Context.DETECTOR:
			return 1.05;
		  default:
			Debug.GetInstance().LogWarning(1, "Contex not Set DA_FINE_MAX_AMPL " + actualContext);
			throw new IllegalStateException("Context not set");
		}
	  }
	  /// <summary>
	  /// Gives volts per fine DAC step: in DEVICE, 2 × 0.525 / 65535 ≈ 1.602e-5 V, about a tenth of
	  /// the coarse step.
	  /// </summary>
	  public static double DA_FINE_INC()
	  {
		return 2.0 * DA_FINE_MAX_AMPL() / 65535.0;
	  }

	  /// <summary>
	  /// This is the exclusive upper bound for range indices in getStartRange: DEVICE allows 0 to
	  /// 28 and DETECTOR allows 0 to 19.
	  /// </summary>
	  public static int RANGE_TAB_SIZE()
	  {
		switch (actualContext)
		{
		  case Context.DEVICE:
			return 29;
		  case Context.DETECTOR:
			return MUX_VAD_TP_UFI;
		  default:
			Debug.GetInstance().LogWarning(1, "Contex not Set RANGE_TAB_SIZE " + actualContext);
			throw new IllegalStateException("Context not set");
		}
	  }

	  public static byte ARRAY_CONFIG_SWEEP_NP_NEG()
	  {
		return (byte)10;
	  }
	  public static byte ARRAY_CONFIG_SWEEP_NP_POS()
	  {
		return (byte)9;
	  }

	  public static int SWEEP_DIRECTION_UP()
	  {
		return 1;
	  }

	  public static int SWEEP_DIRECTION_DOWN()
	  {
		return 0;
	  }
	/// <summary>
	  /// Vorbelegte Klockraten für den Echtzeit-Modus.
	  /// (Komplettverfügbarer Bereich von SI-Device)
	  /// </summary>
	  public static UtilVaParam.ClockPar[] LIVE_CLOCK_VALUES = new UtilVaParam.ClockPar[] {new UtilVaParam.ClockPar(1.28e-03, 0, 32, 6, "1.28msec"), new UtilVaParam.ClockPar(2.56e-03, 1, 64, 7, "2.56msec"), new UtilVaParam.ClockPar(5.12e-03, 2, 128, 8, "5.12msec"), new UtilVaParam.ClockPar(10.24e-03, 3, 256, 9, "10.24msec"), new UtilVaParam.ClockPar(20.48e-03, 4, 512, 10, "20.48msec"), new UtilVaParam.ClockPar(40.96e-03, 5, 1024, 11, "40.96msec"), new UtilVaParam.ClockPar(81.92e-03, 6, 2048, 12, "81.92msec")};

	  /// <summary>
	  /// The live table rises from 1.28 ms to 81.92 ms. calcPotLiveClockPar returns a copy of the
	  /// nearest entry only when that entry is within 1 s of the request, and otherwise uses entry
	  /// 0. This default is the 40.96 ms entry and is the same object as that table element.
	  /// </summary>
	  public static readonly UtilVaParam.ClockPar DEFAULT_LIVE_CLOCK_VALUE = LIVE_CLOCK_VALUES[5];

	  /// <summary>
	  /// This is index 0, the 1.28 ms live entry, shared with the table like the default above. The
	  /// FG table runs from 40 µs to 20.48 ms. calcClockParFg returns its table object itself, so
	  /// changing that object's fields changes the table for every caller.
	  /// </summary>
	  public static readonly UtilVaParam.ClockPar SWEEP_PSA_CLOCK_VALUE = LIVE_CLOCK_VALUES[0];

	  /// <summary>
	  /// Vorbelegte Klockraten für den Sweep-/FG-Modus.
	  /// (Komplettverfügbarer Bereich von SI-Device)
	  /// </summary>
	  public static UtilVaParam.ClockPar[] FG_CLOCK_VALUES = new UtilVaParam.ClockPar[] {new UtilVaParam.ClockPar(40e-06, 3, 4, 3, "40usec"), new UtilVaParam.ClockPar(80e-06, 4, 8, 4, "80usec"), new UtilVaParam.ClockPar(160e-06, 5, 16, 5, "160usec"), new UtilVaParam.ClockPar(320e-06, 6, 32, 6, "320usec"), new UtilVaParam.ClockPar(640e-06, 7, 64, 7, "640usec"), new UtilVaParam.ClockPar(1.28e-03, 8, 128, 8, "1.28msec"), new UtilVaParam.ClockPar(2.56e-03, 9, 256, 9, "2.56msec"), new UtilVaParam.ClockPar(5.12e-03, 10, 512, 10, "5.12msec"), new UtilVaParam.ClockPar(10.24e-03, 11, 1024, 11, "10.24msec"), new UtilVaParam.ClockPar(20.48e-03, 12, 2048, 12, "20.48msec")};

	}

}
