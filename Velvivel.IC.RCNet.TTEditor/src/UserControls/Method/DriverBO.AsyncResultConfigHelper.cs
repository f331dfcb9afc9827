/*
 * Builds fixed-format identifier strings for async result data channels and collects the distinct
 * result types from config entries. Each identifier comes from a per-kind template whose trailing
 * characters are overwritten with the channel number. The firmware and virtual templates differ in
 * their fourth group, so one channel number never gives the same string for both kinds.
 */
using System.Collections.Generic;
using System.Globalization;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public sealed class AsyncResultConfigHelper
    {
        private static string FirmwareGuidTemplate
        {
            get { return "2C0FEB53-B72D-4C10-B5A2-725C332CAA01"; }
        }

        private static string VirtualGuidTemplate
        {
            get { return "2C0FEB53-B72D-4C10-B5A3-725C332CAA01"; }
        }

        private static string CreatePseudoGuid(int rawDataChannel, string guid)
        {
            // The invariant culture keeps the digits plain. Example: channel 7 replaces the last
            // character, giving ...CAA07, and channel 123 replaces the last three, giving
            // ...CA123.
            string dataCharAsStr = rawDataChannel.ToString(CultureInfo.InvariantCulture);
            int dataCharAsStrLen = dataCharAsStr.Length;
            return guid.Substring(0, guid.Length - dataCharAsStrLen) + dataCharAsStr;
        }

        public static string[] ExtractAsyncResultTypes(IEnumerable<IAsyncResultConfigInfo> infos)
        {
            List<string> types = new List<string>();
            // Each element is cast to ConfigAsyncResultInfo. Null entries are skipped and
            // first-seen order is kept, so types A, B, A give [A, B].
            foreach (ConfigAsyncResultInfo info in infos)
            {
                if (info != null)
                {
                    if (!types.Contains(info.Type))
                        types.Add(info.Type);
                }
            }
            return types.ToArray();
        }

        public static string CreateGuid(int dataChannel, bool isVirtual)
        {
            if (!isVirtual)
                return CreateFwPseudoGuid(dataChannel);
            else
                return CreateVirtualPseudoGuid(dataChannel);
        }

        public static string CreateFwPseudoGuid(int rawDataChannel)
        {
            return CreatePseudoGuid(rawDataChannel, FirmwareGuidTemplate);
        }

        public static string CreateVirtualPseudoGuid(int rawDataChannel)
        {
            return CreatePseudoGuid(rawDataChannel, VirtualGuidTemplate);
        }
    }
}
