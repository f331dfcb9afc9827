using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;

namespace Velvivel.IC.OEMInterface.SourceFiles
{
    ///<summary>
    ///CXml class copies the functionality of Xml file readout from BURS. For further 
    /// information see the BURS help file
    ///</summary>
    internal class CXml
    {
        /// <summary>
        /// Reads a Xml representation from BURS. If the file is located at a path without write permission 
        /// use readConfigXml instead.
        /// </summary>
        /// <param name="pDevice">Device containing the BURS driver.</param>
        /// <param name="configFullPath">Request path and filename for the device configuration as exported
        /// by BURS. The desired path and filename is passed as ref string argument. 
        /// The path must exist. If the path does not exit, the file can not be written
        /// and the function fails. If a file with the requested path and filename exists, it will be overwritten.</param>
        /// <returns>The function returns a code of type ReturnState. Refer to the SDK programmers' manual 
        /// and the ReturnState type declaration for further information.</returns>
        public static ReturnState readConfigFile(CDevice pDevice, ref string configFullPath)
        {
            // A null path throws here rather than returning ArgError; an empty path gives a length
            // of 1 and is rejected.
            var strLength = (configFullPath.Length + 1);
            if(strLength <= 1)
            {
                return ReturnState.ArgError;
            }

            // The device is queried once per entry, in this order, so the file lists tower 0 then
            // tower 1, sixteen keys each, thirty-two TreeNode elements in all.
            var paths = new List<string>
                            {"Tower.0.Lift.Max", "Tower.0.Lift.Radius", "Tower.0.Lift.RotIncr", "Tower.0.SwingHead.Type", "Tower.0.SwingHead.Serial", "Tower.0.SwingHead.MinAngle", "Tower.0.SwingHead.MaxAngle", "Tower.0.SwingHead.Distance", "Tower.0.SwingHead.Offset", "Tower.0.SwingHead.MaxRange", "Tower.0.SwingHead.Radius", "Tower.0.SwingHead.RotOffset", "Tower.0.SwingHead.Dir", "Tower.0.SwingHead.SwingPos", "Tower.0.SwingHead.RinsePos", "Tower.0.SwingHead.SwingIncr", 
             "Tower.1.Lift.Max", "Tower.1.Lift.Radius", "Tower.1.Lift.RotIncr", "Tower.1.SwingHead.Type", "Tower.1.SwingHead.Serial", "Tower.1.SwingHead.MinAngle", "Tower.1.SwingHead.MaxAngle", "Tower.1.SwingHead.Distance", "Tower.1.SwingHead.Offset", "Tower.1.SwingHead.MaxRange", "Tower.1.SwingHead.Radius", "Tower.1.SwingHead.RotOffset", "Tower.1.SwingHead.Dir", "Tower.1.SwingHead.SwingPos", "Tower.1.SwingHead.RinsePos", "Tower.1.SwingHead.SwingIncr",
            };

            // The ref argument is only read; the caller's string is never changed.
            var configFullName = configFullPath;
            try
            {
                // first create the declaration
                var xmlDocument = new XmlDocument();
                // The declaration is written as a processing instruction named xml, so Save emits
                // it as given rather than building an XmlDeclaration node.
                var xmlDeclaration = xmlDocument.CreateProcessingInstruction("xml", "version=\"1.0\" encoding=\"UTF-8\"");
                xmlDocument.AppendChild(xmlDeclaration);
        
                // create root element 
                var xmlVelvivelSamplerConfig = xmlDocument.CreateElement("VelvivelSamplerConfig");
                xmlDocument.AppendChild(xmlVelvivelSamplerConfig);
                // The xsi prefix has to be declared on the root before the schema location
                // attribute that uses it.
                xmlVelvivelSamplerConfig.SetAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
                // The attribute node is created in the XML Schema instance namespace and attached
                // empty; the following SetAttribute fills in its value.
                var xsinonamespaceSchemaLocation = xmlDocument.CreateAttribute("xsi:noNamespaceSchemaLocation", "http://www.w3.org/2001/XMLSchema-instance");
                xmlVelvivelSamplerConfig.SetAttributeNode(xsinonamespaceSchemaLocation);
                xmlVelvivelSamplerConfig.SetAttribute("xsi:noNamespaceSchemaLocation", "VelvivelSamplerConfig.xsd");

                // This one buffer is passed by ref to every read, so each Value holds whatever
                // runCommand left in it for that path.
                var valueString = String.Empty;

                foreach (var actPath in paths)
                {

                    // A fresh command is fetched for every path; a null at any point stops the
                    // export and no file is written.
                    var command = pDevice.getCommand(FUNCTIONS.CONFIG_READ);
                    if (command == null)
                    {
                        // Returning here leaves any existing file at the target path unchanged,
                        // because Save is only reached after all thirty-two reads succeed.
                        return ReturnState.NvAction;
                    }

                    command.setStringParameter(0, actPath);

                    if (pDevice.runCommand(command, ref valueString) == false)
                    {
                        return ReturnState.CommError;
                    }

                    // The whitespace text nodes lay out one TreeNode per indented block, with Tree
                    // and Value one level deeper.
                    xmlVelvivelSamplerConfig.AppendChild(xmlDocument.CreateTextNode("\r\n\t"));

                    var xmlTreeNode = xmlDocument.CreateElement("TreeNode");
                    xmlVelvivelSamplerConfig.AppendChild(xmlTreeNode);

                    xmlTreeNode.AppendChild(xmlDocument.CreateTextNode("\r\n\t\t"));

                    var xmlTree = xmlDocument.CreateElement("Tree");
                    var xmlTreeValue = xmlDocument.CreateTextNode(actPath);
                    xmlTree.AppendChild(xmlTreeValue);
                    xmlTreeNode.AppendChild(xmlTree);

                    xmlTreeNode.AppendChild(xmlDocument.CreateTextNode("\r\n\t\t"));

                    xmlTree = xmlDocument.CreateElement("Value");
                    xmlTreeValue = xmlDocument.CreateTextNode(valueString);
                    xmlTree.AppendChild(xmlTreeValue);
                    xmlTreeNode.AppendChild(xmlTree);

                    xmlTreeNode.AppendChild(xmlDocument.CreateTextNode("\r\n\t"));
                }

                xmlVelvivelSamplerConfig.AppendChild(xmlDocument.CreateTextNode("\r\n"));

                // Save overwrites an existing file and throws if the directory is missing or not
                // writable; that throw is reported below as CommError.
                xmlDocument.Save(configFullName);
            }
            catch (Exception)
            {
                // Any exception, from the driver or from the file system, is mapped to CommError,
                // so the caller cannot tell a disk failure from a device failure.
                return ReturnState.CommError;
            }

            return ReturnState.Ok;
        }

