using System.Runtime.InteropServices;

namespace Velvivel.IC.Control.Interfaces
{
    /// <summary>
    /// Return state of a function call.
    /// </summary>
    [Guid("D7BDA948-35F9-4BE3-B8EB-95D7E182FED8")]
    [ComVisible(true)]
    public enum ReturnState
    {

        /// <summary>
        /// Operation successful 
        /// </summary>
        Ok, 

        /// <summary>
        /// Invalid device address
        /// </summary>
        InvalidDeviceAddress, 

        /// <summary>
        /// communcation error 
        /// </summary>
        CommunicationError, 

        /// <summary>
        /// function argument error
        /// </summary>
        ArgumentError, 

        /// <summary>
        /// can not execute the requested action
        /// </summary>
        InvalidAction, 

        /// <summary>
        /// file not found errror
        /// </summary>
        FileNotFound, 

        /// <summary>
        /// config data is not valid
        /// </summary>
        CorruptConfigData
    }
}
