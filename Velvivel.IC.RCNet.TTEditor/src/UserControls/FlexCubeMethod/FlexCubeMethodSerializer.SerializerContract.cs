/*
 * Tells the XmlSerializer machinery which serializer and write method handle the FlexCubeMethod
 * type. Two lookup tables are built on first access and cached in fields, both keyed by the same
 * type key string. CanSerialize and GetSerializer answer by comparing types directly rather than
 * reading those tables.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod
{
    using System;
    using System.Xml;
    using System.Xml.Serialization;
    
    public static partial class FlexCubeMethodSerializer
    {
        private static partial class Content
        {
            public partial class XmlSerializerContract : System.Xml.Serialization.XmlSerializerImplementation
            {
                public override System.Collections.Hashtable WriteMethods
                {
                    get
                    {
                        if ((this.writeMethods == null))
                        {
                            // Built in a local first so the field is only ever set to a complete
                            // table.
                            System.Collections.Hashtable methods = new System.Collections.Hashtable();
                            methods[@"Agilent.LCDrivers.FlexCube.Serializer.FlexCubeMethod:::False:"] = "Write27_FlexCubeMethod";
                            // Checked again so that if the field was set meanwhile, that table is
                            // kept and this one is dropped.
                            if ((this.writeMethods == null))
                            {
                                this.writeMethods = methods;
                            }
                        }
                        return this.writeMethods;
                    }
                }

                public override System.Collections.Hashtable TypedSerializers
                {
                    get
                    {
                        if ((this.typedSerializers == null))
                        {
                            System.Collections.Hashtable serializers = new System.Collections.Hashtable();
                            // Add throws on a duplicate key, unlike the indexer used for the
                            // write-method table, but a fresh table with one entry cannot collide.
                            serializers.Add(@"Agilent.LCDrivers.FlexCube.Serializer.FlexCubeMethod:::False:", new Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.FlexCubeMethodSerializer.Content.FlexCubeMethodSerializer());
                            if ((this.typedSerializers == null))
                            {
                                this.typedSerializers = serializers;
                            }
                        }
                        return this.typedSerializers;
                    }
                }

                public override System.Boolean CanSerialize(System.Type type)
                {
                    // Exact type match, so a subclass of FlexCubeMethod yields false.
                    if ((type == typeof(FlexCubeMethod)))
                    {
                        return true;
                    }
                    return false;
                }

                public override System.Xml.Serialization.XmlSerializer GetSerializer(System.Type type)
                {
                    if ((type == typeof(FlexCubeMethod)))
                    {
                        // Each call returns a new serializer instance, and nothing is cached here.
                        return new Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.FlexCubeMethodSerializer.Content.FlexCubeMethodSerializer();
                    }
                    // Any other type gets null, matching CanSerialize returning false.
                    return null;
                }
            }
        }
    }
}
