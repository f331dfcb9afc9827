/*
 * Choices for a dosing unit's preparation port, valve rotation and tubing ports, each member
 * carrying a display text through EnumDescription.
 */
using Velvivel.IC.Method.ReadOnlyCollection;

namespace Velvivel.IC.MethodOld.Dosinos
{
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

    public enum CockMove
    {
        [EnumDescription("Ascending")]
        Ascending,
        [EnumDescription("Descending")]
        Descending,
        [EnumDescription("Automatic")]
        Automatic,
        [EnumDescription("Not Over")]
        NotOver
    }

    public enum TubingPort
    {
        /// <summary>
        /// Numbering starts at 1 so the values match the labels 1 to 4; a zero value, such as an
        /// unassigned field, matches no member and prints as 0.
        /// </summary>
        [EnumDescription("Port 1")]
        Port1 = 1,
        [EnumDescription("Port 2")]
        Port2,
        [EnumDescription("Port 3")]
        Port3,
        [EnumDescription("Port 4")]
        Port4
    }
}
