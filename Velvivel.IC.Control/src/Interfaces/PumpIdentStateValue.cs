using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace Velvivel.IC.Control.Interfaces
{
    /// <summary>
    /// These values are used to set the <see cref="IPump.PumpIdentState"/> property.
    /// </summary>
    [Guid("858473EB-0FD3-4C07-BF19-025C78ABFCC5")]
    [ComVisible(true)]
    public enum PumpIdentStateValue
    {
        /// <summary>
        /// Pump ident error / the identified pump type is not acceptable
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "ERROR")]
        ERROR,

        /// <summary>
        /// Pump ident ok
        /// </summary>
        OK,

        /// <summary>
        /// Pump ident busy
        /// </summary>
        BUSY
    }
}
