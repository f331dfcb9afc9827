/*
 * Two ramp kinds, a rising ramp or a step, with implicit values zero and one.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;

    public enum ExpectedTracesRampTypeEnum {
        
        RampUp,

        StepUp,
    }
}
