namespace Velvivel.IC.Method.StatusPanel
{
    /// <summary>
    /// Properties shown on the sampler status panel. None of the members has an explicit value, so
    /// each one's number is its position in the list, from Unknown = 0 to SyringeMaxVolume = 18.
    /// Inserting or reordering members shifts every number after that point and changes what any
    /// stored number refers to. Unknown is first so that a default value stays zero.
    /// </summary>
    public enum SCStatusProperty
    {
        /// <summary>
        /// Unknown.
        /// </summary>
        Unknown,
        /// <summary>
        /// Represents the Rack position.
        /// </summary>
        RackPosition,
        /// <summary>
        /// Represents the Needle position.
        /// </summary>
        NeedlePosition,
        /// <summary>
        /// Represents the Valve position.
        /// </summary>
        ValvePosition,
        /// <summary>
        /// Represents the Cooling temperature.
        /// </summary>
        CoolingTemperature,
        /// <summary>
        /// Represents the Status.
        /// </summary>
        Status,
        /// <summary>
        /// Represents the Cooling setpoint.
        /// </summary>
        CoolingSetPoint,
        /// <summary>
        /// Represents the Needle height.
        /// </summary>
        NeedleHeight,
        /// <summary>
        /// Represents the Syringe speed.
        /// </summary>
        SyringeSpeed,
        /// <summary>
        /// Represents the Syringe volume.
        /// </summary>
        SyringeVolume,
        /// <summary>
        /// Represents the buffer Loop volume.
        /// </summary>
        BufferLoopVolume,
        /// <summary>
        /// Represents the needle Volume.
        /// </summary>
        NeedleVolume,
        /// <summary>
        /// Represents the sample Loop Volume.
        /// </summary>
        SampleLoopVolume,
        /// <summary>
        /// Represents the Left rack type.
        /// </summary>
        LeftRackType,
        /// <summary>
        /// Represents whether Cooling On OFF.
        /// </summary>
        CoolingOnOff,
        /// <summary>
        /// Represents whether compressor On OFF.
        /// </summary>
        CompressorOnOff,
        /// <summary>
        /// Represents the Syringe valve position.
        /// </summary>
        SyringeValvePosition,
        /// <summary>
        /// Represents the right rack type.
        /// </summary>
        RightRackType,
        /// <summary>
        /// Represents the Syringe Max volume.
        /// </summary>
        SyringeMaxVolume
    }
}
