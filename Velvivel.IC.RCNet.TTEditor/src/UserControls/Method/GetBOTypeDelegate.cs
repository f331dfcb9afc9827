/*
 * Takes a serializer type and returns a business-object type, both as Type values.
 */
using System;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public delegate Type GetBOTypeDelegate(Type serializerType);
}
