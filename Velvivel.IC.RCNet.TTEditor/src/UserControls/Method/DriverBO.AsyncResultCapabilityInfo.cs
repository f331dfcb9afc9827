/*
 * Sealed, concrete form of the async result capability record. Both constructors only forward
 * their arguments to the base class, which holds every field and all of the copy logic.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public sealed class AsyncResultCapabilityInfo : AsyncResultCapabilityInfoBase
    {
        public AsyncResultCapabilityInfo(CapabilitiesBaseType root, string resultType, int dataChannel, bool isVirtualChannel, bool queueResult, bool publish)
            : base(root, resultType, dataChannel, isVirtualChannel, queueResult, publish)
        { }

        public AsyncResultCapabilityInfo(CapabilitiesBaseType root)
            : base(root) // construct a default object but with root set
        { }
    }
}
