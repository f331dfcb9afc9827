/*
 * Checks source XML into a SchemaResolutionCheckEnum plus inconsistency messages, or resolves it
 * into new XML.
 */
using System.Collections.Generic;

namespace Velvivel.IC.RCNet.TTEditor
{
    public interface ISchemaResolutionEngine
    {
        void Resolve(string sourceXml, out string resolvedXml);
        SchemaResolutionCheckEnum Check(string sourceXml, List<string> inconsistencies);
    }
}
