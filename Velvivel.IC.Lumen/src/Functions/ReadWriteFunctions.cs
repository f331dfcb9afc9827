using System;
using System.Linq;

namespace Velvivel.IC.Lumen.Functions
{
    /// <summary>
    /// A closed set of query messages for the detector. Both constructors are private, so the
    /// static fields below are the only instances that can exist, and callers pick a query by field
    /// rather than building a node string. With no access modifier the class is internal to its
    /// assembly. Every field is built with ActionType.Query, so nothing here asks the device to
    /// change a setting; a write would need another action value and another instance.
    /// </summary>
    class ReadWriteFunctions : LumenMessage
    {
        /// <summary>
        /// Keeps code outside this class from creating an instance with no node or action. It
        /// passes nothing to the base, so no node is set here.
        /// </summary>
        private ReadWriteFunctions()
        {

        }
        /// <summary>
        /// Every shown field goes through this constructor. The node string is handed to
        /// LumenMessage as it stands, so it must match the device path exactly, including the
        /// leading "&amp;" and the dotted segments.
        /// </summary>
        private ReadWriteFunctions(String node, ActionType action) : base(node, action) { }

        /// <summary>
        /// Defines the output data rate of the spectrometer in Hz.
        /// </summary>
        public static readonly ReadWriteFunctions OutputDataRate = new ReadWriteFunctions("&Setup.Tout", ActionType.Query);
        /// <summary>
        /// Defines the measured integration time of the spectrometer in seconds.
        /// </summary>
        public static readonly ReadWriteFunctions IntegrationTime = new ReadWriteFunctions("&Setup.Tint", ActionType.Query);
        /// <summary>
        /// Will return the status if integration time is kept: [1/2] 1= keep integration time, 2=integration time is set automatically
        /// </summary>
        public static readonly ReadWriteFunctions KeepIntegrationTime = new ReadWriteFunctions("&Setup.KeepTint", ActionType.Query);
        /// <summary>
        /// Will return the status of UV lamp: [Off/Stable/InStabilization]
        /// </summary>
        public static readonly ReadWriteFunctions UVLamp = new ReadWriteFunctions("&Mode.Uv", ActionType.Query);
        /// <summary>
		/// Will return the status of VIS lamp: [Off/Stable/InStabilization]
		/// </summary>
        public static readonly ReadWriteFunctions VISLamp = new ReadWriteFunctions("&Mode.Vis", ActionType.Query);

        /// <summary>
        /// Reads from the Diagnosis branch, not Setup like most fields here. The VIS lamp has no
        /// matching UV voltage query in this set.
        /// </summary>
        public static readonly ReadWriteFunctions VISVoltage = new ReadWriteFunctions("&Diagnosis.Vis.Voltage", ActionType.Query);

