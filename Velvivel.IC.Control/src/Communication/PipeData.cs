namespace Velvivel.IC.Control.Communication
{
    /// <summary>
    /// raw data block with its length
    /// </summary>
    internal class PipeData
    {
        /// <summary>
        /// raw data
        /// </summary>
        public byte[] Data { get; set; }

        /// <summary>
        /// length of the data
        /// </summary>
        public int Length { get; set; }
    }
}
