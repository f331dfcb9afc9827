/*
 * Defines the set of log action kinds as a single enum of 188 members with implicit values 0
 * through 187. Because no member has an explicit value, each member's integer is fixed only by its
 * position. Members of the same family (Method, Alias, TimeProgram, Dosino, EluentPM) occur in
 * several separate runs rather than one block, so no family maps to a single numeric range.
 */
namespace Velvivel.IC.RCNet.LogHelpers
{
    #region usings


    #endregion usings

    /// <summary>
    /// Members have implicit values (0, 1, 2, …), so inserting, removing or reordering one
    /// renumbers every later member. Anything that stores or compares these as integers would then
    /// read a different action. Add new members at the end.
    /// </summary>
    public enum LogActionType
    {
        /// <summary>
        /// Value 0, so a default or uninitialized LogActionType reads as this member.
        /// </summary>
        MethodIsCreatedInOlderDriverVersion,

        /// <summary>
        /// AcquisitionComplete is 1. Up to SwitchLamp, a member's value is its distance from this
        /// line in member steps plus one, so SwitchLamp ends at 80.
        /// </summary>
        AcquisitionComplete,

        CellOnOff,

        ColumnChipDataCorrupt,

        CompareConfigurationColumnHeater,

        CompareConfigurationExtensionModules,

        CompareConfigurationModuleNotConfigured,

        CompareConfigurationModuleNotConnected,

        CompareConfigurationModules,

        CompareConfigurationMSBDeviceCylinderVolume,

        CompareConfigurationMSBDeviceNotConfigured,

        CompareConfigurationMSBDeviceNotConnected,

        CompareConfigurationMSBDeviceTypeDoesNotMatch,

        CompareConfigurationRack,

        DeviceInitialized,

        DeviceInitializing,

        DeviceTerminated,

        /// <summary>
        /// The Dosino members run contiguously from DosinoAspirate (17) to DosinoTimeout (26). The
        /// TimeProgramDosino members further down (88 to 94) are a separate range.
        /// </summary>
        DosinoAspirate,

        DosinoBlocked,

        DosinoDose,

        DosinoEmpty,

        DosinoFill,

        DosinoMoveToExchangePosition,

        DosinoPistonPosition,

        DosinoPrepare,

        DosinoStop,

        DosinoTimeout,

        ExecuteTimeProgramCommand,

        InitializeRack,

        InjectionStarted,

        InjectorSwitch,

        InstrumentConnection,

        InstrumentConnectionLost,

        LeakDetected,

        LoadMethod,

        MethodConductivityDetector,

        MethodDegasserOnOff,

        MethodMcsOnOff,

        MethodMsm,

        /// <summary>
        /// MethodThermostatOn comes before MethodThermostatOff, while PumpOff comes before PumpOn.
        /// Code that derives one state from the other by adding or subtracting 1 would get the
        /// pairs backwards in some cases.
        /// </summary>
        MethodThermostatOn,

        MethodThermostatOff,

        ModuleError,

        Move,

        MSMRegenerationTime,

        MSMStep,

        MultipleInjectorsNotSupported,

        PeristalticPumpOff,

        PeristalticPumpOn,

        PostRunComplete,

        PostRunStarted,

        PressureMaxExceeded,

        PressureMinExceeded,

        PumpOff,

        PumpOn,

        PumpPressureWithinLimits,

        RemoteBoxSetLines,

        RemoteBoxTimeout,

        /// <summary>
        /// The ResolveMethod members fill 57 through 66. ResolveMethodUVLampMissing is 66 because
        /// it follows the two DoesNotMatch lamp members.
        /// </summary>
        ResolveMethodColumnHeaterDoesNotMatch,

        ResolveMethodColumnHeaterMissing,

        ResolveMethodConfigurationDoesNotMatch,

        ResolveMethodModuleDoesNotMatch,

        ResolveMethodModuleMissing,

        ResolveMethodMsbDevicesDoesNotMatch,

        ResolveMethodMsbDevicesMissing,

        ResolveMethodUVLampDoesNotMatch,

        ResolveMethodVISLampDoesNotMatch,

        ResolveMethodUVLampMissing,

        ResolveMethodVISLampMissing,

        RunAborted,

        RunAborting,

        RunComplete,

        RunStarted,

        SampleProcessorCrashed,

        SampleProcessorGeneralError,

        SampleProcessorRackDataMissing,

        SampleProcessorRackNotInitialized,

        SaveMethod,

        SoftwareException,

        StirrerOff,

        StirrerOn,

        SwitchLamp,

        /// <summary>
        /// This sits among the S-members and out of alphabetical order. Moving it would still
        /// renumber everything after it.
        /// </summary>
        ResetBaseline,

        /// <summary>
        /// TemperatureNotReached is 82, one past ResetBaseline at 81. From here to
        /// StartRegeneration, each value is 82 plus its member distance from this line.
        /// </summary>
        TemperatureNotReached,

        ThermostatOff,

        ThermostatOn,

        ThermostatTemperature,

        /// <summary>
        /// The TimeProgram members here span 86 (TimeProgramConductivityDetector) to 111
        /// (TimeProgramCouldNotStart). Names such as TimeProgramAliasSyringeChangePort,
        /// TimeProgramDoseInGradient and TimeProgramStartGradient lie outside that span, so a range
        /// test on 86–111 misses them.
        /// </summary>
        TimeProgramConductivityDetector,

        TimeProgramAbsorbanceDetector,

        TimeProgramDosinoAspirate,

        TimeProgramDosinoChangePort,

        TimeProgramDosinoDose,

