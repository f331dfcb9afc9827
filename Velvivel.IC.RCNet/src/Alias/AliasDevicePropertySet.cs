/*
 * Identifiers for Alias device properties: cooling set point, plugin status, needle and rack
 * movement, wash, injector, syringe settings and left and right rack types. Values are implicit,
 * counting up from zero in declaration order.
 */
using Velvivel.IC.RCNet.Helper;

namespace Velvivel.IC.RCNet.Alias
{
    public enum AliasDevicePropertySet
    {
        CoolingSetPoint,
        StatusPluginType,
        MoveNeedleDepth,
        MoveRackPositionType,
        MovePlatePosition,
        MoveRackRow,
        MoveRackColumn,
        MoveNeedlePosition,
        Wash,
        InjectorPosition,
        SyringeVolume,
        SyringePort,
        SyringeSpeed,
        RackLeftType,
        RackRightType
    }
}
