/*
 * Fixed overflow limits for absorbance: 2000 from ABSORBANCE_MAU_ID and 2 from ABSORBANCE_AU_ID, a
 * ratio of 1000.
 */
namespace Velvivel.IC.Lumen.Utility
{
    internal static class MeasTypeEnum
    {
        internal class ABSORBANCE_MAU_ID
        {
            public static double getOverflow()
            {
                return 2000;
            }
        }

        internal class ABSORBANCE_AU_ID
        {
            public static double getOverflow()
            {
                return 2;
            }
        }
    }
}
