/*
 * Holds multiplicative conversion factors for pressure, volume, time, voltage, conductivity,
 * absorbance, wavelength and charge: a value in the first unit times the factor gives the value in
 * the second unit. Same-unit factors such as BAR_TO_BAR are 1.0. Literal factors are const, while
 * factors computed from other fields are static readonly.
 */
namespace Velvivel.IC.Control.VADetector
{
    public class UnitConst
    {
        public const double BAR_TO_BAR = 1.0;

        public const double MPA_TO_BAR = 10.0;

        /// <summary>
        /// Static readonly initializers run in textual order, so a derived field that reads another
        /// static readonly field must stay below it. Moved above it, the field would read 0.0. Here
        /// 1.0 / 10.0 = 0.1 MPa per bar.
        /// </summary>
        public static readonly double BAR_TO_MPA = BAR_TO_BAR / MPA_TO_BAR;

        public const double BAR_TO_PSI = 14.5037743897;

        public static readonly double PSI_TO_BAR = BAR_TO_BAR / BAR_TO_PSI;

        public const double MPA_TO_PA = 1e6;

        /// <summary>
        /// Relies on BAR_TO_MPA being initialized first: 0.1 * 1e6 = 100000 Pa per bar.
        /// </summary>
        public static readonly double BAR_TO_PA = BAR_TO_MPA * MPA_TO_PA;

        /// <summary>
        /// Worked value: 1 / 14.5037743897 ≈ 0.0689476 bar per psi, then * 0.1 * 1e6 ≈ 6894.76 Pa
        /// per psi.
        /// </summary>
        public static readonly double PSI_TO_PA = PSI_TO_BAR * BAR_TO_MPA * MPA_TO_PA;

        public const double MILLILITER_TO_MILLILITER = 1.0;

        public const double MILLILITER_TO_MICROLITER = 1000.0;

        public static readonly double MICROLITER_TO_MILLILITER = 1.0 / MILLILITER_TO_MICROLITER;

        public const double LITER_TO_MILLILITER = 1.0e3;

        public static readonly double MILLILITER_TO_LITER = 1.0 / LITER_TO_MILLILITER;

        public static readonly double MICROLITER_TO_LITER = MICROLITER_TO_MILLILITER * MILLILITER_TO_LITER;

        public const double SEC_TO_SEC = 1.0;

        public const double SEC_TO_MILLISEC = 1000.0;

        public static readonly double MIN_TO_MILLISEC = 60.0 * SEC_TO_MILLISEC;

        public static readonly double HOUR_TO_MILLISEC = 60.0 * MIN_TO_MILLISEC;

        /// <summary>
        /// This is a literal, not derived like HOUR_TO_MILLISEC, but it equals 60 * MIN_TO_SEC.
        /// </summary>
        public static readonly double HOUR_TO_SEC = 3600.0;

        public const double MIN_TO_SEC = 60.0;

        public static readonly double MILLISEC_TO_SEC = 1.0 / SEC_TO_MILLISEC;

        public static readonly double SEC_TO_MIN = 1.0 / MIN_TO_SEC;

        public const double HOUR_TO_MIN = 60.0;

        public static readonly double MIN_TO_HOUR = 1.0 / HOUR_TO_MIN;

        public const double DAY_TO_HOUR = 24.0;

        public static readonly double HOUR_TO_DAY = 1.0 / DAY_TO_HOUR;

        public static readonly double MILLISEC_TO_MIN = MILLISEC_TO_SEC * SEC_TO_MIN;

        /// <summary>
        /// Worked value: 0.001 * (1/60) * (1/60) ≈ 2.78e-7 hours per millisecond.
        /// </summary>
        public static readonly double MILLISEC_TO_HOUR = MILLISEC_TO_SEC * SEC_TO_MIN * MIN_TO_HOUR;

        public const double CELSIUS_TO_CELSIUS = 1.0;

        public const double MILLIVOLT_TO_MILLIVOLT = 1.0;

        public const double VOLT_TO_MILLIVOLT = 1000.0;

        public const double VOLT_TO_VOLT = 1.0;

        public static readonly double MILLIVOLT_TO_VOLT = 1.0 / VOLT_TO_MILLIVOLT;
        
        public const double MICROSIEMENSPERCM_TO_MICROSIEMENSPERCM = 1.0;

        public static readonly double MICROSIEMENSPERCM_TO_MILLISIEMENSPERCM = 0.001;

        public const double MILLISIEMENSPERCM_TO_MICROSIEMENSPERCM = 1000.0;

        /// <summary>
        /// 1 µS/cm is 1e-6 S per 1e-2 m, so 1e-4 S/m; SIEMENSPERM_TO_MICROSIEMENSPERCM below is its
        /// inverse.
        /// </summary>
        public static readonly double MICROSIEMENSPERCM_TO_SIEMENSPERM = 1e-4;

        public const double SIEMENSPERM_TO_MICROSIEMENSPERCM = 1e4;

        public const double MILLIABSORBANCEUNIT_TO_MILLIABSORBANCEUNIT = 1.0;

        public const double ABSORBANCEUNIT_TO_MILLIABSORBANCEUNIT = 1000.0;

        public const double NANOMETER_TO_NANOMETER = 1.0;

        public static readonly double UVVIS_DETECTOR_RAW_TO_MILLIABSORBANCEUNIT = 2.98023241640522545e-4;

        public const double AMPERE_TO_NANOAMPERE = 1.0e9;

        public const double COULOMB_TO_NANOCOULOMB = 1.0e9;
    }
}
