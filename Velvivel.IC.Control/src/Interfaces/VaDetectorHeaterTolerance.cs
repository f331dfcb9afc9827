/*
 * Two-member enum whose default order makes Instable 0 and Stable 1.
 */
namespace Velvivel.IC.Control.Interfaces
{
    public enum VaDetectorHeaterTolerance
    {
        Instable,
        Stable
    }
}
