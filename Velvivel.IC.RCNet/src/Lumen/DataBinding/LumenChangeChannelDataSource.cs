/*
 * Pairs the list of defined channel names with the selected channel. Only the selection can be
 * reassigned from outside the class.
 */
using System.Collections.Generic;

namespace Velvivel.IC.RCNet.Lumen.DataBinding
{
    public class LumenChangeChannelDataSource
    {

        public LumenChangeChannelDataSource(List<string> channels, string selectedChannel)
        {
            DefinedChannels = channels;
            SelectedChannel = selectedChannel;
        }

        public List<string> DefinedChannels { get; private set; }

        public string SelectedChannel { get; set; }
    }
}
