/*
 * Resolves a cell factory through getInst. Every call builds a new ICDependencies and a new
 * ELCDCellFactory, and createCell returns null whether or not creation is requested.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    public class ELCDCellFactory
    {
        public ELCDCellIF createCell(bool create)
        {
            return null;
        }
    }
    public class ICDependencies
    {
        public ELCDCellFactory getELCDCellFactory()
        {
            return new ELCDCellFactory();
        }
    }
    public static class ProfessionalICDependencies
    {
        public static ICDependencies getInst()
        {
            return new ICDependencies();
        }
    }
}
