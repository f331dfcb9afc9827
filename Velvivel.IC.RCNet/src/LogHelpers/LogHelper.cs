using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Resources;
using Velvivel.IC.RCNet.Helper;

namespace Velvivel.IC.RCNet.LogHelpers
{
    public sealed class LogHelper
    {
        //----------Variable Definition - START----------//

        //Objects' instances for file reading
        private static LogHelper instance; //Object of LogHelper instance creation
        /// <summary>
        /// Maps action type names to ReportingCondition names; it decides whether a message is
        /// returned to the host.
        /// </summary>
        private readonly ResXResourceReader
            openLabLogActions; //Reads Reporting conditions from OpenLab2.0 Log Resources created
        private readonly ResXResourceReader executionResourceReader; //Reads Execution type from Oasle Resources created
        private readonly ResXResourceReader actionResourceReader; //Reads Action type from Oasle Resources created
        private readonly ResXResourceReader extraInfoResourceReader; //Reads ExtraInfo from Oasle Resources created
        private readonly ResXResourceReader solutionResourceReader; //Reads Solution from Oasle Resources created

        //Synchronization object
        private static readonly object PadLock = new object(); //Object to provide synchronization

        //----------Variable Definition - END----------//

        #region Singleton Object Creation
        //---------------------------------------------**CLASS CONSTRUCTOR**----------------------------------------------//
        //Constructor of LogHelper class
        private LogHelper()
        {
            // Leading backslash joins it directly onto the assembly directory.
            const string resourcesLocation = @"\LogHelpers\LogResources";

            // Uses the assembly that first reads Instance; only the first caller matters, because
            // the instance is cached.
            var directory = Path.GetDirectoryName((new Uri(Assembly.GetCallingAssembly().EscapedCodeBase)).LocalPath);
            
            //Reading OpenLab2.0 LogResources
            if (directory != null)
            {
                // Readers stay null if the directory cannot be found; later lookups then throw
                // inside their try blocks.
                openLabLogActions = new ResXResourceReader(directory + resourcesLocation + @"\OpenLabLogActions.resx");
                executionResourceReader = new ResXResourceReader(directory + resourcesLocation + @"\Execution.resx");
                actionResourceReader = new ResXResourceReader(directory + resourcesLocation + @"\Actions.resx");
                extraInfoResourceReader = new ResXResourceReader(directory + resourcesLocation + @"\ExtraInfo.resx");
                solutionResourceReader = new ResXResourceReader(directory + resourcesLocation + @"\Solution.resx");
            }
        }
        

        /// <summary>
        /// Instance of singleton client
        /// </summary>
        public static LogHelper Instance
        {
            get
            {
                lock (PadLock)
                {
                    // Created once under the lock, so concurrent first calls share a single
                    // instance.
                    return instance ?? (instance = new LogHelper());
                }
            }
        }
        #endregion
        /// <summary>
        /// Method used to get the log message
        /// </summary>
        /// <param name="executionType">To identify execution type</param>
        /// <param name="actionType">Action type which is in Actions.resx file</param>
        /// <param name="executionState">Execution state</param>
        /// <param name="infoParamsList">Extra info params having count of 0-9</param>
        /// <param name="solutionParamsList">Solution params having count of 0-9</param>
        /// <returns>Log message</returns>
        public string GetErrorMessage(LogExecutionType executionType, LogActionType actionType,
            ExecutionState executionState, IList<IList<string>>infoParamsList = null,
            IList<IList<string>> solutionParamsList = null)
        {
            Debug.Log(1,
                string.Format(
                    "executionType={0}, actionType={1}, executionState={2}",
                    executionType,
                    actionType,
                    executionState));

            //Getting message to display in LogWindow and to store in Logs    
            string logMessage = GetResourcesInfo(executionType, actionType, executionState, infoParamsList,
                solutionParamsList);

            // Failures go to the error log; the full text is logged here even when the return
            // value is emptied below.
            if (executionState == ExecutionState.failed)
            {
                Debug.LogErrorFormat(1, "{0}", logMessage);
            }
            else
            {
                Debug.LogFormat(1, "{0}", logMessage);
            }
            

            //Getting Reporting condition
            switch (GetReportingCondition(actionType))
            {
                //Never log to OpenLab to be done as per reporting conditions mentioned in OpenLabLogActions
                case ReportingCondition.Never:
                    logMessage = string.Empty;
                    break;

                //Log to OpenLab for Success
                case ReportingCondition.Success:
                    // Success-only actions drop failed messages; anything not failed counts as
                    // success.
                    if (executionState == ExecutionState.failed)
                        logMessage = string.Empty;
                    break;

                //Log to OpenLab for Failure
                case ReportingCondition.Failure:
                    if (executionState != ExecutionState.failed)
                        logMessage = string.Empty;
                    break;

                //Log to OpenLab on both Success and Failure
                case ReportingCondition.Both:
                    break;

                default:
                    // Any condition value besides these four throws instead of returning a
                    // message.
                    throw new ArgumentOutOfRangeException();
            }
            return logMessage;
        }

