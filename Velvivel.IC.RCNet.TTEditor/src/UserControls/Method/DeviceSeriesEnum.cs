namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;


    [GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
    [System.SerializableAttribute()]
    public enum DeviceSeriesEnum
    {
        LC11001200,
        LC1120,
    }
}
