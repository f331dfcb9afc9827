using System;
using System.Security.Permissions;

namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// Exception if a CDevice object can't creat all necessary services and remote boxes.
    /// </summary>
    [Serializable]
    class CreateProcessException : Exception
    {
#region Constructors

        /// <summary>
        /// Only the parameterless constructor exists, and it always uses the same message.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public CreateProcessException() : base("failed to create a process") { }

#endregion Constructors
    }
}
