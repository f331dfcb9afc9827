/*
 * Defines a fixed set of read requests, each pairing a node path with an action type that is
 * passed to the LumenMessage base constructor. Both constructors are private, so the static
 * readonly fields are the only instances that code outside the class can obtain. All entries are
 * queries on &Info or &Setup nodes except the status request, which sends an empty node with
 * ActionType.Status.
 */
namespace Velvivel.IC.Lumen.Functions
{
    internal class ReadFunctions : LumenMessage
    {
        private ReadFunctions()
        {
        }

        /// <summary>
        /// Forwards the node and action unchanged to the base; every field below is built through
        /// this constructor.
        /// </summary>
        private ReadFunctions(string node, ActionType action) : base(node, action)
        {
        }

        /// <summary>
        /// The firmware version of LUMEN.
        /// </summary>
        public static readonly ReadFunctions Firmware = new ReadFunctions("&Info.USB.Revision", ActionType.Query);

        /// <summary>
        /// Serial Number
        /// </summary>
        public static readonly ReadFunctions SerialNo = new ReadFunctions("&Info.USB.SerialNumber", ActionType.Query);

        /// <summary>
        /// Reads the product node from the same &amp;Info.USB branch as Firmware and SerialNo.
        /// </summary>
        public static readonly ReadFunctions Product = new ReadFunctions("&Info.USB.Product", ActionType.Query);

        /// <summary>
        /// Status request.
        /// </summary>
        public static readonly ReadFunctions Status = new ReadFunctions("", ActionType.Status);

        /// <summary>
        /// Lamplife UV
        /// </summary>
        public static readonly ReadFunctions UVLamplife = new ReadFunctions("&Info.LampLife.UvTime", ActionType.Query);
        /// <summary>
        /// Lamplife VIS
        /// </summary>

        public static readonly ReadFunctions VISLamplife = new ReadFunctions("&Info.LampLife.VisTime", ActionType.Query);

        /// <summary>
        /// VisLampAvailability
        /// </summary>
        public static readonly ReadFunctions VISLampAvailable = new ReadFunctions("&Info.LampAvailability.Vis", ActionType.Query);
        /// <summary>
        /// UVLampAvailability
        /// </summary>
        public static readonly ReadFunctions UVLampAvailable = new ReadFunctions("&Info.LampAvailability.Uv", ActionType.Query);

        public static readonly ReadFunctions Datarate = new ReadFunctions("&Info.DataRate", ActionType.Query);

        /// <summary>
        /// The four channel absorbance queries differ only in the channel segment of the &amp;Setup
        /// path, Ch1 through Ch4.
        /// </summary>
        public static readonly ReadFunctions Ch1Absorbance
            = new ReadFunctions("&Setup.Ch1.Absorbance", ActionType.Query);

        public static readonly ReadFunctions Ch2Absorbance
            = new ReadFunctions("&Setup.Ch2.Absorbance", ActionType.Query);

        public static readonly ReadFunctions Ch3Absorbance
            = new ReadFunctions("&Setup.Ch3.Absorbance", ActionType.Query);

        public static readonly ReadFunctions Ch4Absorbance
            = new ReadFunctions("&Setup.Ch4.Absorbance", ActionType.Query);
    }
}
