/*
 * Carries connection settings for IRCConnectionInfo. By default the type is USB, all strings are
 * empty and the port is not shared.
 */
using Agilent.RapidControl.DataInterfaces;

namespace Velvivel.IC.RCNet.Helper
{
    public class USBConnectionInfo: IRCConnectionInfo {
        public const string CtUSB = "USB";
        
        public string Address { get; set;}
        public string SubAddress { get;  set;}
        public string Details { get; set;}
        public string Type { get;  set;}
        public bool SharedPort { get;  set;}
        
        public USBConnectionInfo()
        {
            Address = "";
            SubAddress = string.Empty;
            Details = string.Empty;
            SharedPort = false;
            Type = USBConnectionInfo.CtUSB;
        }

        /// <summary>
        /// Runs the default constructor first, then copies all five fields from source, including
        /// its Type, so a copy is not forced to USB.
        /// </summary>
        public USBConnectionInfo(IRCConnectionInfo source): this()
        {
            Address = source.Address;
            SubAddress = source.SubAddress;
            Details = source.Details;
            SharedPort = source.SharedPort;
            Type = source.Type;
        }

        /// <summary>
        /// Returns the address alone, or an empty string if Address was set to null, so ToString
        /// never returns null.
        /// </summary>
        public override string ToString()
        {
            return Address??"";
        }
    }
}
