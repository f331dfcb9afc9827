namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig {
    using System.Collections.Generic;
	using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
	using static Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.DataBindingHelper;
	using System.Linq;

    /// <summary>
    /// Business object for the new config
    /// </summary>
	public sealed class FlexCubeConfig : LCConfigBaseType, IFlexCubeConfiguration
	{
		/// <summary>
		/// Constructor initializing the configuration
		/// </summary>
		/// <param name="configContainer">The config container.</param>
		/// <param name="isInfrastructure">if set to <c>true</c> configuration object holds infrastructure settings.</param>
		/// <param name="deviceCapability">The device capability used to initialize the configuration.</param>
		/// <param name="defaultData">The default data.</param>
        internal FlexCubeConfig(IConfigContainerBase configContainer, bool isInfrastructure, FlexCubeDeviceCapabilityType deviceCapability, FlexCubeConfig defaultData)
            : base(configContainer, isInfrastructure, deviceCapability, defaultData)
        {

        }

        /// <summary>
        /// Gets the device capability.
        /// </summary>
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public new FlexCubeDeviceCapabilityType DeviceCapability
        {
            get { return (FlexCubeDeviceCapabilityType)base.DeviceCapability; }
        }

        /// <summary>
        /// Gets the default data.
        /// </summary>
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public new FlexCubeConfig Default
        {
            get { return (FlexCubeConfig)base.Default; }
        }

        /// <summary>
        /// Gets the root.
        /// </summary>
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public new FlexCubeConfig Root
        {
            get { return (FlexCubeConfig)base.Root; }
        }

        /// <summary>
        /// Gets the instance of serializer helper object used during
        /// serialization.
        /// </summary>
        /// <returns>instance of serializer helper object</returns>
        protected override object CreateSerializerObject()
        {
            //The Object Creator creates and initializes the serializer object for the new configuration.
            return new SerializerFlexCubeConfig();
        }

		/// <summary>
		/// Create a ConfigCapability for the FlexCube module
		/// </summary>
        /// <param name="chromTraces">Information about the AC (Conductivity) Signals</param>
        /// <param name="auxTraces">Information about the Auxiliary Signals</param>
        /// <param name="monitorTraces">Information about the Monitor Signals</param>
        /// <param name="spectraTraces">Information of about the AC Spectra</param>
        /// <param name="spectraMonitorTraces">Information about the Monitor Spectra</param>
        /// <param name="expectedTraces">Information about the Expected Signals</param>
        protected override void OnUpdateConfigCapabilities(IList<ConfigSignalProperties> chromTraces,
                                   IList<ConfigSignalProperties> auxTraces,
                                   IList<ConfigSignalProperties> monitorTraces,
                                   IList<ConfigSpectrumProperties> spectraTraces,
                                   IList<ConfigSpectrumProperties> spectraMonitorTraces,
                                   IList<ConfigExpectedTracesProperties> expectedTraces
                                   )
        {
            base.OnUpdateConfigCapabilities(chromTraces, auxTraces, monitorTraces, spectraTraces,
                                            spectraMonitorTraces, expectedTraces);

            // Single throws if the base call did not produce exactly one signal with index 1 in
            // each list.
            var auxSignal = auxTraces.Single(csp => csp.SignalIndex == 1);
            var monSignal = monitorTraces.Single(csp => csp.SignalIndex == 1);

            // Removes the signal with index 1 from the auxiliary and monitor lists after the base
            // class has filled them.
            auxTraces.Remove(auxSignal);
            monitorTraces.Remove(monSignal);
        }

        /// <summary>
        /// Gets the flow increment string list.
        /// </summary>
        /// <returns>List of available flow increment values</returns>
        public static List<EnumerationValue> GetFlowIncrementStringList()
        {
            var retval = new List<EnumerationValue>();
		
		    // Steps of 0.5 are exact in binary floating point, so the loop yields exactly eight
		    // values: 0.5, 1.0, ... 4.0.
		    for (double i = 0.5; i <= 4.0; i += 0.5)
		    {
			    // The same double is used both in the display text and as the stored value.
			    retval.Add(new EnumerationValue(string.Format(FlexCubeConfigResources.String_Flow_Increment, i), i));
		    }

		    return retval;
        }
    }
}
