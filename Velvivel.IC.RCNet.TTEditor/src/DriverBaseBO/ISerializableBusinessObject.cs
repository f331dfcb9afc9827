namespace Velvivel.IC.RCNet.TTEditor.DriverBaseBO
{
    /// <summary>
    /// Describes the methods of a BO that allow serialization of the
    /// BO's data to/from the COM interface classes that represent the BO's data.
    /// </summary>
    public interface ISerializableBusinessObject
    {
        /// <summary>
        /// Copies the data from the COM interface version of the business
        /// object to this class.
        /// </summary>
        /// <param name="serObj">Serialization object which can be safely converted to its underlying type</param>
        void FromSerializer(object serObj);

        /// <summary>
        /// Copies the data from this business object to a new copy of the
        /// COM interface business object.
        /// </summary>
        /// <returns>A COM interface business object populated with this class's data.</returns>
        object ToSerializer();
    }
}
