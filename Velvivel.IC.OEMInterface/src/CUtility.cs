namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// Class describing an enqueued error, warning or info message in the device
    /// </summary>
    internal class CStatus
    {
        /// <summary>
        /// These defaults are what StateFromInt returns for a string that does not parse as a uint.
        /// </summary>
        public uint code = 24u;

        public uint global = 4u;

        public uint sequence = 4u;
    }

    internal class union
    {
        public CStatus s;
        public int u32;

        public union()
        {
            s = new CStatus();
        }
    };

    /// <summary>
    ///     This class provides utilities for string conversion etc...
    /// </summary>
    internal static class CUtility
    {
        /// <summary>
        ///     retrieve a status object from an status string
        /// </summary>
        /// <param name="status">the string with the uint32 value as deciaml</param>
        /// <param name="cStatus">the contextual status depended to the status string</param>
        public static void StateFromInt(string status, out CStatus cStatus)
        {
            uint unionData;
            // Only a decimal uint value is parsed; anything else gives the default structure.
            if (uint.TryParse(status, out unionData))
            {
                var u = new union {u32 = (int) unionData};
                u.s.code = (uint) (unionData & 0x00FFFFFF); // UINT32_C(0x00FFFFFF) Mask for code (the low 24 bits)
                u.s.global = (uint) (unionData & 0xF0000000) >> 28; // UINT32_C(0xF0000000) Mask for global
                // Example: 0x05000000 gives sequence 5.
                u.s.sequence = (uint) (unionData & 0x0F000000) >> 24; // UINT32_C(0x0F000000) Mask for sequence

                // provide a copy of the internal structure
                cStatus = u.s;
            }
            else
            {
                // provide an empty structure
                cStatus = new CStatus();
            }
        }
    }
}
