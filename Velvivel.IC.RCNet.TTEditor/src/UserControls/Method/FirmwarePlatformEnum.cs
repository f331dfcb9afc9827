/*
 * Firmware platform kinds. Unknown comes first, so it is the default value zero.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;


    public enum FirmwarePlatformEnum
    {
        Unknown,
        Leonardo,
        Nucleus,
    }
}
