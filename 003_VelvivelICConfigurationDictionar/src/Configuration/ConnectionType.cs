using System.Collections.Generic;

namespace Velvivel.IC.Configuration.Dictionary.Configuration
{
    /// <summary>
    /// Values are fixed numbers so stored integers keep their meaning; Unknown (0) is the default.
    /// </summary>
    public enum ConnectionType
    {
        Unknown = 0,
        ICControl = 1,
        VelvivelOEM = 2,
        Spark = 3,
        Detector = 4,
        EluentProductionModule = 5,

        UVVISDetector = 6
    }
}
