/*
 * Predefined read messages. Each static instance binds one '&'-prefixed Info or Setup node to the
 * Query action, except Status, which has an empty node and the Status action. The private
 * constructors keep the set closed, so callers use these instances and render them through the
 * inherited ToString overloads.
 */
namespace Velvivel.IC.RCNet.Lumen.Functions
{
    class ReadFunctions : LumenMessage
    {
        /// <summary>
        /// Leaves Node null and Action at its default; string concatenation in ToString treats the
        /// null node as empty.
        /// </summary>
        private ReadFunctions()
        {

        }

        private ReadFunctions(string node, ActionType action) : base(node, action)
        {
        }

        public static readonly ReadFunctions Firmware = new ReadFunctions("&Info.USB.Revision", ActionType.Query);
        public static readonly ReadFunctions SerialNo = new ReadFunctions("&Info.USB.SerialNumber", ActionType.Query);
        public static readonly ReadFunctions Product = new ReadFunctions("&Info.USB.Product", ActionType.Query);
        /// <summary>
        /// With an empty node, ToString yields only the Status action's description followed by a
        /// newline.
        /// </summary>
        public static readonly ReadFunctions Status = new ReadFunctions("", ActionType.Status);
        public static readonly ReadFunctions UVLamplife = new ReadFunctions("&Info.LampLife.UvTime", ActionType.Query);
        public static readonly ReadFunctions VISLamplife = new ReadFunctions("&Info.LampLife.VisTime", ActionType.Query);
        public static readonly ReadFunctions VISLampAvailable = new ReadFunctions("&Info.LampAvailability.Vis", ActionType.Query);
        public static readonly ReadFunctions UVLampAvailable = new ReadFunctions("&Info.LampAvailability.Uv", ActionType.Query);
        public static readonly ReadFunctions Datarate = new ReadFunctions("&Info.DataRate", ActionType.Query);
        public static readonly ReadFunctions Ch1Absorbance = new ReadFunctions("&Setup.Ch1.Absorbance", ActionType.Query);
        public static readonly ReadFunctions Ch2Absorbance = new ReadFunctions("&Setup.Ch2.Absorbance", ActionType.Query);
        public static readonly ReadFunctions Ch3Absorbance = new ReadFunctions("&Setup.Ch3.Absorbance", ActionType.Query);
        public static readonly ReadFunctions Ch4Absorbance = new ReadFunctions("&Setup.Ch4.Absorbance", ActionType.Query);
    }
}
