/*
 * Solvent channel positions; XmlEnumAttribute writes Position1 as "1" and Position2 as "2" in XML.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.TTPump
{
    public enum TTSolventChannelEnum
    {
        [System.Xml.Serialization.XmlEnumAttribute("1")]
        Position1,

        [System.Xml.Serialization.XmlEnumAttribute("2")]
        Position2,
    }
}
