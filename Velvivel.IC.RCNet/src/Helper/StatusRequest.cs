using System;
using Velvivel.IC.RCNet.Communication;
using Velvivel.IC.RCNet.Flamingo.RunTimeEventsArgs;
using Velvivel.IC.Control.Interfaces;

namespace Velvivel.IC.RCNet.Helper
{
    /// <summary>
    /// Helper class to define the device and properties for device status events
    /// </summary>
    public class StatusRequest
    {
        /// <summary>
        /// Default contructor for initialize all properties
        /// </summary>
        public StatusRequest()
        {
            // -1 marks that no device index has been requested yet.
            Index = -1;
            // Each device family has its own property field; the ones not in use stay at their
            // default or Unknown value.
            DeviceProperty = default(DeviceProperty);
            DosinoProperty = DosinoPropertyEnum.Unknown;
            SPProperty = SPProperty.Unknown;
        }

        /// <summary>
        /// Get/Set the index of the requested device
        /// </summary>
        public Int32 Index { get; set; }

        /// <summary>
        /// Get/Set the requested device property for the MicroLab 
        /// </summary>
        public DeviceProperty DeviceProperty { get; set; }

        /// <summary>
        /// Get/Set the requested dosino property for the Dosino device
        /// </summary>
        public DosinoPropertyEnum DosinoProperty { get; set; }
        
        /// <summary>
        /// Get/Set the requested sample processor property for the Sample Processor
        /// </summary>
        public SPProperty SPProperty { get; set; }
    }
}
