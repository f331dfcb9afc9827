using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Velvivel.IC.RCNet.Helper
{
    /// <summary>
    /// One rack of the sample processor, from a Rack entry of XmlResources.RackCodeMappings: the
    /// code the changer reports for it, its name and the highest vial position it holds. The
    /// lower-case names are the attribute names; the rack combo boxes bind to them.
    /// </summary>
    public class RacksRack
    {
        public int rackCode { get; set; }

        public string name { get; set; }

        public int maxVial { get; set; }
    }

    /// <summary>
    /// Static access to the racks listed in XmlResources.RackCodeMappings (the Rack elements, as
    /// the sample processor reads them).
    /// </summary>
    public static class RackMappingsHelper
    {
        private static readonly object Padlock = new object();

        private static List<RacksRack> racks;

        /// <summary>
        /// Loaded once under Padlock; a resource that cannot be read is logged and read again on
        /// the next access, and gives no racks meanwhile.
        /// </summary>
        private static List<RacksRack> Racks
        {
            get
            {
                lock (Padlock)
                {
                    if (racks == null)
                    {
                        try
                        {
                            racks = XDocument.Load(new StringReader(XmlResources.RackCodeMappings))
                                .Descendants("Rack")
                                .Select(rack => new RacksRack
                                {
                                    rackCode = int.Parse((string)rack.Attribute("rackCode"), CultureInfo.InvariantCulture),
                                    name = (string)rack.Attribute("name"),
                                    maxVial = int.Parse((string)rack.Attribute("maxVial"), CultureInfo.InvariantCulture)
                                })
                                .ToList();
                        }
                        catch (System.Exception ex)
                        {
                            Debug.LogError(1, ex.Message);
                            return new List<RacksRack>();
                        }
                    }
                    return racks;
                }
            }
        }

        /// <summary>
        /// All racks in resource order, as a new list.
        /// </summary>
        public static List<RacksRack> GetRacks()
        {
            return new List<RacksRack>(Racks);
        }

        /// <summary>
        /// The first rack with the code, or null when no rack has it.
        /// </summary>
        public static RacksRack GetRackByCodeType(int? rackCode)
        {
            return Racks.Find(rack => rack.rackCode == rackCode);
        }
    }
}
