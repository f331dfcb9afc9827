/*
 * Ion types; None, being first, is the default value.
 */
namespace Velvivel.IC.MethodOld.InstrumentConfigration
{
    public enum IonType
    {
        None,
        Anion,
        Cation, 
        Both
    }
}