        TimeProgramDosinoEjectToEndVolume,

        TimeProgramDosinoEmpty,

        TimeProgramDosinoFill,

        TimeProgramDosinoPrepare,

        TimeProgramEventReset,

        TimeProgramEventSet,

        TimeProgramEventWait,

        TimeProgramMeasurePressure,

        TimeProgramMeasureCurrent,

        TimeProgramMeasureCharge,

        TimeProgramMeasureSpectrum,

        TimeProgramMSMStep,

        TimeProgramNotFinish,

        TimeProgramRemoteBoxScanLines,

        TimeProgramRemoteBoxSetLines,

        TimeProgramMissingInformationNextVial,

        TimeProgramMissingInformationVial,

        TimeProgramMissingInformationVolume,

        TimeProgramWait,

        TimeProgramMove,

        TimeProgramCouldNotStart,

        UnknownHardwareError,

        VADetectorCellOn,

        VADetectorCellOff,

        VADetectorStartParameters,

        VADetectorCellTemperature,

        /// <summary>
        /// The Alias members start at 117 and are interleaved with MethodAlias and TimeProgramAlias
        /// members. No numeric range holds only Alias members.
        /// </summary>
        AliasGeneralErrorWithErrorCode,

        AliasGeneralError,

        AliasReset,

        AliasHome,

        AliasWashStart,

        AliasWashStop,

        AliasMove,

        AliasAssignRacks,

        /// <summary>
        /// MethodAliasCompressorOnOff is 125. The separate MethodAliasCompressorOn and
        /// MethodAliasCompressorOff at 174 and 175 do not replace it, and removing it would
        /// renumber every later member.
        /// </summary>
        MethodAliasCompressorOnOff,

        MethodAliasInjectorSwitch,

        MethodAliasCoolingOff,

        MethodAliasCoolingOn,

        AliasInjectorSwitch,

        AliasCompressorOn,

        AliasCompressorOff,

        AliasCoolingOff,

        AliasCoolingOn,

        AliasWrongInjectionSource,

        TimeProgramAliasSyringeChangePort,

        AliasSyringeFill,

        AliasSyringeDispense,

        AliasSyringeEject,

        AliasSyringeAspirate,

        TimeProgramAliasInvalidPlusOneLocation,

        TimeProgramAliasFullLoopInjection,

        TimeProgramAliasIncorrectInjectionVolume,

        AliasMissingVial,

        AliasTimeProgramMissingInformationVolume,

        TimeProgramAliasPartialLoopInjection,

        TimeProgramAliasPickUpLoopInjection,

        ResetUVLampLife,

        ResetVISLampLife,

        StartEluentProduction,

        StopEluentProduction,

        /// <summary>
        /// The EluentPM members occupy 151 through 165, from
        /// EluentPMMonitoringActionCancelDetermination to EluentPMMethodStartParametersFullMode.
        /// </summary>
        EluentPMMonitoringActionCancelDetermination,

        EluentPMMonitoringActionRecordMessage,

        EluentPMMonitoringActionDisplayMessage,

        EluentPMMonitoringActionFinishDetermination,

        EluentPMStateProductionIdle,

        EluentPMProductionModeFullStarted,

        EluentPMProductionModeFullFinished,

        EluentPMProductionModeFullAborted,

        EluentPMProductionModeEmptyStarted,

        EluentPMProductionModeEmptyFinished,

        EluentPMProductionModeEmptyAborted,

        EluentPMProductionModeRecordMessageStarted,

        EluentPMMethodStartParametersMonitoringMode,

        EluentPMMethodStartParametersEmptyMode,

        EluentPMMethodStartParametersFullMode,

        MethodGradientStartParameters,

        TimeProgramDoseInGradient,

        TimeProgramStartGradient,

        /// <summary>
        /// StartRegeneration is 169, so the commented SetPumpParams that follows is 170 and
        /// SetGradientPumpParams is 171.
        /// </summary>
        StartRegeneration,

        /// <summary>
        /// SetPumpParams and SetGradientPumpParams came last before the members below. Append at
        /// the end to keep existing numbers stable.
        /// </summary>
        SetPumpParams,

        SetGradientPumpParams,

        /// <summary>
        /// The actions the drivers log that the list above lacks.
        /// </summary>
        MethodMsmOn,

        /// <summary>
        /// MethodMsmOff is 173, right after MethodMsmOn at 172. MethodMsm at 38 still exists
        /// alongside both.
        /// </summary>
        MethodMsmOff,

        MethodAliasCompressorOn,

        MethodAliasCompressorOff,

        /// <summary>
        /// MCSPOSitionExt is 176 and MCSPOSitionBas is 177. Keep the names exactly as written,
        /// because any code matching members by name depends on this spelling.
        /// </summary>
        MCSPOSitionExt,

        MCSPOSitionBas,

        /// <summary>
        /// The ColumnHeater members run from 178 to 185, in on-then-off pairs.
        /// </summary>
        ColumnHeaterTurnedOn,

        ColumnHeaterTurnedOff,

        ColumnHeaterProgrammumTurnedOn,

        ColumnHeaterProgrammumTurnedOff,

        ColumnHeaterOnParameters,

        ColumnHeaterOffParameters,

        AliasErrorMessage,

        AliasFilteredErrorMessage,

        AliasChangeCooleraSwitchOn,

        /// <summary>
        /// AliasChangeCooleraSwitchOff is 187, the last value. A member appended after it gets 188,
        /// and the trailing comma lets that addition go in without editing this line.
        /// </summary>
        AliasChangeCooleraSwitchOff,
    }
}