        /// <summary>
        /// Reads a Xml string conatining the device calibration data from BURS. The data is identical to 
        /// that of readConfigFile, but it is written to a string variable instead of a file. The format of the string is Xml.
        /// </summary>
        /// <param name="pDevice">Device containing the BURS driver.</param>
        /// <param name="configXML">Data of the device calibration data. Requires an XML capable editor.</param>
        /// <returns>The function returns a code of type ReturnState. Refer to the SDK programmers' manual 
        /// and the ReturnState type declaration for further information.</returns>
        public static ReturnState readConfigXML(CDevice pDevice, ref string configXML)
        {
            // The key list and order must stay the same as in readConfigFile so that the string
            // and the file forms hold the same data.
            var paths = new List<string>
                            {"Tower.0.Lift.Max", "Tower.0.Lift.Radius", "Tower.0.Lift.RotIncr", "Tower.0.SwingHead.Type", "Tower.0.SwingHead.Serial", "Tower.0.SwingHead.MinAngle", "Tower.0.SwingHead.MaxAngle", "Tower.0.SwingHead.Distance", "Tower.0.SwingHead.Offset", "Tower.0.SwingHead.MaxRange", "Tower.0.SwingHead.Radius", "Tower.0.SwingHead.RotOffset", "Tower.0.SwingHead.Dir", "Tower.0.SwingHead.SwingPos", "Tower.0.SwingHead.RinsePos", "Tower.0.SwingHead.SwingIncr", 
             "Tower.1.Lift.Max", "Tower.1.Lift.Radius", "Tower.1.Lift.RotIncr", "Tower.1.SwingHead.Type", "Tower.1.SwingHead.Serial", "Tower.1.SwingHead.MinAngle", "Tower.1.SwingHead.MaxAngle", "Tower.1.SwingHead.Distance", "Tower.1.SwingHead.Offset", "Tower.1.SwingHead.MaxRange", "Tower.1.SwingHead.Radius", "Tower.1.SwingHead.RotOffset", "Tower.1.SwingHead.Dir", "Tower.1.SwingHead.SwingPos", "Tower.1.SwingHead.RinsePos", "Tower.1.SwingHead.SwingIncr",
            };

            try
            {
                // first create the declaration
                var xmlDocument = new XmlDocument();
                var xmlDeclaration = xmlDocument.CreateProcessingInstruction("xml", "version=\"1.0\" encoding=\"UTF-8\"");
                xmlDocument.AppendChild(xmlDeclaration);

                // create root element 
                var xmlVelvivelSamplerConfig = xmlDocument.CreateElement("VelvivelSamplerConfig");
                xmlDocument.AppendChild(xmlVelvivelSamplerConfig);
                xmlVelvivelSamplerConfig.SetAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
                var xsinonamespaceSchemaLocation = xmlDocument.CreateAttribute("xsi:noNamespaceSchemaLocation", "http://www.w3.org/2001/XMLSchema-instance");
                xmlVelvivelSamplerConfig.SetAttributeNode(xsinonamespaceSchemaLocation);
                xmlVelvivelSamplerConfig.SetAttribute("xsi:noNamespaceSchemaLocation", "VelvivelSamplerConfig.xsd");

                // Shared across all reads in the same way as in readConfigFile.
                var valueString = String.Empty;

                foreach (var actPath in paths)
                {
                    var command = pDevice.getCommand(FUNCTIONS.CONFIG_READ);
                    if (command == null)
                    {
                        // On failure configXML is left as the caller passed it, because it is only
                        // assigned after every read succeeds.
                        return ReturnState.NvAction;
                    }

                    command.setStringParameter(0, actPath);

                    if (pDevice.runCommand(command, ref valueString) == false)
                    {
                        return ReturnState.CommError;
                    }

                    xmlVelvivelSamplerConfig.AppendChild(xmlDocument.CreateTextNode("\r\n\t"));

                    var xmlTreeNode = xmlDocument.CreateElement("TreeNode");
                    xmlVelvivelSamplerConfig.AppendChild(xmlTreeNode);

                    xmlTreeNode.AppendChild(xmlDocument.CreateTextNode("\r\n\t\t"));

                    var xmlTree = xmlDocument.CreateElement("Tree");
                    var xmlTreeValue = xmlDocument.CreateTextNode(actPath);
                    xmlTree.AppendChild(xmlTreeValue);
                    xmlTreeNode.AppendChild(xmlTree);

                    xmlTreeNode.AppendChild(xmlDocument.CreateTextNode("\r\n\t\t"));

                    xmlTree = xmlDocument.CreateElement("Value");
                    xmlTreeValue = xmlDocument.CreateTextNode(valueString);
                    xmlTree.AppendChild(xmlTreeValue);
                    xmlTreeNode.AppendChild(xmlTree);

                    xmlTreeNode.AppendChild(xmlDocument.CreateTextNode("\r\n\t"));
                }

                xmlVelvivelSamplerConfig.AppendChild(xmlDocument.CreateTextNode("\r\n"));

                // OuterXml returns the whole document as one string, including the declaration and
                // the whitespace nodes added above.
                configXML = xmlDocument.OuterXml;
            }
            catch (Exception)
            {
                return ReturnState.CommError;
            }

            return ReturnState.Ok;
        }

