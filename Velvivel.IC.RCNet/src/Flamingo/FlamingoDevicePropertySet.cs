namespace Velvivel.IC.RCNet.Flamingo
{
    /// <summary>
    /// The numbers group by part: pump 3xx, stirrer 4xx, arm move 5xx and configuration 600.
    /// </summary>
    public enum FlamingoDevicePropertySet : int
    {
        //
        // Summary:
        //     Used for status information to know whether plugin is connected to instrument.
        StatusPluginType = 1,
        
        /// <summary>
        /// Switch and rate are separate properties, so setting a rate alone may not start the pump.
        /// </summary>
        PeristalticPumpOnOff = 301,
        PeristalticPumpRate = 302,
        
        StirrerOnOff = 401,
        StirrerRate = 402,

        //Move arm
        MovePositionType = 500,
        MoveExternalPosition = 501,
        MoveLiftPosition = 502,
        MoveDepth = 503,
        MoveVial = 504,
        MoveAngle = 505,

        ConfigurationObject = 600
    }

}
