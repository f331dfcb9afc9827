/*
 * Turns a dash-separated error code into a readable message. GetErrorDescription has
 * ParseErrorCode split the code into group, code, severity and index numbers. It then deserializes
 * the XML table embedded in the assembly into ErrorDescription and looks up the group, code-item
 * and class text for those numbers. A fixed switch on the group adds service and node names, and
 * the parts are joined into one sentence. Problems are reported through the parseError out value
 * and logged through the shared Debug singleton, not thrown.
 */
using System;
using System.Linq;
using System.IO;
using System.IO.Ports;
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Resources;
using System.Security.Permissions;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel.Composition;

using Velvivel.IC.Control.ErrorResource.Utility;
using Velvivel.IC.Control.ErrorResource.XML;

namespace Velvivel.IC.Control.ErrorResource
{
  /// <summary>
  /// Visible to COM with no generated class interface, and exported for MEF composition; both
  /// methods are static.
  /// </summary>
  [ComVisible(true)]
  [Export]
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("581CA67D-6691-46BE-B868-7A85DE792741")]
  public class CMain
  {
    /// <summary>
    /// Returns an empty string when parsing fails, the resource is missing or empty, or an
    /// exception is thrown, and parseError then holds the reason. On success parseError stays empty
    /// unless a lookup fails; each failed lookup overwrites it, so with several misses the class
    /// message is the one left.
    /// </summary>
    public static string GetErrorDescription(string errorcode, out string parseError)
    {
      string errorDescription = string.Empty;
      int index;

      try
      {
        int intGroup;
        int intCode;
        int intSeverity;

        // Example: "8-12-3-0" yields group 8, code 12, severity 3 and index 0. On false the reason
        // is already in parseError and is only logged here.
        if (ParseErrorCode(errorcode, out intGroup, out intCode, out intSeverity, out index, out parseError))
        {
          string content = string.Empty;

          Assembly thisAssembly = Assembly.GetExecutingAssembly();

          // GetManifestResourceStream returns null when no resource has this name, which leaves
          // content empty and leads to the not-found branch.
          using (Stream stream = thisAssembly.GetManifestResourceStream("Velvivel.IC.Control.ErrorResource.XML.VelvivelICControlErrorResource.xml"))
          {
            if (stream != null)
            {
              StreamReader reader = new StreamReader(stream);
              content = reader.ReadToEnd();
            }
          }

          if (content != string.Empty)
          {
            string group = string.Empty;
            string code = string.Empty;
            string severity = string.Empty;

            XmlDocument doc = new XmlDocument();
            // With no resolver, loading does not fetch any external DTD or entity the XML refers
            // to.
            doc.XmlResolver = null;
            doc.LoadXml(content);

            using (StringReader sr = new StringReader(doc.OuterXml))
            {

              XmlSerializer serializer =
                new XmlSerializer(typeof(ErrorDescription));
              var mConfigurationLines = (ErrorDescription)serializer.Deserialize(sr);

                if (mConfigurationLines != null)
                {
                  // The break keeps the first match, so duplicate indexes in the XML resolve to
                  // the earliest entry.
                  foreach (ErrorDescriptionGroup item in mConfigurationLines.Group.Where(item => item.Index == intGroup))
                  {
                    group = item.Description.ToString();
                    break;
                  }
                  // A code index is searched only inside Code entries whose GroupIndex equals the
                  // group and that have items. A match gives its Description, or its ErrorCode
                  // when the description is empty. The break leaves only the inner loop, so a
                  // later Code entry for the same group can replace the value.
                  foreach (ErrorDescriptionCode item in mConfigurationLines.Code.Where(item => item.GroupIndex == intGroup && item.CodeItem != null))
                  {
                    foreach (ErrorDescriptionCodeCodeItem codeItem in item.CodeItem.Where(codeItem => codeItem.Index == intCode))
                    {
                      code = codeItem.Description;
                      if (string.IsNullOrEmpty(code))
                        code = codeItem.ErrorCode;
                      break;
                    }
                  }
                  foreach (ErrorDescriptionClass item in mConfigurationLines.Class.Where(item => item.Index == intSeverity))
                  {
                    severity = item.Description.ToString();
                    break;
                  }
                }
                else
                {
                  parseError = "There was an error reflecting Error Resource xml.";
                  Velvivel.IC.Control.ErrorResource.Utility.Debug.GetInstance().Log(1, parseError);
                }
              }



              // A missing entry is reported but does not stop the message, which is still built
              // with empty text for that part.
              if (string.IsNullOrEmpty(group))
              {
                parseError = string.Format("Group {0} does not exist in {1}.", intGroup, "XML.VelvivelICControlErrorResource.xml");
                Velvivel.IC.Control.ErrorResource.Utility.Debug.GetInstance().Log(1, parseError);
              }
              if (string.IsNullOrEmpty(code))
              {
                parseError = string.Format("Code {0} does not exist in {1}.", intCode, "XML.VelvivelICControlErrorResource.xml");
                Velvivel.IC.Control.ErrorResource.Utility.Debug.GetInstance().Log(1, parseError);
              }
              if (string.IsNullOrEmpty(severity))
              {
                parseError = string.Format("Class {0} does not exist in {1}.", intSeverity, "XML.VelvivelICControlErrorResource.xml");
                Velvivel.IC.Control.ErrorResource.Utility.Debug.GetInstance().Log(1, parseError);
              }

              string nodeRef = string.Empty;
              string node = string.Empty;

              // Only groups 0, 5, 6 and 8 get names; any other group, 7 included, leaves both
              // empty. Example: group 8 with class text X and code text Y gives "An error occurred
              // in service IC (node 1.IC.Info.Error): X, Y".
              switch (intGroup)
              {
                case 0:
                  nodeRef = "System";
                  node = "0.SYS.Info.Error";
                  break;
                case 5:
                  nodeRef = "Buret";
                  node = "3.BURET.Info.Error";
                  break;
                case 6:
                  nodeRef = "Sample Processor";
                  node = "Changer.Info.Error";
                  break;
                case 8:
                  nodeRef = "IC";
                  node = "1.IC.Info.Error";
                  break;
                case 7:
                  break;
              }

              errorDescription = string.Format("An error occurred in service {0} (node {1}): {2}, {3}", nodeRef, node, severity, code);
              Debug.GetInstance().Log(1, errorDescription);
          }
          else
          {
            parseError = "XML.VelvivelICControlErrorResource.xml does not exists!";
            Debug.GetInstance().Log(1, parseError);
          }
        }
        else
        {
          Debug.GetInstance().Log(1, parseError);
        }                   
      }
      catch (Exception ex)
      {
        // Malformed XML or a failed deserialization also lands here, and its message replaces
        // parseError.
        parseError = ex.Message;
        Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
      }

      return errorDescription;
    }

    /// <summary>
    /// Splits on '-' and needs at least four parts, parsed in order; parts after the fourth are
    /// ignored, so "8-12-3-0-9" succeeds. Parsing stops at the first bad part. A leading minus
    /// fails: "-1-2-3-4" splits into an empty first part, which is reported as an invalid group.
    /// </summary>
    internal static bool ParseErrorCode(string errorCode, out int group, out int code, out int severity, out int index, out string parseError)
    {
      bool success = false;
      index = severity = code = group = 0;
      parseError = string.Empty;

      try
      {
        if (!string.IsNullOrEmpty(errorCode))
        {
          string[] arr = errorCode.Split(Convert.ToChar("-"));

          if (arr.Length >= 4)
          {
            if (Int32.TryParse(arr[0], out group))
            {
              if (Int32.TryParse(arr[1], out code))
              {
                if (Int32.TryParse(arr[2], out severity))
                {
                  if (Int32.TryParse(arr[3], out index))
                  {
                    success = true;
                  }
                  else
                  {
                    parseError = "Index is not a valid integer value";
                    Debug.GetInstance().Log(1, parseError);
                  }
                }
                else
                {
                  parseError = "Severity is not a valid integer value";
                  Debug.GetInstance().Log(1, parseError);
                }
              }
              else
              {
                parseError = "Code is not a valid integer value";
                Debug.GetInstance().Log(1, parseError);
              }
            }
            else
            {
              parseError = "Group is not a valid integer value";
              Debug.GetInstance().Log(1, parseError);
            }
          }
          else
          {
            parseError = "Input string is not in a correct format";
            Debug.GetInstance().Log(1, parseError);
          }
        }
        else
        {
          parseError = "Input string is empty";
          Debug.GetInstance().Log(1, parseError);
        }
      }
      catch (Exception ex)
      {
        parseError = ex.Message;
        Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
      }

      return success;
    }
  }
}