        /// <summary>
        /// Checks whether the calibration log that is both written and readable by BURS using
        /// readConfigFile and writeConfigFile exists. The format of the log is Xml.
        /// </summary>
        /// <param name="pDevice">Device containing the BURS driver.</param>
        /// <param name="configFullPath">Param configFullPath contains the full path to the configuration log.</param>
        /// <param name="pathStringSize">Size of read buffer for file path</param>
        /// <returns>The function returns a code of type ReturnState. Refer to the SDK programmers' manual 
        /// and the ReturnState type declaration for further information.</returns>
        public static ReturnState readConfigLogFile(CDevice pDevice, ref string configFullPath, int pathStringSize)
        {
            // Only the size argument is checked; the path itself goes straight to File.Exists,
            // which returns false for a null or empty path rather than throwing.
            if (pathStringSize < 1)
            {
                return ReturnState.ArgError;
            }

            return System.IO.File.Exists(configFullPath) ? ReturnState.Ok : ReturnState.FileNotFound;
        }

        /// <summary>
        /// Writes the device calibration data from a text file to the device. This is done in two steps. First the 
        /// calibration is written to RAM. The function is successful even if the data is invalid. After keeping the file
        /// overwriteConfigFile, the file is written permanently. After the function returns successfully, the new
        /// calibration data takes effect. If the cpy operation fails, the calibration data will be invalid.
        /// </summary>
        /// <param name="pDevice">Device containing the BURS driver.</param>
        /// <param name="configFullPath">Path and file name of the calibration file to be uploaded.</param>
        /// <returns>The function returns a code of type ReturnState. Refer to the SDK programmers' manual 
        /// and the ReturnState type declaration for further information.</returns>
        public static ReturnState writeConfigFile(CDevice pDevice, ref string configFullPath)
        {
            // Same empty-path check as readConfigFile; a null path throws before reaching the try
            // block.
            var strLength = (configFullPath.Length + 1);
            if (strLength <= 1)
            {
                return ReturnState.ArgError;
            }

            var configFullName = configFullPath;
            
            try
            {
                var xmlReaderSetting = new XmlReaderSettings();
                // The schema is loaded by a relative file name, so it is resolved against the
                // current working directory; if it cannot be loaded the exception is reported as
                // CommError.
                xmlReaderSetting.Schemas.Add("", "VelvivelSamplerConfig.xsd");
                // Validation warnings are reported as well as errors; with no handler attached,
                // validation errors throw during Load and nothing is sent to the device.
                xmlReaderSetting.ValidationFlags = xmlReaderSetting.ValidationFlags | System.Xml.Schema.XmlSchemaValidationFlags.ReportValidationWarnings;
                xmlReaderSetting.ValidationType = ValidationType.Schema;
                
                var configFile = new XmlDocument();
                // The file is read through this validating reader, so no CONFIG_WRITE is sent
                // unless the whole document loads.
                using (var xmlReader = XmlReader.Create(configFullName, xmlReaderSetting))
                {
                    configFile.Load(xmlReader);
                }

                var rootNode = configFile.DocumentElement;

                if (rootNode != null)
                {
                    // Only direct children of the root are visited, so TreeNode elements nested
                    // any deeper are ignored.
                    for (var childNode = rootNode.FirstChild; childNode != null; childNode = childNode.NextSibling)
                    {
                        switch (childNode.NodeType)
                        {
                            case XmlNodeType.Element:
                                {
                                    // The rootNode variable is reused for the current child; the
                                    // loop itself steps through childNode, so iteration over the
                                    // root's children goes on unaffected.
                                    rootNode = (XmlElement)childNode;

                                    // The match is ordinal and case-sensitive, and other elements
                                    // at this level are skipped without error.
                                    if (string.Compare(rootNode.Name, "TreeNode", StringComparison.Ordinal) == 0)
                                    {
                                        var valueName = "";
                                        // GetElementsByTagName searches all descendants, so the
                                        // first Tree anywhere inside the TreeNode is used.
                                        var xmlTrees = rootNode.GetElementsByTagName("Tree");
                                        if (xmlTrees.Count > 0)
                                        {
                                            var xmlTreeNode = xmlTrees[0];
                                            var xmlValueNode = xmlTreeNode.FirstChild;
                                            if (xmlValueNode != null)
                                            {
                                                // Only the first child node is read, so a Tree whose
                                                // first child is a comment or an element gives that
                                                // node's value, not its text.
                                                valueName = xmlValueNode.Value;
                                            }
                                        }

                                        // A TreeNode with no Value, or an empty one, still sends a
                                        // write with an empty value string.
                                        var valueString = "";
                                        xmlTrees = rootNode.GetElementsByTagName("Value");
                                        if (xmlTrees.Count > 0)
                                        {
                                            var xmlValueNode = xmlTrees[0];
                                            var xmlValueString = xmlValueNode.FirstChild;
                                            if (xmlValueString != null)
                                            {
                                                valueString = xmlValueString.Value;
                                            }
                                        }

                                        // Each key is written as soon as it is parsed, so a later
                                        // failure leaves the earlier keys already sent to the
                                        // device.
                                        var command = pDevice.getCommand(FUNCTIONS.CONFIG_WRITE);
                                        if (command == null)
                                        {
                                            return ReturnState.NvAction;
                                        }

                                        command.setStringParameter(0, valueName);
                                        command.setStringParameter(1, valueString);

                                        if (pDevice.runCommand(command) == false)
                                        {
                                            return ReturnState.CommError;
                                        }
                                    }
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Exceptions from loading, validation or the driver all end up here, and the
                // commit step below is skipped.
                return ReturnState.CommError;
            }

            // CONFIG_WRITE_GO runs only after every TreeNode has been sent without error; a
            // failure is reported as CorruptConfigData rather than CommError.
            var commandWriteGo = pDevice.getCommand(FUNCTIONS.CONFIG_WRITE_GO);
            if (commandWriteGo == null)
            {
                return ReturnState.NvAction;
            }

            return pDevice.runCommand(commandWriteGo) ? ReturnState.Ok : ReturnState.CorruptConfigData;
        }

        /// <summary>
        /// Writes the device calibration data to the device through a memory variable. This is done in two steps. First 
        /// the calibration is written to RAM. The function is successful even if the data is invalid. After keeping the file
        /// overwriteConfigXML, the file is written permanently. After the function returns successfully, the new
        /// calibration data takes effect. If the cpy operation fails, the calibration data will be invalid. The format of the string is Xml.
        /// </summary>
        /// <param name="pDevice">Device containing the BURS driver.</param>
        /// <param name="configXML">Device calibration data to be uploaded to the device.</param>
        /// <returns>The function returns a code of type ReturnState. Refer to the SDK programmers' manual 
        /// and the ReturnState type declaration for further information.</returns>
        public static ReturnState writeConfigXML(CDevice pDevice, ref string configXML)
        {
            // Unlike writeConfigFile, the string is not checked against the schema; a null or
            // malformed string throws and is reported as CommError.
            try
            {
                var xmlConfigFile = new XmlDocument();
                // With no resolver, external entities and DTDs referenced by the string are not
                // fetched during LoadXml.
                xmlConfigFile.XmlResolver = null;
                xmlConfigFile.LoadXml(configXML);

                var rootNode = xmlConfigFile.DocumentElement;

                if (rootNode != null)
                {
                    // Same traversal as writeConfigFile: only direct children named TreeNode are
                    // sent, each one as soon as it is read.
                    for (var childNode = rootNode.FirstChild; childNode != null; childNode = childNode.NextSibling)
                    {
                        switch (childNode.NodeType)
                        {
                            case XmlNodeType.Element:
                                {
                                    rootNode = (XmlElement)childNode;

                                    if (string.Compare(rootNode.Name, "TreeNode", StringComparison.Ordinal) == 0)
                                    {
                                        var valueName = "";
                                        var xmlTrees = rootNode.GetElementsByTagName("Tree");
                                        if (xmlTrees.Count > 0)
                                        {
                                            var xmlTreeNode = xmlTrees[0];
                                            var xmlValueNode = xmlTreeNode.FirstChild;
                                            if (xmlValueNode != null)
                                            {
                                                valueName = xmlValueNode.Value;
                                            }
                                        }

                                        var valueString = "";
                                        xmlTrees = rootNode.GetElementsByTagName("Value");
                                        if (xmlTrees.Count > 0)
                                        {
                                            var xmlValueNode = xmlTrees[0];
                                            var xmlValueString = xmlValueNode.FirstChild;
                                            if (xmlValueString != null)
                                            {
                                                valueString = xmlValueString.Value;
                                            }
                                        }

                                        var command = pDevice.getCommand(FUNCTIONS.CONFIG_WRITE);
                                        if (command == null)
                                        {
                                            return ReturnState.NvAction;
                                        }

                                        command.setStringParameter(0, valueName);
                                        command.setStringParameter(1, valueString);

                                        if (pDevice.runCommand(command) == false)
                                        {
                                            return ReturnState.CommError;
                                        }
                                    }
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception)
            {
                return ReturnState.CommError;
            }

            // The commit is sent only when every per-key write succeeded.
            var commandWriteGo = pDevice.getCommand(FUNCTIONS.CONFIG_WRITE_GO);
            if (commandWriteGo == null)
            {
                return ReturnState.NvAction;
            }

            return pDevice.runCommand(commandWriteGo) ? ReturnState.Ok : ReturnState.CorruptConfigData;
        }
    }

    /// <summary>
    /// Gets details about the state trait from a BURS state. For further information, 
    /// refer to the BURS programmers' manual.
    /// </summary>
    public class StateAccess
    {
        // ReSharper disable BatchedLocalConstantsDeclaration
        // ReSharper disable InconsistentNaming

        public const int DEATAIL_SHIFT = 32;

        ///<summary>
        ///Mask to get the detail that describes further information on state
        ///</summary>
        public const int DETAIL_MASK = 0x0FFFFFFF;

        /// <summary>
        /// Sequence values such as GENERAL, MAIN or START are compared with (state &amp;
        /// SEQUENCE_MASK) &gt;&gt; SEQUENCE_SHIFT; for example MAIN_FILL 0x03000009 gives sequence
        /// 3.
        /// </summary>
        public const int GENERAL = 4;
        public const int GENERAL_FILL = 0x04000000;
        public const int GENERAL_REFILL = 0x04000001;
        /// <summary>
        /// This is long because 0xF0000000 does not fit in a positive int; mask the state as a long
        /// before shifting by GLOBAL_SHIFT.
        /// </summary>
        public const long GLOBAL_MASK = 0xF0000000;

        ///<summary>
        ///Global shift value 
        ///</summary>
        public const int GLOBAL_SHIFT = 28;

        public const int GO = 2;
        public const int GO_INAC = 0x03000001;
        public const int GO_RUN = 0x03000000;
        public const int HOLD = 3;
        /// <summary>
        /// Unlike the other combined states, the value here sits in the global nibble (bits 28 to
        /// 31), not in the sequence nibble.
        /// </summary>
        public const int HOLD_INAC = 0x30000000;
        public const int INAC = 1;
        public const int INIT = 0x03000002;
        public const int MAIN = 3;
        public const int MAIN_ADJUST = 0x0300000D;
        public const int MAIN_COCK = 0x0300000F;
        public const int MAIN_COND_AUTOSTARTED = 0x03000022;
        public const int MAIN_CONDNOTOK = 0x03000016;
        public const int MAIN_CONDOK = 0x03000015;
        public const int MAIN_CONDOVERTITRATED = 0x03000024;
        public const int MAIN_DONE = 0x0300001A;
        public const int MAIN_DOSING = 0x03000017;
        public const int MAIN_EMPTY = 0x03000014;
        public const int MAIN_EXCHANGE = 0x0300000A;
        public const int MAIN_EXTRTIME = 0x03000018;
        public const int MAIN_FILL = 0x03000009;
        public const int MAIN_FILLWAIT = 0x03000025;
        public const int MAIN_GOPOS = 0x0300000B;
        public const int MAIN_INITPOS = 0x03000010;
        public const int MAIN_LEVEL = 0x0300000E;
        public const int MAIN_MAKESTEP = 0x03000012;
        public const int MAIN_MEAS = 0x03000006;
        public const int MAIN_PREP = 0x03000013;
        public const int MAIN_TITRATE = 0x03000019;
        public const int MAIN_TOEND = 0x03000011;
        public const int MAIN_ZEROADJUST = 0x0300000C;
        public const int READY = 1;
        public const int READY_INAC = 0x01000000;
        /// <summary>
        /// The sequence field is bits 24 to 27, lying between the global nibble and the detail
        /// bits.
        /// </summary>
        public const int SEQUENCE_MASK = 0x0F000000;
        public const int SEQUENCE_SHIFT = 24;
        public const int START = 2;
        public const int START_INIT = 0x02000008;
        public const int START_MEAS = 0x02000001;
        public const int START_PAUSE = 0x02000005;
        public const int START_PAUSE1 = 0x02000003;
        public const int START_PAUSE2 = 0x0200001E;
        public const int START_SLOPE = 0x02000002;
        public const int START_VOL = 0x02000000;
        // ReSharper restore BatchedLocalConstantsDeclaration
        // ReSharper restore InconsistentNaming
    }
}
