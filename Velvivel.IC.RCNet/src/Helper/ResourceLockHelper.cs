/*
 * Tracks which time-program resources, identified by type and index, are currently claimed, so
 * that one resource is not used by two runs at once. LockResource maps the entry's function to a
 * resource type. It adds a pair and returns true if no equal pair exists; otherwise it builds an
 * error text through LogHelper and returns false. UnlockResource removes matching pairs. Every
 * successful lock needs a matching unlock, or later locks of that resource keep failing. Both
 * methods use one lock around the list, and they catch and log the exception thrown for
 * unsupported functions.
 */
using System;
using System.Collections.Generic;
using Velvivel.IC.RCNet.LogHelpers;

namespace Velvivel.IC.RCNet.Helper
{
    /// <summary>
    /// A lock's identity is type plus index, so a Dosino and an Alias with the same index do not
    /// conflict.
    /// </summary>
    class ResourceLock
    {
        public ResourceType ResourceType { get; set; }
        public int Index { get; set; }
    }

    class ResourceLockHelper
    {
        private static ResourceLock Create(ResourceType resourceType, int index)
        {
            return new ResourceLock
            {
                ResourceType = resourceType,
                Index = index
            };
        }

        private readonly List<ResourceLock> resourceLockList = new List<ResourceLock>();
        private readonly object resourceLockListLock = new object();

        /// <summary>
        /// Unlock the given Resource. It is a mandatory to add a corresponding call to UnlockResource() if a resource was locked by LockResource()
        /// </summary>
        internal void UnlockResource(TimeProgramEntry timeProgramEntry)
        {
            Debug.Log(1, string.Empty);
            try
            {
                // Mapping happens before taking the lock. An unsupported function throws here and
                // is logged, and nothing is removed.
                ResourceType resourceType = GetResourceTypeFromTimeProgramEntry(timeProgramEntry);
                lock (resourceLockListLock)
                {
                    // Removes every matching pair. Unlocking a resource that was not locked does
                    // nothing.
                    resourceLockList.RemoveAll(res => res.Index == timeProgramEntry.Index &&
                                                     res.ResourceType == resourceType);
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(1, ex.Message);
            }
        }

        private ResourceType GetResourceTypeFromTimeProgramEntry(TimeProgramEntry timeProgramEntry)
        {
            // Several functions share one type. For example, Fill and Dose both map to Dosino, so
            // a Fill on index 2 blocks a Dose on index 2.
            switch (timeProgramEntry.Function)
            {
                case TimeProgramEntry.TimeProgramFunction.Move:
                    return ResourceType.SampleProcessor;

                case TimeProgramEntry.TimeProgramFunction.RemoteBoxScanLines:
                    return ResourceType.Remotebox;

                case TimeProgramEntry.TimeProgramFunction.Dose:
                case TimeProgramEntry.TimeProgramFunction.Aspirate:
                case TimeProgramEntry.TimeProgramFunction.Fill:
                case TimeProgramEntry.TimeProgramFunction.Eject:
                case TimeProgramEntry.TimeProgramFunction.ChangePort:
                case TimeProgramEntry.TimeProgramFunction.Empty:
                case TimeProgramEntry.TimeProgramFunction.Prepare:
                    return ResourceType.Dosino;

                case TimeProgramEntry.TimeProgramFunction.AliasMove:
                case TimeProgramEntry.TimeProgramFunction.AliasDispense:
                case TimeProgramEntry.TimeProgramFunction.AliasAspirate:
                case TimeProgramEntry.TimeProgramFunction.AliasFill:
                case TimeProgramEntry.TimeProgramFunction.AliasEject:
                case TimeProgramEntry.TimeProgramFunction.AliasFullLoopInjection:
                case TimeProgramEntry.TimeProgramFunction.AliasPartialLoopInjection:
                case TimeProgramEntry.TimeProgramFunction.AliasPickupLoopInjection:
                case TimeProgramEntry.TimeProgramFunction.AliasInjectorSwitchPosition:
                case TimeProgramEntry.TimeProgramFunction.AliasWash:
                case TimeProgramEntry.TimeProgramFunction.AliasSyringeSwitchPosition:
                    return ResourceType.Alias;

                default:
                    throw new ArgumentException("No resource lock implemented for Time Program function" + timeProgramEntry.Function);
            }
        }


        /// <summary>
        /// Lock the given Resource to prevent that it is be used in SST and IC Method at the same time.
        /// 
        /// It is a mandatory to add a corresponding call to UnlockResource for each call to LockResource()
        /// </summary>
        internal bool LockResource(TimeProgramEntry timeProgramEntry, string deviceName, out string errorMessage, out string errorMessageEn)
        {
            Debug.Log(1, string.Empty);
            // Both messages stay null when the lock succeeds.
            errorMessage = null;
            errorMessageEn = null;
            bool result = false;
            try
            {

                ResourceType resourceType = GetResourceTypeFromTimeProgramEntry(timeProgramEntry);
                lock (resourceLockListLock)
                {
                    // The check and the add sit under one lock, so two callers cannot both claim
                    // the same pair.
                    if (!resourceLockList.Exists(res => res.Index == timeProgramEntry.Index && res.ResourceType == resourceType))
                    {
                        resourceLockList.Add(Create(resourceType, timeProgramEntry.Index));
                        result = true;
                    }
                    else
                    {

						// The index is reported one-based, so index 0 appears as "1".
						IList<IList<string>> timeProgramError =  LogHelper.Instance.GetParamList(
						null, timeProgramEntry.Function.ToString(),resourceType.ToString(), (timeProgramEntry.Index+1).ToString(), "", "", "", "", deviceName, "");


						IList<IList<string>> resultError = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");

						// The same text goes to both outputs.
						errorMessage = errorMessageEn = LogHelper.Instance.GetErrorMessage(LogExecutionType.TimeProgram,LogActionType.ExecuteTimeProgramCommand,ExecutionState.failed,timeProgramError,resultError);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(1, ex.Message);
                // On an exception the method returns false, with the exception message in both
                // outputs.
                errorMessage = errorMessageEn = ex.Message;
            }

            return result;
        }
    }
}
