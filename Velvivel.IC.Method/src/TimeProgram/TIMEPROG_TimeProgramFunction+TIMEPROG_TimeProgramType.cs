namespace Velvivel.IC.Method.TimeProgram
{
    using System;

    /// <summary>
    /// Whether a time program is a main program or a sub program. Main is first, so it is the
    /// default (0).
    /// </summary>
    public enum TimeProgramType
    {
        /// <summary>
        /// Represents parent time program
        /// </summary>
        Main,

        /// <summary>
        /// Represents subtime program
        /// </summary>
        Sub
    }

    public enum TimeProgramFunction
    {
        /// <summary>
        /// None function.
        /// </summary>        
        None,

        /// <summary>
        /// Measure conductivity.
        /// </summary>        
        MeasureConductivity,

        /// <summary>
        /// Measure temperature.
        /// </summary>         
        MeasureTemperature,

        /// <summary>
        /// Measure current.
        /// </summary>        
        MeasureCurrent,

        /// <summary>
        /// Measure charge.
        /// </summary>        
        MeasureCharge,

        /// <summary>
        /// Measure pressure.
        /// </summary>        
        MeasurePressure,

        /// <summary>
        /// Measure potential.
        /// </summary>        
        MeasurePotential,

        /// <summary>
        /// Cell on/off.
        /// </summary> 
        CellOnOff,

        /// <summary>
        /// Cell temperature.
        /// </summary> 
        CellTemperature,

        /// <summary>
        /// Pump on/off.
        /// </summary> 
        PumpOnOff,

        /// <summary>
        /// Pump flow.
        /// </summary> 
        PumpFlow,

        /// <summary>
        /// Injector switch.
        /// </summary> 
        InjectorSwitch,

        /// <summary>
        /// Time program sequence.
        /// </summary> 
        TimeProgramSequence,

        /// <summary>
        /// Time program parallel.
        /// </summary> 
        TimeProgramParallel,

        /// <summary>
        /// Time program loop.
        /// </summary> 
        TimeProgramLoop,

        /// <summary>
        /// Degasser on/off.
        /// </summary>
        DegasserOnOff,

        /// <summary>
        /// MCS on/off.
        /// </summary>
        McsOnOff,

        /// <summary>
        /// PeristalticMSM on/off.
        /// </summary>
        PeristalticMsmOnOff,

        /// <summary>
        /// MSM step.
        /// </summary>
        MsmStep,

        /// <summary>
        /// Dosino: dosing.
        /// </summary>
        DosinoDosing,

        /// <summary>
        /// Dosino: aspirate.
        /// </summary>
        DosinoAspirate,

        /// <summary>
        /// Dosino: fill.
        /// </summary>
        DosinoFill,

        /// <summary>
        /// Dosino: eject to end.
        /// </summary>
        DosinoEjectToEnd,

        /// <summary>
        /// Dosino: eject to stop.
        /// </summary>
        DosinoEjectToStop,

        /// <summary>
        /// Dosino exchange position.
        /// </summary>
        DosinoExchangePosition,

        /// <summary>
        /// Dosino change port.
        /// </summary>
        DosinoChangePort,

        /// <summary>
        /// Dosino: Compensate.
        /// </summary>
        DosinoCompensate,

        /// <summary>
        /// DOSINO: Prepare.
        /// </summary>
        DosinoPrepare,

        /// <summary>
        /// Dosino: empty.
        /// </summary>
        DosinoEmpty,

        /// <summary>
        /// Sampler tower move.
        /// </summary>
        SamplerTowerMove,

        /// <summary>
        /// Sampler tower lift.
        /// </summary>
        SamplerTowerLift,

        /// <summary>
        /// Sampler tower swing
        /// </summary>
        SamplerTowerSwing,

        /// <summary>
        /// Sampler rack initialize .
        /// </summary>
        SamplerRackInitialize,

        /// <summary>
        /// Sampler peristaltic pump On/off .
        /// </summary>
        SamplerPeristalticPumpOnOff,

        /// <summary>
        /// Sampler peripherals pump 1 On/off
        /// </summary> 
        SamplerPeripheralsPump1OnOff,

        /// <summary>
        /// Pump max pressure
        /// </summary>
        PumpPmax,

        /// <summary>
        /// Pump min pressure
        /// </summary>
        PumpPmin,

        /// <summary>
        /// Stop all.
        /// </summary>
        StopAll,

        /// <summary>
        /// Column heater On/Off.
        /// </summary>
        ColumnHeaterOnOff,

        /// <summary>
        /// Column heater temperature.
        /// </summary>
        ColumnHeaterTemperature,

        /// <summary>
        /// MSM step manual.
        /// </summary>
        MsmStepManual,

        /// <summary>
        /// MSM step time.
        /// </summary>
        MsmStepTime,

        /// <summary>
        /// MSM Step Auto on/off.
        /// </summary>
        MsmAutoStepOnOff,

        /// <summary>
        /// Peristaltic MSM rate.
        /// </summary>
        PeristalticMsmRate,

        /// <summary>
        /// Sampler peristaltic pump rate
        /// </summary>
        SamplerPeristalticPumpRate,

        /// <summary>
        /// Sampler tower rack position.
        /// </summary>
        SamplerTowerRackPosition,

        /// <summary>
        /// Sampler soner lift position.
        /// </summary>
        SamplerTowerLiftPosition,

        /// <summary>
        /// Sampler arm position.
        /// </summary>
        SamplerTowerArmPosition,

        /// <summary>
        /// Dosino: Stop.
        /// </summary>
        DosinoStop,

        /// <summary>
        /// Pump: Reset Pressure Limits.
        /// </summary>
        PumpResetPressureLimits,

        /// <summary>
        /// Wait
        /// </summary>
        TimeProgramWait,

        /// <summary>
        /// RemoteBoxScanLines
        /// </summary>
        RemoteBoxScanLines,

        /// <summary>
        /// RemoteBoxSetLines
        /// </summary>
        RemoteBoxSetLines,

        /// <summary>
        /// Gradient program
        /// </summary>
        GradientProgram,

        /// <summary>
        /// Gradient pump On/Off
        /// </summary>
        GradientOnOff,

        /// <summary>
        /// Gradient pump flow
        /// </summary>
        GradientFlow,

        /// <summary>
        /// SampleCenter Needle Position
        /// </summary>
        SampleCenterNeedlePosition,

        /// <summary>
        /// SampleCenter Cooling On/Off
        /// </summary>
        SampleCenterCoolingOnOff,

        /// <summary>
        /// SampleCenter Cooling Temperature
        /// </summary>
        SampleCenterCoolingTemperature,

        /// <summary>
        /// SampleCenter Cooling Set Point
        /// </summary>
        SampleCenterCoolingSetPoint,

        /// <summary>
        /// SampleCenter Compressor On/Off
        /// </summary>
        SampleCenterCompressorOnOff,

        /// <summary>
        /// SampleCenter Needle Height
        /// </summary>
        SampleCenterNeedleHeight,

        /// <summary>
        /// SampleCenter Wash
        /// </summary>
        SampleCenterWash,

        /// <summary>
        /// SampleCenter Reset
        /// </summary>
        SampleCenterReset,

        /// <summary>
        /// SampleCenter Syringe
        /// </summary>
        SampleCenterSyringe,

        /// <summary>
        /// SampleCenter Needle
        /// </summary>
        SampleCenterNeedle,

        /// <summary>
        /// SampleCenter Rack
        /// </summary>
        SampleCenterRack,

        /// <summary>
        /// SampleCenter Valve
        /// </summary>
        SampleCenterValve,

        /// <summary>
        /// SampleCenter Rack Position
        /// </summary>
        SampleCenterRackPosition,

        /// <summary>
        /// SampleCenter Rack Type
        /// </summary>
        SampleCenterRackType,

        /// <summary>
        /// SampleCenter Set First Sample Position
        /// </summary>
        SampleCenterSetFirstSamplePosition,

        /// <summary>
        /// SampleCenter Compressor On/Off
        /// </summary>
        SampleCenterCompressorOnOffTP,

        /// <summary>
        /// SampleCenter Needle Position
        /// </summary>
        SampleCenterNeedlePositionTP,

        /// <summary>
        /// SampleCenter Rack Position
        /// </summary>
        SampleCenterRackPositionTP,

        /// <summary>
        /// SampleCenter Syringe Aspirate
        /// </summary>
        SampleCenterSyringeAspirateTP,

        /// <summary>
        /// SampleCenter Syringe Change Port
        /// </summary>
        SampleCenterSyringeChangePortTP,

        /// <summary>
        /// SampleCenter Syringe Dispense
        /// </summary>
        SampleCenterSyringeDispenseTP,

        /// <summary>
        /// SampleCenter Syringe Eject
        /// </summary>
        SampleCenterSyringeEjectTP,

        /// <summary>
        /// SampleCenter Syringe Fill
        /// </summary>
        SampleCenterSyringeFillTP,

        /// <summary>
        /// SampleCenter Valve
        /// </summary>
        SampleCenterValveTP,

        /// <summary>
        /// SampleCenter Full Loop Injection
        /// </summary>
        SampleCenterFullLoopInjectionTP,

        /// <summary>
        /// SampleCenter Partial Loop Injection
        /// </summary>
        SampleCenterPartialLoopInjectionTP,

        /// <summary>
        /// SampleCenter PickUp Injection
        /// </summary>
        SampleCenterPickUpInjectionTP,

        /// <summary>
        /// SampleCenter Cooling
        /// </summary>
        SampleCenterCoolingTP,

        /// <summary>
        /// SampleCenter Wait For Injection
        /// </summary>
        SampleCenterWaitForInjectionTP,

        /// <summary>
        /// SampleCenter Wash
        /// </summary>
        SampleCenterWashTP,

        /// <summary>
        /// SampleCenter Measure Temperature
        /// </summary>
        SampleCenterMeasureTemperatureTP,

        /// <summary>
        /// Measures the Single Channel.
        /// </summary>
        MeasureSingleChannel,

        /// <summary>
        /// StopMeasureSpectra.
        /// </summary>
        StopMeasureSpectra,

        /// <summary>
        /// StartMeasureSpectra.
        /// </summary>
        StartMeasureSpectra,

        /// <summary>
        /// GetSpectrum.
        /// </summary>
        GetSpectrum,

        /// <summary>
        /// UVLampOnOff.
        /// </summary>
        UVLampOnOff,

        /// <summary>
        /// UVLampLifeReset.
        /// </summary>
        UVLampLifeReset,

        /// <summary>
        /// VISLampOnOff.
        /// </summary>
        VISLampOnOff,

        /// <summary>
        /// VISLampLifeReset.
        /// </summary>
        VISLampLifeReset,

        /// <summary>
        /// Intensity Level.
        /// </summary>
        IntensityLevel,

        /// <summary>
        /// Intergration Duration.
        /// </summary>
        IntegrationDuration,

        /// <summary>
        /// Reset Baseline.
        /// </summary>
        ResetBaseline,

        /// <summary>
        /// Adjusts the measuremnt automatically.
        /// </summary>
        AutoAdjust,

        /// <summary>
        /// EluentProductionModuleStartProductionTask.
        /// </summary>
        EluentProductionModuleStartProductionTask,

        /// <summary>
        /// EluentProductionModuleStopProductionTask.
        /// </summary>
        EluentProductionModuleStopProductionTask,

        /// <summary>
        /// DosinoGradient.
        /// </summary>
        DosinoGradient,

        /// <summary>
        /// SamplerTowerStirrerOnOff.
        /// </summary>
        SamplerTowerStirrerOnOff,

        /// <summary>
        /// SamplerTowerStirrerRate
        /// </summary>
        SamplerTowerStirrerRate,

        /// <summary>
        /// SampleCenterSyringeVolume.
        /// </summary>
        SampleCenterSyringeVolume,

        /// <summary>
        /// SampleCenterBufferLoopVolume.
        /// </summary>
        SampleCenterBufferLoopVolume,

        /// <summary>
        /// SampleCenterSampleLoopVolume.
        /// </summary>
        SampleCenterSampleLoopVolume,

        /// <summary>
        /// SampleCenterNeedleVolume.
        /// </summary>
        SampleCenterNeedleVolume,
    }
}
