/*
 * Concrete capabilities object for the FlexCube device that supplies what the base construction
 * and XML handling need: a FlexCubeDeviceCapabilities root owned by this object, the embedded
 * capabilities XML, the schema text, the list of schema resource managers and a serializer. The
 * base constructor creates the root and reads the XML before this class's constructor body runs,
 * so these overrides use no instance state of their own.
 */
using System.Collections.Generic;
using System.Resources;
using System.Xml.Serialization;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
//---------------------------------------------------------------------------------
// Capabilities core cap bo
//---------------------------------------------------------------------------------
internal class FlexCubeDeviceCapabilitiesBO : LCDeviceCapabilitiesBO<FlexCubeDeviceCapabilities>
{
    #region Construction
    
    /// <summary>
    /// Adds nothing, because the base constructor already creates and fills the capabilities root.
    /// </summary>
    internal FlexCubeDeviceCapabilitiesBO(IBOService service)
        : base(service)
    {        
    }

    #endregion	//Construction

	#region Operation overrides

    //-----------------------------------------------------------------------------
    // Creation function
    //-----------------------------------------------------------------------------
    protected override FlexCubeDeviceCapabilities CreateCapabilities(IBOService service)
    {
        // Passing this as the container makes this object the owner of the new root.
        return new FlexCubeDeviceCapabilities(service, this);
    }

    //-----------------------------------------------------------------------------
    // The string of the serialized config
    //-----------------------------------------------------------------------------
    protected override string GetXmlSchemaString()
    {
        // The schema text is read from a resource class rather than built at runtime.
        return CurrentXmlSchemaResources.FlexCubeDEVICECAPABILITIES_XSD;
    }

    //-----------------------------------------------------------------------------
    // Xml Schema resources
    //-----------------------------------------------------------------------------
    protected override List<ResourceManager> GetXmlSchemaResources()
    {
        // A new list is built on each call, so callers may change the returned list freely.
        return ResourceHierarchyGetXmlSchemaResources();
    }

    //-----------------------------------------------------------------------------
    // The string of the serialized config
    //-----------------------------------------------------------------------------
    protected override string GetDeviceCapabilitiesXmlString()
    {
        // The capabilities are fixed data embedded as a resource, and the base constructor reads
        // this string during construction.
        return XmlResources.FlexCubeDeviceCapabilities_XML;
    }

    //-----------------------------------------------------------------------------
    // Xml Schema resources
    //-----------------------------------------------------------------------------
    private List<ResourceManager> ResourceHierarchyGetXmlSchemaResources()
    {
        // base resource
        List<ResourceManager> schemaResources = new List<ResourceManager> { XmlSchemaResources.ResourceManager };
        // base schema according to lc hierarchy addition
        schemaResources.AddRange(ResourceHierarchyGetXmlSchemaResourcesEx());
        // The result has two entries, both XmlSchemaResources.ResourceManager: one added here and
        // one from ResourceHierarchyGetXmlSchemaResourcesEx, which adds nothing for device
        // capabilities.
        return schemaResources;
    }

    //-----------------------------------------------------------------------------
    // Additional Xml Schema resources according to hierarchy
    //-----------------------------------------------------------------------------
    public static List<ResourceManager> ResourceHierarchyGetXmlSchemaResourcesEx()
    {
        // base = lc xsd hierarchy 
        List<ResourceManager> schemaResources = new List<ResourceManager> { XmlSchemaResources.ResourceManager };
        // devcap xsd - no addition
        return schemaResources;
    }   

    //-----------------------------------------------------------------------------
    // create serializer
    //-----------------------------------------------------------------------------
    protected override XmlSerializer CreateXMLSerializer()
    {
        // The serializer is obtained from a factory class rather than constructed here.
        return FlexCubeDeviceCapabilitiesSerializer.Create();
    }

    #endregion	//Operation overrides
}
}
