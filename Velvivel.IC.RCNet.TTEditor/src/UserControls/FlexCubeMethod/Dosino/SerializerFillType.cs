using System;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Dosino
{
    #region Serializer
    /// <summary>
    /// The serializer class for <see cref="FillType"/>
    /// </summary>
    [Serializable()]
    public class SerializerFillType
    {
        /// <summary>
        /// Gets / sets the cylinder volume
        /// </summary>
        public Int32 CylinderVolume { get; set; }

        /// <summary>
        /// Gets / sets the index
        /// </summary>
        public Int32 Index { get; set; }

        /// <summary>
        /// Gets / sets the port
        /// </summary>
        public Int32 Port { get; set; }

        /// <summary>
        /// gets/ sets the rate
        /// </summary>
        public double Rate { get; set; }
    }
    #endregion
}
