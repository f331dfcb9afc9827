namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig
{
    /// <summary>
    /// The XML schemas of the current schema version of the FlexCube configuration, device
    /// capabilities and method documents; their includes are resolved from XmlSchemaResources.
    /// </summary>
    internal static class CurrentXmlSchemaResources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig.CurrentXmlSchemaResources", typeof(CurrentXmlSchemaResources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string FlexCubeCONFIG_XSD
        {
            get { return ResourceManager.GetString("FlexCubeCONFIG_XSD"); }
        }

        internal static string FlexCubeDEVICECAPABILITIES_XSD
        {
            get { return ResourceManager.GetString("FlexCubeDEVICECAPABILITIES_XSD"); }
        }

        internal static string FlexCubeMETHOD_XSD
        {
            get { return ResourceManager.GetString("FlexCubeMETHOD_XSD"); }
        }
    }
}