        /// <summary>
        /// Returns the given list (if any) followed by a nine-entry list of param0 to param8, which
        /// matches the nine-argument format calls in GetResourcesInfo.
        /// </summary>
        public IList<IList<string>> GetParamList(IList<string>paramList = null, string param0="", string param1="",
            string param2="", string param3="", string param4="", string param5="", string param6="", 
            string param7="", string param8="")
        {
            IList<IList<string>> logParamsList = new List<IList<string>>();

            try
            {
                if (paramList != null)
                {
                    logParamsList.Add(paramList);
                }

                logParamsList.Add(new []
                {
                    param0, param1, param2, param3, param4,
                    param5, param6, param7, param8
                });
            }

            catch (Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
            }

            return logParamsList;
        }

        /// <summary>
        /// Method used to Get Reporting condition
        /// </summary>
        /// <param name="actionType">Action type</param>
        /// <returns>Report condition</returns>
        private ReportingCondition GetReportingCondition(LogActionType actionType)
        {
            // Fallback when the action has no entry or its value fails to parse: nothing is
            // reported.
            var reportingCondition = ReportingCondition.Never;
            try
            {
                foreach (DictionaryEntry dictionaryEntry in openLabLogActions)
                {
                    //If key in openLabLogActions is same as mentioned action type
                    if (dictionaryEntry.Key.ToString() == actionType.ToString())
                    {
                        // Parse is case-sensitive; a value naming no member throws and falls back
                        // to Never.
                        reportingCondition = (ReportingCondition)Enum.Parse(typeof(ReportingCondition), dictionaryEntry.Value.ToString());
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
                reportingCondition = ReportingCondition.Never;
            }

            Debug.Log(1,
                string.Format(
                    "actionType={0}, ReportingCondition={1}",
                    actionType,
                    reportingCondition));

            return reportingCondition;
        }
        /// <summary>
        /// Method used to Get Log message from resource file
        /// </summary>
        /// <param name="executionType">To identify execution type</param>
        /// <param name="actionType">Action type</param>
        /// <param name="executionState">Execution state</param>
        /// <param name="infoParamsList">Extra info params having count of 0-9</param>
        /// <param name="solutionParamsList">Solution params having count of 0-9</param>
        /// <returns>Log message</returns>
        [Localizable(false)]
        private string GetResourcesInfo(LogExecutionType executionType, LogActionType actionType, 
            ExecutionState executionState, IList<IList<string>> infoParamsList= null, 
            IList<IList<string>> solutionParamsList = null)
        {
            Debug.Log(1,
                string.Format(
                    "executionType={0}, actionType={1}, executionState={2}",
                    executionType,
                    actionType,
                    executionState));

            string logMessage;
            var fileName = string.Empty;
            try
            {
                string executionResourceType = string.Empty;
                string actionResourceType = string.Empty;

                // A missing key leaves the text empty, so the message may begin with just the
                // state.
                foreach (DictionaryEntry dictionaryEntry in executionResourceReader)
                {
                    //If key in Execution is same as mentioned type
                    if (dictionaryEntry.Key.ToString() != executionType.ToString()) continue;
                    executionResourceType = dictionaryEntry.Value.ToString();
                    break;
                }

                foreach (DictionaryEntry dictionaryEntry in actionResourceReader)
                {
                    //If key in Actions is same as mentioned action type
                    if (dictionaryEntry.Key.ToString() != actionType.ToString()) continue;
                    actionResourceType = dictionaryEntry.Value.ToString();
                    break;
                }

                var extraInfoList = new List<string>();
                // Keys "<action>_0" to "<action>_8" are collected in index order; index 9 is never
                // read.
                for (int i = 0; i < 9; i++)
                {
                    foreach (DictionaryEntry dictionaryEntry in extraInfoResourceReader)
                    {
                        if (dictionaryEntry.Key.ToString() == string.Format("{0}_{1}", actionType, i))
                        {
                            extraInfoList.Add(dictionaryEntry.Value.ToString());
                        }
                    }
                }

                var solutionResourceList = new List<string>();
                for (int i = 0; i < 9; i++)
                {
                    foreach (DictionaryEntry dictionaryEntry in solutionResourceReader)
                    {
                        if (dictionaryEntry.Key.ToString() == string.Format("{0}_{1}", actionType, i))
                        {
                            solutionResourceList.Add(dictionaryEntry.Value.ToString());
                        }
                    }
                }

                // Example: action "Lamp on", execution " command" and state failed give "Lamp on
                // command failed.\n".
                logMessage = string.Format("{0}{1} {2}.\n", actionResourceType, executionResourceType, 
                    executionState);

                // Extra info is added only when there is at least one parameter list per template;
                // otherwise it is all skipped.
                if (infoParamsList != null && infoParamsList.Count >= extraInfoList.Count)
                {
                    fileName = @"ExtraInfo.resx";

                    for (int index = 0; index < extraInfoList.Count; index++)
                    {
                        // Lists with fewer than nine entries are skipped; a template that
                        // references {9} or beyond throws a FormatException.
                        if (infoParamsList[index].Count > 8)
                        {
                            var extraInfo = string.Format(extraInfoList[index], infoParamsList[index][0], infoParamsList[index][1],
                                        infoParamsList[index][2], infoParamsList[index][3], infoParamsList[index][4],
                                        infoParamsList[index][5], infoParamsList[index][6], infoParamsList[index][7],
                                        infoParamsList[index][8]);

                            logMessage = logMessage + extraInfo + " ";
                        }
                    }
                }

                // Solutions are shown only for failed executions, and only when templates exist
                // and enough parameter lists are supplied.
                if (solutionParamsList != null && solutionParamsList.Count >= solutionResourceList.Count
                    && solutionResourceList.Count > 0 && executionState == ExecutionState.failed)
                {
                    logMessage += " ";
                    fileName = @"Solution.resx";

                    for (int index = 0; index < solutionResourceList.Count; index++)
                    {
                        if (solutionParamsList[index].Count > 8)
                        {
                            var solution = string.Format(solutionResourceList[index], solutionParamsList[index][0], solutionParamsList[index][1],
                                        solutionParamsList[index][2], solutionParamsList[index][3], solutionParamsList[index][4],
                                        solutionParamsList[index][5], solutionParamsList[index][6], solutionParamsList[index][7],
                                        solutionParamsList[index][8]);

                            logMessage = logMessage + solution +" ";
                        }

                    }
                }
            }

            catch (FormatException fe)
            {
                Debug.LogErrorFormat(1, "{0}", fe);
                // Names the file of the last section entered; it stays empty if the base message
                // itself failed to format.
                logMessage = string.Format("Format Exception in file {0}, action {1}", fileName, actionType);
            }

            catch (Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
                // Any other failure yields an empty message, which the caller treats like a
                // suppressed one.
                logMessage = string.Empty;
            }
           
            return logMessage;
        }
    }
}
