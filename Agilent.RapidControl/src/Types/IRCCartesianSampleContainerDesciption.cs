namespace Agilent.RapidControl.Types
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Description of a cartesian sample container.
    /// </summary>
    [Guid("0154BC11-8447-4DF5-8768-18C6FE6719B4"), ComVisible(true),
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCCartesianSampleContainerDesciption : IRCSampleContainerDesciption
    {
        /// <summary>
        /// Rotation of the container.
        /// </summary>
        double Rotation {get;}

        /// <summary>
        /// Whether the rotation is specified.
        /// </summary>
        bool RotationSpecified {get;}
    }
}
