/*
 * Chooses CELL_OFF or CELL_ON, which implicitly number 0 and 1.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    public enum StopMode
    {
        CELL_OFF,
        CELL_ON
    }

}
