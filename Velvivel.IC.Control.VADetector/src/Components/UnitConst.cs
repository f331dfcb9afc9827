using Velvivel.IC.Control.VADetector.Utilities;

namespace Velvivel.IC.Control.VADetector.Components
{
	/// <summary>
	/// Provides global used unit conversion constants. 
	/// </summary>
	public class UnitConst 
	{
		/// <summary>
		/// Pressure units.
		/// </summary>
        public const double BAR_TO_BAR = 1; // Do not use
        public const double MPA_TO_BAR = 10; // Do not use
        public const double BAR_TO_MPA = 1.0 / 10;
        /// <summary>
        /// Reciprocal of PSI_TO_BAR: 1 bar = 14.5038 psi, 1 psi = 0.0689476 bar.
        /// </summary>
        public const double BAR_TO_PSI = 14.5037743897;
        public const double PSI_TO_BAR = 0.06894757000013459;
        public const double MPA_TO_PA = 1000000;
        public const double BAR_TO_PA = 100000;
        /// <summary>
        /// Equals PSI_TO_BAR times BAR_TO_PA (0.0689476 x 100000).
        /// </summary>
        public const double PSI_TO_PA = 6894.757000013459;

		/// <summary>
		/// Volume units.
		/// </summary>
        public const double MILLILITER_TO_MILLILITER = 1; // Do not use
        public const double MILLILITER_TO_MICROLITER = 1000; // Do not use
        public const double LITER_TO_MILLILITER = 1000;
        public const double MICROLITER_TO_MILLILITER = 1.0 / 1000;
        public const double MILLILITER_TO_LITER = 1.0 / 1000;
        /// <summary>
        /// Same as MICROLITER_TO_MILLILITER times MILLILITER_TO_LITER (1/1000 x 1/1000).
        /// </summary>
        public const double MICROLITER_TO_LITER = 1.0 / 1000000;

		/// <summary>
		/// Time units.
		/// </summary>
        public const double SEC_TO_SEC = 1; // Do not use
        public const double SEC_TO_MILLISEC = 1000; // Do not use
        public const double MIN_TO_SEC = 60;
        public const double HOUR_TO_MIN = 60;
        public const double DAY_TO_HOUR = 24;
        public const double MIN_TO_MILLISEC = 60000;
        /// <summary>
        /// 60 min x 60000 ms; keep consistent with MIN_TO_MILLISEC and HOUR_TO_SEC.
        /// </summary>
        public const double HOUR_TO_MILLISEC = 3600000;
        public const double HOUR_TO_SEC = 3600;
        public const double MILLISEC_TO_SEC = 1.0 / 1000;
        public const double SEC_TO_MIN = 1.0 / 60;
        public const double MIN_TO_HOUR = 1.0 / 60;
        public const double HOUR_TO_DAY = 1.0 / 24;
        public const double MILLISEC_TO_MIN = 1.0 / 60000;
        /// <summary>
        /// Reciprocal of HOUR_TO_MILLISEC; a value of 7,200,000 ms gives 2 h.
        /// </summary>
        public const double MILLISEC_TO_HOUR = 1.0 / 3600000;

		/// <summary>
		/// Temperature units.
		/// </summary>
		public const double CELSIUS_TO_CELSIUS = 1;

		/// <summary>
		/// Voltage units.
		/// </summary>
        public const double MILLIVOLT_TO_MILLIVOLT = 1; // Do not use
        public const double VOLT_TO_MILLIVOLT = 1000; // Do not use
        public const double MILLIVOLT_TO_VOLT = 1.0 / 1000; // Do not use
        public const double VOLT_TO_VOLT = 1; // Do not use

		/// <summary>
		/// Conductance units.
		/// </summary>
        public const double MICROSIEMENSPERCM_TO_MICROSIEMENSPERCM = 1; // Do not use
        public const double MILLISIEMENSPERCM_TO_MICROSIEMENSPERCM = 1000; // Do not use
        /// <summary>
        /// 1 S/m = 10^6 uS per 100 cm, which is 10^4 uS/cm; this constant is 10^4.
        /// </summary>
        public const double SIEMENSPERM_TO_MICROSIEMENSPERCM = 10000;
        public const double MICROSIEMENSPERCM_TO_MILLISIEMENSPERCM = 1.0 / 1000; // Do not use
        public const double MICROSIEMENSPERCM_TO_SIEMENSPERM = 1.0 / 10000; // Do not use

		/// <summary>
		/// Absorbance units.
		/// </summary>
        public const double MILLIABSORBANCEUNIT_TO_MILLIABSORBANCEUNIT = 1; // Do not use
        public const double ABSORBANCEUNIT_TO_MILLIABSORBANCEUNIT = 1000; // Do not use
        public const double UVVIS_DETECTOR_RAW_TO_MILLIABSORBANCEUNIT = 0.00029802324164052255; // Do not use

		/// <summary>
		/// DiodeArray units.
		/// </summary>
        public const double NANOMETER_TO_NANOMETER = 1;    // nanometers (nm) to nm // Do not use

		/// <summary>
		/// Stromsensor units.
		/// </summary>
        public const double AMPERE_TO_NANOAMPERE = 1000000000;
        public const double COULOMB_TO_NANOCOULOMB = 1000000000;

	}
}
