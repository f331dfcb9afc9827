/*
 * Three production modes; Full is first, so it is the default value, zero.
 */
namespace Velvivel.IC.EluentProductionModule.Data
{
    public enum ProductionMode
    {
        Full,
        Empty,
        Watch
    }
}
