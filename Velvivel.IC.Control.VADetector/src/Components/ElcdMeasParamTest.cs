
namespace Velvivel.IC.Control.VADetector.Components
{
    /**
     * Grob-Validierung von Parametern, die zum ElektroChemischen Detektor gehören
     */
    public static class ElcdMeasParamTest
    {
        public static void testParameters(MethodModelIF methodModel, object sender)
        {
        }
    }
}
