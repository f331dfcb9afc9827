/*
 * Holds fixed double factors for converting pressure, volume, time, temperature, voltage,
 * conductivity, absorbance, wavelength, current and charge values between units. Each factor is
 * applied by multiplication, and many come in inverse pairs whose product is about 1, such as
 * MPA_TO_BAR and BAR_TO_MPA. Identity factors such as BAR_TO_BAR are 1.0, so a caller can apply a
 * factor even when the source and target units match.
 */
namespace Velvivel.IC.Lumen.Utility
{
    /// <summary>
    /// Multiplicative factors: a value in unit A multiplied by A_TO_B gives the value in unit B.
    /// </summary>
    public class UnitConst
    {
        public const double BAR_TO_BAR = 1.0;
        /// <summary>
        /// 1 MPa is 10 bar, so 2.5 MPa becomes 25 bar; BAR_TO_MPA is its inverse.
        /// </summary>
        public const double MPA_TO_BAR = 10.0;
        public const double BAR_TO_MPA = 0.1;
        /// <summary>
        /// 1 bar = 14.5037743897 psi; PSI_TO_BAR is its reciprocal, so 100 psi ≈ 6.895 bar.
        /// </summary>
        public const double BAR_TO_PSI = 14.5037743897;
        public const double PSI_TO_BAR = 0.0689475700001345900;
        public const double MPA_TO_PA = 1000000.0;
        /// <summary>
        /// 1 bar is 10^5 Pa, and MPA_TO_PA is ten times larger, matching MPA_TO_BAR × BAR_TO_PA.
        /// </summary>
        public const double BAR_TO_PA = 100000.0;
        /// <summary>
        /// 1 psi ≈ 6894.757 Pa, equal to PSI_TO_BAR × BAR_TO_PA.
        /// </summary>
        public const double PSI_TO_PA = 6894.7570000134590;
        public const double MILLILITER_TO_MILLILITER = 1.0;
        public const double MILLILITER_TO_MICROLITER = 1000.0;
        public const double LITER_TO_MILLILITER = 1000.0;
        public const double MICROLITER_TO_MILLILITER = 0.001;
        public const double MILLILITER_TO_LITER = 0.001;
        /// <summary>
        /// Equals MICROLITER_TO_MILLILITER × MILLILITER_TO_LITER, so 500 µL gives 0.0005 L.
        /// </summary>
        public const double MICROLITER_TO_LITER = 0.000001;
        public const double SEC_TO_SEC = 1.0;
        public const double SEC_TO_MILLISEC = 1000.0;
        public const double MIN_TO_SEC = 60.0;
        public const double HOUR_TO_MIN = 60.0;
        public const double DAY_TO_HOUR = 24.0;
        /// <summary>
        /// Equals MIN_TO_SEC × SEC_TO_MILLISEC, so 2.5 min gives 150000 ms.
        /// </summary>
        public const double MIN_TO_MILLISEC = 60000.0;
        public const double HOUR_TO_MILLISEC = 3600000.0;
        public const double HOUR_TO_SEC = 3600.0;
        public const double MILLISEC_TO_SEC = 0.001;
        /// <summary>
        /// Rounded double of 1/60, so 90 s gives about 1.5 min; MIN_TO_HOUR uses the same value.
        /// </summary>
        public const double SEC_TO_MIN = 0.0166666666666666670;
        public const double MIN_TO_HOUR = 0.0166666666666666670;
        /// <summary>
        /// Rounded 1/24, so 36 hours give about 1.5 days.
        /// </summary>
        public const double HOUR_TO_DAY = 0.041666666666666664;
        public const double MILLISEC_TO_MIN = 0.0000166666666666666670; // 1/60000
        public const double MILLISEC_TO_HOUR = 0.000000277777777777777780; // 1/3600000
        public const double CELSIUS_TO_CELSIUS = 1.0;
        public const double MILLIVOLT_TO_MILLIVOLT = 1.0;
        public const double VOLT_TO_MILLIVOLT = 1000.0;
        public const double MILLIVOLT_TO_VOLT = 0.001;
        public const double VOLT_TO_VOLT = 1.0;
        public const double MICROSIEMENSPERCM_TO_MICROSIEMENSPERCM = 1.0;
        public const double MILLISIEMENSPERCM_TO_MICROSIEMENSPERCM = 1000.0;
        /// <summary>
        /// 1 S/m = 10^6 µS / 100 cm, which gives 10^4 µS/cm.
        /// </summary>
        public const double SIEMENSPERM_TO_MICROSIEMENSPERCM = 10000.0;
        public const double MICROSIEMENSPERCM_TO_MILLISIEMENSPERCM = 0.001;
        /// <summary>
        /// Inverse of SIEMENSPERM_TO_MICROSIEMENSPERCM, so 2500 µS/cm gives 0.25 S/m.
        /// </summary>
        public const double MICROSIEMENSPERCM_TO_SIEMENSPERM = 0.0001;
        public const double MILLIABSORBANCEUNIT_TO_MILLIABSORBANCEUNIT = 1.0;
        public const double ABSORBANCEUNIT_TO_MILLIABSORBANCEUNIT = 1000.0;
        /// <summary>
        /// Scales a raw detector count to mAU; 1,000,000 counts × this factor ≈ 298 mAU.
        /// </summary>
        public const double UVVIS_DETECTOR_RAW_TO_MILLIABSORBANCEUNIT = 0.00029802324164052255;
        public const double NANOMETER_TO_NANOMETER = 1.0;
        /// <summary>
        /// 1 A is 10^9 nA, so 0.002 A becomes 2,000,000 nA.
        /// </summary>
        public const double AMPERE_TO_NANOAMPERE = 1000000000.0;
        public const double COULOMB_TO_NANOCOULOMB = 1000000000.0;
    }
}
