using System.Threading.Tasks;

namespace Velvivel.IC.MethodOld.TimeProgram
{
    /// <summary>
    /// Main is 0 and so is the value of an unset field.
    /// </summary>
    public enum TimeProgramType
    {
        /// <summary>
        /// Time Program Main
        /// </summary>
        Main,

        /// <summary>
        /// Time Program Sub 
        /// </summary>
        Sub
    }

    /// <summary>
    /// Members are numbered implicitly in declaration order. Add new members at the end, because
    /// inserting one shifts every later value and changes anything stored or compared as an
    /// integer. Descriptions are documentation only and carry no EnumDescription attribute.
    /// </summary>
    public enum TimeProgramFunction
    {
        /// <summary>
        /// None is 0, so an unset function reads as None.
        /// </summary>
        None,

        /// <summary>
        /// Detector Start Data Acquisition
        /// </summary>
        DetectorStartDataAcquisition,

        /// <summary>
        /// Pump On Off
        /// </summary>
        PumpOnOff,

        /// <summary>
        /// Pump Flow
        /// </summary>
        PumpFlow,

        /// <summary>
        /// Injector Switch
        /// </summary>
        InjectorSwitch,

        /// <summary>
        /// Time Program Sequence
        /// </summary>
        TimeProgramSequence,

        /// <summary>
        /// Time Program Parallel
        /// </summary>
        TimeProgramParallel,

        /// <summary>
        /// Time Program Loop
        /// </summary>
        TimeProgramLoop,

        /// <summary>
        /// Degasser On Off
        /// </summary>
        DegasserOnOff,

        /// <summary>
        /// MCS  On/Off
        /// </summary>
        McsOnOff,

        /// <summary>
        /// Peristaltic On/Off
        /// </summary>
        PeristalticMsmOnOff,

        /// <summary>
        /// Msm Step
        /// </summary>
        MsmStep,

        /// <summary>
        /// Dosino Dose
        /// </summary>
        DosinoDosing,

        /// <summary>
        /// Dosino Aspirate
        /// </summary>
        DosinoAspirate,

        /// <summary>
        /// Dosino Fill
        /// </summary>
        DosinoFill,

        /// <summary>
        /// Dosino Eject To End
        /// </summary>
        DosinoEjectToEnd,

        /// <summary>
        /// Dosino Eject To Stop
        /// </summary>
        DosinoEjectToStop,

        /// <summary>
        /// Dosino Exchange Position
        /// </summary>
        DosinoExchangePosition,

        /// <summary>
        /// Dosino Change Port
        /// </summary>
        DosinoChangePort,

        /// <summary>
        /// Dosino Compensate
        /// </summary>
        DosinoCompensate,

        /// <summary>
        /// Dosino Prepare
        /// </summary>
        DosinoPrepare,

        /// <summary>
        /// Dosino Empty
        /// </summary>
        DosinoEmpty,

        /// <summary>
        /// Sampler Tower Move
        /// </summary>
        SamplerTowerMove,

        /// <summary>
        /// Sampler Tower Lift
        /// </summary>
        SamplerTowerLift,

        /// <summary>
        /// Sampler Tower Swing
        /// </summary>
        SamplerTowerSwing,

        /// <summary>
        /// Sampler Rack Initialize
        /// </summary>
        SamplerRackInitialize,

        /// <summary>
        /// Sampler Peristaltic Pump On/Off
        /// </summary>
        SamplerPeristalticPumpOnOff,

        /// <summary>
        /// Sampler Peripherals Pump On/Off
        /// </summary>
        SamplerPeripheralsPump1OnOff,

        /// <summary>
        /// Setting the upper pressure limit
        /// </summary>
        PumpPmax,

        /// <summary>
        /// Setting the lower pressure limit
        /// </summary>
        PumpPmin,

        /// <summary>
        /// Stop all
        /// </summary>
        StopAll,

        /// <summary>
        /// Column Heater On/Off
        /// </summary>
        ColumnHeaterOnOff,

        /// <summary>
        /// Column Heater Temperature
        /// </summary>
        ColumnHeaterTemperature,

        /// <summary>
        /// Msm Step Manual
        /// </summary>
        MsmStepManual,

        /// <summary>
        /// Msm Step Time
        /// </summary>
        MsmStepTime,

        /// <summary>
        /// Msm Auto Step On/Off
        /// </summary>
        MsmAutoStepOnOff,

        /// <summary>
        /// Peristaltic Pump Rate
        /// </summary>
        PeristalticMsmRate,

        /// <summary>
        /// Sampler Peristaltic Pump Rate
        /// </summary>
        SamplerPeristalticPumpRate,

        /// <summary>
        /// Sampler Tower Rack Position
        /// </summary>
        SamplerTowerRackPosition,

        /// <summary>
        /// Sampler Tower Lift Position
        /// </summary>
        SamplerTowerLiftPosition,

        /// <summary>
        /// Sampler Tower Arm Position
        /// </summary>
        SamplerTowerArmPosition,

        /// <summary>
        /// Dosino Stop
        /// </summary>
        DosinoStop,

        /// <summary>
        /// Reset Pressure Limits
        /// </summary>
        PumpResetPressureLimits,

        /// <summary>
        /// Time Program Wait
        /// </summary>
        TimeProgramWait,
    }
}
