/*
 * Declares an empty class that holds no state and has no behavior.
 */
namespace Velvivel.IC.RCNet.PlugIn
{
    public class StatusPlugInIcon
    {
    }
}
