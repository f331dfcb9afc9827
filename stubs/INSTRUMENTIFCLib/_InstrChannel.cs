// Stands in for the INSTRUMENTIFCLib COM type library: the channel interface that Velvivel.IC.Method's Channel holds.
// No member of it is called anywhere, so it declares none.
namespace INSTRUMENTIFCLib
{
    /// <summary>An instrument channel of the host's instrument interface.</summary>
    public interface _InstrChannel
    {
    }
}
