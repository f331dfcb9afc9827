/*
 * Injector start positions to choose from, each with a display text through EnumDescription;
 * MaintainCurrent is the default value.
 */
using Velvivel.IC.Method.ReadOnlyCollection;

namespace Velvivel.IC.MethodOld.IC
{
    public enum InjectorStartPosition
    {
        [EnumDescription("Maintain Current")]
        MaintainCurrent,

        [EnumDescription("Fill")]
        Fill,

        [EnumDescription("Inject")]
        Inject
    }
}
