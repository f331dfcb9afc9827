namespace Velvivel.IC.RCNet.Virgo
{
    #region Using Directives


    #endregion Using Directives

    /// <summary>
    /// These are the property set enums that can be used to call into the Virgo plugin.
    /// </summary>
    public enum VirgoDevicePropertySet
    {
        /// <summary>
        /// Gets or sets the temperature of the ampermetric detector
        /// </summary>
        AmperometricDetectorTemperature = 0,

        /// <summary>
        /// Gets the status of the pump plugin.
        /// </summary>
        StatusPluginType = 1,

        /* Pump Interface */
        /// <summary>
        /// Gets or sets the minimum pressure of the pump.
        /// </summary>
        PumpPressureMin = 100 + 1,
        
        /// <summary>
        /// Gets or sets the maximum pressure of the pump.
        /// </summary>
        PumpPressureMax = 100 + 2,

        /// <summary>
        /// Gets or sets the target flow of the pump.
        /// </summary>
        PumpFlow = 100 + 3,

        /// <summary>
        /// Gets or sets whether the pump is on or off.
        /// This is of type <see cref="Velvivel.IC.RCNet.Virgo.PumpOnOffState"/>
        /// </summary>
        PumpOnOff = 100 + 4,

        /// <summary>
        /// Gets or sets how much time the pump needs to make sure the pressure is stable.
        /// </summary>
        PumpStartUpTime = 1000 + 54,

        /* Column Heater Interface*/
        /// <summary>
        /// Gets or sets whether the column heater is on or off.
        /// --this is of type <see cref="Velvivel.IC.RCNet.Virgo.ColumnHeaterOnOffState"/>
        /// </summary>
        ColumnHeaterOnOff = 200 + 1,

        /// <summary>
        /// Gets or sets what the column heater temperature.
        /// </summary>
        ColumnHeaterTemperature = 200 + 2,
        
        /* Peristaltic Pump Interface */
        /// <summary>
        /// Gets or sets whether the peristatic pump is on or off
        /// --this is of type <see cref="Velvivel.IC.RCNet.Virgo.PeristalticPumpOnOffState"/>
        /// </summary>
        PeristalticPumpOnOff = 300 + 1,

        /// <summary>
        /// Gets or sets the speed that the peristatic pump is running.
        /// </summary>
        PeristalticPumpRate = 300 + 2,

        /* Injector Interface */
        /// <summary>
        /// Gets or sets the injector position.
        /// --this is of type <see cref="Velvivel.IC.RCNet.Virgo.InjectorState"/>
        /// </summary>
        InjectorPosition = 400 + 0,

        /* MSM Interface */
        /// <summary>
        /// Gets or sets how often the MSM device will be suppressed.
        /// </summary>
        MSMAutoStepInterval = 500 + 0,

        /* Degasser Interface */
        /// <summary>
        /// Gets or sets whether the degasser is on or off.
        /// --this is of type <see cref="Velvivel.IC.RCNet.Virgo.DegasserOnOffState"/>
        /// </summary>
        DegasserOnOff = 600 + 0,

        /* MCS Interface */
        /// <summary>
        /// Gets or sets whether the MCS is on or off.
        /// --this is of type <see cref="Velvivel.IC.RCNet.Virgo.McsOnOffState"/>
        /// </summary>
        MCSOnOff = 700 + 0,

        /* Remote Box Interface */
        /// <summary>
        /// Gets or sets the output signal of the remote box.
        /// </summary>
        RemoteBoxOutputSignal = 800 + 0,
        
        /// <summary>
        /// Gets or sets the pulse length of the remote box
        /// </summary>
        RemoteBoxPulseLength = 800 + 1,

        /* Conductivity Detector Interface*/
        /// <summary>
        /// Gets or sets the temperature coefficient.
        /// </summary>
        ConductivityDetectorTempCoefficient = 900 + 0,

        /* VA Detector Interface */
        /// <summary>
        /// Gets or sets whether the detector cell is on or off.
        /// --this is of type <see cref="Velvivel.IC.RCNet.PlugIn.VaDetectorCellState"/>
        /// </summary>
        CellOnOff = 4000 + 0,

        /* Dosino Interface 5000 */
        DosinoPort = 5000 + 0,

        /// <summary>
        /// Property codes are grouped in blocks per interface: pump 100s, column heater 200s,
        /// peristaltic pump 300s, and so on up to Dosino 5000s. All values are explicit, so adding
        /// a member never renumbers the others.
        /// </summary>
        DosinoRate = 5000 + 1,

        /// <summary>
        /// 5002 follows DosinoRate. New Dosino codes should stay inside the 5000 block.
        /// </summary>
        DosinoFillingRate = 5000 + 2,

        /// <summary>
        /// Dosino codes run 5000 to 5004. Reusing a code would make two properties
        /// indistinguishable.
        /// </summary>
        DosinoVolumeInput=5000 + 3,

        /// <summary>
        /// The highest code here is PumpStartUpTime at 1054, which sits outside the pump's 100
        /// block. AmperometricDetectorTemperature is 0, so a default VirgoDevicePropertySet reads
        /// as that property.
        /// </summary>
        DosinoVolume = 5000 + 4,
    }
}
