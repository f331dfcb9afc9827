using Velvivel.IC.Method.ReadOnlyCollection;

namespace Velvivel.IC.Method.Instruments.MSBDevices
{
    /// <summary>
    /// The four valve ports of a dosing unit; the values are the port numbers.
    /// </summary>
    public enum TubingPort
    {
        [EnumDescription("Port 1")]
        Port1 = 1,
        [EnumDescription("Port 2")]
        Port2,
        [EnumDescription("Port 3")]
        Port3,
        [EnumDescription("Port 4")]
        Port4
    }

    /// <summary>
    /// Port used to prepare and empty a dosing unit; Dosino stores only DosingPort1.
    /// </summary>
    public enum PrepDosingPort
    {
        [EnumDescription("Dosing Port 1")]
        DosingPort1,
        [EnumDescription("Dosing Port 2")]
        DosingPort2,
        [EnumDescription("Fill Port")]
        FillPort,
        [EnumDescription("Special Port")]
        SpecialPort
    }

    /// <summary>
    /// Rotating direction of the dosing unit valve. The control maps 0 to 3 onto its own codes;
    /// ONNONEIGHBOURPOS ("not over") turns the valve without passing ValveNotOverPort.
    /// </summary>
    public enum CockMove
    {
        [EnumDescription("Clockwise")]
        ClockWise,
        [EnumDescription("Counterclockwise")]
        CounterClockWise,
        [EnumDescription("Shortest way")]
        ShortestWay,
        [EnumDescription("Not over")]
        ONNONEIGHBOURPOS,
        [EnumDescription("Longest way")]
        LongestWay
    }

    /// <summary>
    /// What a dosing unit is used for: general dosing, or as a dose-in gradient unit.
    /// </summary>
    public enum PartOfEnum
    {
        General,
        DoseIn
    }
}
