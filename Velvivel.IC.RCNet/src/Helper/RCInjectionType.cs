using Agilent.RapidControl.DataInterfaces;

namespace Velvivel.IC.RCNet.Helper
{
    /// <summary>
    /// A driver-owned copy of the host's injection description, so the driver can keep it past
    /// the call and convert the volume (the drivers divide it by 1000 after copying).
    /// </summary>
    public class RCInjectionType : IRCInjectionType
    {
        public string InjectionVial { get; set; }

        public double InjectionVolume { get; set; }

        public bool VolumeSpecified { get; set; }

        public string SampleID { get; set; }

        public string OnSampleIDMismatch { get; set; }

        /// <summary>
        /// Copies every field of the host's injection; source must not be null.
        /// </summary>
        public static RCInjectionType CreateNewFrom(IRCInjectionType source)
        {
            return new RCInjectionType
            {
                InjectionVial = source.InjectionVial,
                InjectionVolume = source.InjectionVolume,
                VolumeSpecified = source.VolumeSpecified,
                SampleID = source.SampleID,
                OnSampleIDMismatch = source.OnSampleIDMismatch
            };
        }
    }
}