        /// <summary>
        /// Pairs with VISVoltage. It reads the stored value rather than the present one, so the two
        /// can be compared. No unit is stated for either.
        /// </summary>
        public static readonly ReadWriteFunctions VISSavedVoltage = new ReadWriteFunctions("&Diagnosis.Vis.SavedVoltage", ActionType.Query);
        #region Channel1
        /// <summary>
        /// Current measurement wavelength for Channel 1 expressed in nanometers.
        /// </summary>
        public static readonly ReadWriteFunctions Ch1Lambda = new ReadWriteFunctions("&Setup.Ch1.Lambda", ActionType.Query);
        /// <summary>
        /// FWHM for Channel 1 expressed in nanometers.
        /// </summary>
        public static readonly ReadWriteFunctions Ch1Deltalambda = new ReadWriteFunctions("&Setup.Ch1.DeltaLambda", ActionType.Query);
        /// <summary>
        /// The current average intensity measured for Channel 1 expressed in Volts.
        /// </summary>
        public static readonly ReadWriteFunctions Ch1Intensity = new ReadWriteFunctions("&Setup.Ch1.Intensity", ActionType.Query);
        /// <summary>
        /// Current measurement range for Channel 1: [Voltage-7.5/Voltage-5/Voltage-3.75/Voltage-2.5/Voltage-1.875/Voltage-1.25/Voltage-0.9375/Voltage-0.625]
        /// </summary>
        public static readonly ReadWriteFunctions Ch1Range = new ReadWriteFunctions("&Setup.Ch1.Range", ActionType.Query);
        #endregion
        #region Channel2
        /// <summary>
        /// Current measurement wavelength for Channel 2 expressed in nanometers.
        /// </summary>
        public static readonly ReadWriteFunctions Ch2Lambda = new ReadWriteFunctions("&Setup.Ch2.Lambda", ActionType.Query);
        /// <summary>
        /// FWHM for Channel 2 expressed in nanometers.
        /// </summary>
        public static readonly ReadWriteFunctions Ch2Deltalambda = new ReadWriteFunctions("&Setup.Ch2.DeltaLambda", ActionType.Query);
        /// <summary>
        /// The current average intensity measured for Channel 2 expressed in Volts.
        /// </summary>
        public static readonly ReadWriteFunctions Ch2Intensity = new ReadWriteFunctions("&Setup.Ch2.Intensity", ActionType.Query);
        /// <summary>
        /// Current measurement range for Channel 2: [Voltage-7.5/Voltage-5/Voltage-3.75/Voltage-2.5/Voltage-1.875/Voltage-1.25/Voltage-0.9375/Voltage-0.625]
        /// </summary>
        public static readonly ReadWriteFunctions Ch2Range = new ReadWriteFunctions("&Setup.Ch2.Range", ActionType.Query);
        #endregion
        #region Channel3
        /// <summary>
        /// Current measurement wavelength for Channel 3 expressed in nanometers.
        /// </summary>
        public static readonly ReadWriteFunctions Ch3Lambda = new ReadWriteFunctions("&Setup.Ch3.Lambda", ActionType.Query);
        /// <summary>
        /// FWHM for Channel 3 expressed in nanometers.
        /// </summary>
        public static readonly ReadWriteFunctions Ch3Deltalambda = new ReadWriteFunctions("&Setup.Ch3.DeltaLambda", ActionType.Query);
        /// <summary>
        /// The current average intensity measured for Channel 3 expressed in Volts.
        /// </summary>
        public static readonly ReadWriteFunctions Ch3Intensity = new ReadWriteFunctions("&Setup.Ch3.Intensity", ActionType.Query);
        /// <summary>
        /// Current measurement range for Channel 3: [Voltage-7.5/Voltage-5/Voltage-3.75/Voltage-2.5/Voltage-1.875/Voltage-1.25/Voltage-0.9375/Voltage-0.625]
        /// </summary>
        public static readonly ReadWriteFunctions Ch3Range = new ReadWriteFunctions("&Setup.Ch3.Range", ActionType.Query);
        #endregion
        #region Channel4
        /// <summary>
        /// Current measurement wavelength for Channel 4 expressed in nanometers.
        /// </summary>
        public static readonly ReadWriteFunctions Ch4Lambda = new ReadWriteFunctions("&Setup.Ch4.Lambda", ActionType.Query);
        /// <summary>
        /// FWHM for Channel 4 expressed in nanometers.
        /// </summary>
        public static readonly ReadWriteFunctions Ch4Deltalambda = new ReadWriteFunctions("&Setup.Ch4.DeltaLambda", ActionType.Query);
        /// <summary>
        /// The current average intensity measured for Channel 4 expressed in Volts.
        /// </summary>
        public static readonly ReadWriteFunctions Ch4Intensity = new ReadWriteFunctions("&Setup.Ch4.Intensity", ActionType.Query);
        /// <summary>
        /// Current measurement range for Channel 4: [Voltage-7.5/Voltage-5/Voltage-3.75/Voltage-2.5/Voltage-1.875/Voltage-1.25/Voltage-0.9375/Voltage-0.625]
        /// </summary>
        public static readonly ReadWriteFunctions Ch4Range = new ReadWriteFunctions("&Setup.Ch4.Range", ActionType.Query);
        #endregion
        /// <summary>
        /// Current measurement wavelength for Reference Channel expressed in nanometers.
        /// </summary>
        public static readonly ReadWriteFunctions ReferenceChLambda = new ReadWriteFunctions("&Setup.Reference.Lambda", ActionType.Query);

        /// <summary>
        /// FWHM for Reference Channel expressed in nanometers.
        /// </summary>
        public static readonly ReadWriteFunctions ReferenceChDelta = new ReadWriteFunctions("&Setup.Reference.DeltaLambda", ActionType.Query);

        /// <summary>
        /// return all the autoinfos from the device. See Autoinfo class
        /// </summary>
        public static readonly ReadWriteFunctions AllAutoinfos = new ReadWriteFunctions("&Setup.Autoinfo.All", ActionType.Query);

        /// <summary>
		/// Get the lower bound wavelength in nm
		/// </summary>
        public static readonly ReadWriteFunctions SpectrumLow = new ReadWriteFunctions("&Setup.SpecLow", ActionType.Query);
        /// <summary>
		/// Get the upper bound wavelength in nm
		/// </summary>
        public static readonly ReadWriteFunctions SpectrumHigh = new ReadWriteFunctions("&Setup.SpecHigh", ActionType.Query);
    }
}
