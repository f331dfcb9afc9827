/*
 * Seals the signal-property model and lets assembly code fill it from a serializer object or by
 * copying another instance.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public sealed class SignalProperties : SignalPropertiesBase
    {
        internal SignalProperties(CapabilitiesBaseType root)
            : base(root) { }

        internal void InitFromSerializer(object serObj)
        {
            FromSerializer(serObj);
        }

        internal void InitFromBO(SignalProperties src)
        {
            CopyFrom(src);
        }
    }
}
