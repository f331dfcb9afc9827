/*
 * Injector start positions; under XML serialization, Inject maps to "0" and Fill to "1".
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Virgo.Injector
{
    public enum TTInjectorStartPosition
    {
        [System.Xml.Serialization.XmlEnumAttribute("0")]
        Inject,

        [System.Xml.Serialization.XmlEnumAttribute("1")]
        Fill,
    }
}
