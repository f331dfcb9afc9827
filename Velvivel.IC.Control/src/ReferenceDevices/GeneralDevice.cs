/*
 * Wraps a shared MainThread with device-level operations: reading and writing device properties,
 * reading error codes, sending hold, stop and continue commands, driving Dosino gradient profiles,
 * and starting or stopping channel-data buffering. Most methods follow the same pattern. They log
 * a start line, take mLockObject so only one call at a time goes through this instance, forward to
 * MainThread or CommonDecl, then log the result. Results are ReturnState values that default to
 * InvalidAction. Exceptions inside the try blocks are caught and logged rather than rethrown, so a
 * failure shows up only as that default result plus a log entry. Property access first maps a
 * DeviceProperty to service and item IDs through CommonDecl, then calls MainThread.GetItem or
 * SetItem.
 */
using System;

using System.Diagnostics;
using System.Globalization;

using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.Control.Common;
using Velvivel.IC.Method;

using COMMONid = Velvivel.IC.Control.Common.COMMONid;

namespace Velvivel.IC.Control.ReferenceDevices
{
    using Communication;
    using Utility;

    /// <summary>
    /// Holds no device data of its own apart from mDetectorMode. Every operation is a locked call
    /// through the MainThread given at construction, addressed by a device number and, where
    /// needed, a module index.
    /// </summary>
    internal class GeneralDevice : IDisposable
    {
        #region Declaration

        /// <summary>
        /// Shared MainThread that all device traffic goes through. It may be null, in which case
        /// most methods skip the call and return InvalidAction.
        /// </summary>
        private readonly MainThread mMainThread;
        /// <summary>
        /// Detector mode written by Continue. Nothing in this class assigns it except the
        /// DetectorMode getter.
        /// </summary>
        private int mDetectorMode;

        /// <summary>
        /// Serializes calls made through this instance, so the three-step sequence in
        /// ClearErrorStack is not interleaved with other calls from this object.
        /// </summary>
        private readonly Object mLockObject = new Object();

        /// <summary>
        /// Only stores the reference. A null mainThread is accepted here and handled per method
        /// rather than rejected.
        /// </summary>
        internal GeneralDevice(MainThread mainThread)
        {
            try
            {
                this.mMainThread = mainThread;
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.MEDIUM, "{0}", ex);
            }
        }
        #endregion

        #region Property
        /// <summary>
        /// Replaces an unset (zero) mode with 14 on first read and keeps it, so Continue never
        /// writes 0. With the field starting at 0, the first read stores and returns 14.
        /// </summary>
        private int DetectorMode
        {
            get
            {
                if (mDetectorMode == 0) // Solves the problem if Detector has no Unit!
                    mDetectorMode = 14;
                return (mDetectorMode);
            }
        }
        #endregion

        #region IDisposable member 
        /// <summary>
        /// Releases nothing: the class holds nothing disposable, and the MainThread passed in is
        /// left for its owner to dispose.
        /// </summary>
        public void Dispose()
        {
        }
        #endregion

        #region Internal function

        /// <summary>
        /// Runs three steps in order, each only if the previous SetItem returned Ok. It writes
        /// INIT_ACTION_LOCAL to GENERAL_REMOTE with device -1, writes the same to the given device,
        /// then clears that device's error buffer. If either SetItem fails, the result stays
        /// InvalidAction rather than the failing call's own ReturnState; only ClearErrorBuffer's
        /// result is passed back as is.
        /// </summary>
        internal ReturnState ClearErrorStack(int device)
        {
            Debug.GetInstance().Log(Debug.MEDIUM, "start");
            // Default result when mMainThread is null, a step fails, or an exception is caught.
            ReturnState ok = ReturnState.InvalidAction;
            try
            {
                lock (mLockObject)
                {
                    if (mMainThread != null)
                    {
                        // Both writes use module index -1; this first write also uses device -1
                        // instead of the caller's device.
                        if (mMainThread.SetItem(-1, -1, COMMONid.GENERAL_REMOTE, COMMONid.SET_TYPE.SET_ACTION,
                             COMMONid.INIT_ACTION_LOCAL.ToString(CultureInfo.InvariantCulture), ItemValueType.Integer) == ReturnState.Ok)
                        {
                            if (mMainThread.SetItem(device, -1, COMMONid.GENERAL_REMOTE, COMMONid.SET_TYPE.SET_ACTION,
                             COMMONid.INIT_ACTION_LOCAL.ToString(CultureInfo.InvariantCulture), ItemValueType.Integer) == ReturnState.Ok)
                            {
                                ok = mMainThread.ClearErrorBuffer(device);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.MEDIUM, "{0}", ex);
            }
            Debug.GetInstance().LogFormat(Debug.MEDIUM, "End  [Result = {0}]", ok);
            return ok;
        }

        /// <summary>
        /// Writes the DetectorMode value to C_DETECTOR_MODE of the device with SET_TYPE.UNKNOWN and
        /// module index -1. Because of the getter, a zero mode goes out as 14.
        /// </summary>
        internal ReturnState Continue(int device)
        {
            Debug.GetInstance().Log(Debug.MEDIUM, "start");
            ReturnState ok = ReturnState.InvalidAction;
            try
            {
                lock (mLockObject)
                {
                    if (mMainThread != null)
                    {
                        ok = mMainThread.SetItem(device, -1, COMMONid.C_DETECTOR_MODE, COMMONid.SET_TYPE.UNKNOWN,
                                    DetectorMode.ToString(CultureInfo.InvariantCulture), ItemValueType.Integer);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.MEDIUM, "{0}", ex);
            }
            Debug.GetInstance().LogFormat(Debug.MEDIUM, "end [Result = {0}]", ok);
            return ok;
        }

        /// <summary>
        /// DosinoGradientContinue, DosinoGradientHold and DosinoGradientStop differ only in the
        /// action code written to C_D_PROFILE_ACT of the module at index. The codes are
        /// EXE_CONTINUE_W, EXE_HOLD_W and EXE_STOP_W, each sent as an Action value with SET_ACTION.
        /// </summary>
        internal ReturnState DosinoGradientContinue(int device, int index)
        {
            Debug.GetInstance().Log(Debug.MEDIUM, "start");
            ReturnState ok = ReturnState.InvalidAction;
            try
            {
                lock (mLockObject)
                {
                    if (mMainThread != null)
                    {
                        COMMONid.SET_TYPE writeType = COMMONid.SET_TYPE.SET_ACTION;

                        // The action code is written as invariant-culture text, so the digits do
                        // not depend on the system locale.
                        ok = mMainThread.SetItem(device, index, COMMONid.C_D_PROFILE_ACT, writeType,
                        COMMONid.EXE_CONTINUE_W.ToString(CultureInfo.InvariantCulture), ItemValueType.Action);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.MEDIUM, "{0}", ex);
            }
            Debug.GetInstance().LogFormat(Debug.MEDIUM, "end [Result = {0}]", ok);
            return ok;
        }

        /// <summary>
        /// Same path as DosinoGradientContinue, with EXE_HOLD_W as the written value.
        /// </summary>
        internal ReturnState DosinoGradientHold(int device, int index)
        {
            Debug.GetInstance().Log(Debug.MEDIUM, "start");
            ReturnState ok = ReturnState.InvalidAction;
            try
            {
                lock (mLockObject)
                {
                    if (mMainThread != null)
                    {
                       COMMONid.SET_TYPE writeType = COMMONid.SET_TYPE.SET_ACTION;

                       ok = mMainThread.SetItem(device, index, COMMONid.C_D_PROFILE_ACT, writeType,
                       COMMONid.EXE_HOLD_W.ToString(CultureInfo.InvariantCulture), ItemValueType.Action);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.MEDIUM, "{0}", ex);
            }
            Debug.GetInstance().LogFormat(Debug.MEDIUM, "end [Result = {0}]", ok);
            return ok;
        }

        /// <summary>
        /// Writes the rate to C_D_PROFILE_CURRENT as a Float with SET_FLOAT. The invariant-culture
        /// text always uses a dot as decimal separator, so 1.5 is sent as "1.5" whatever the system
        /// locale.
        /// </summary>
        internal ReturnState DosinoGradientSetDosingRate(int device, int index, double dosingRate)
        {
            Debug.GetInstance().Log(Debug.MEDIUM, "start");
            ReturnState ok = ReturnState.InvalidAction;
            try
            {
                lock (mLockObject)
                {
                    if (mMainThread != null)
                    {
                        COMMONid.SET_TYPE writeType = COMMONid.SET_TYPE.SET_FLOAT;

                        ok = mMainThread.SetItem(device, index, COMMONid.C_D_PROFILE_CURRENT, writeType,
                            dosingRate.ToString(CultureInfo.InvariantCulture), ItemValueType.Float);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.MEDIUM, "{0}", ex);
            }
            Debug.GetInstance().LogFormat(Debug.MEDIUM, "end [Result = {0}]", ok);
            return ok;
        }

        /// <summary>
        /// Same path as DosinoGradientContinue, with EXE_STOP_W as the written value.
        /// </summary>
        internal ReturnState DosinoGradientStop(int device, int index)
        {
            Debug.GetInstance().Log(Debug.MEDIUM, "start");
            ReturnState ok = ReturnState.InvalidAction;
            try
            {
                lock (mLockObject)
                {
                    if (mMainThread != null)
                    {
                        COMMONid.SET_TYPE writeType = COMMONid.SET_TYPE.SET_ACTION;

                        ok = mMainThread.SetItem(device, index, COMMONid.C_D_PROFILE_ACT, writeType,
                        COMMONid.EXE_STOP_W.ToString(CultureInfo.InvariantCulture), ItemValueType.Action);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.MEDIUM, "{0}", ex);
            }
            Debug.GetInstance().LogFormat(Debug.MEDIUM, "end [Result = {0}]", ok);
            return ok;
        }
        
        /// <summary>
        /// configuration stays empty unless MainThread.GetConfiguration supplies it. The result is
        /// InvalidAction when mMainThread is null or the call throws.
        /// </summary>
        internal ReturnState GetConfiguration(int deviceID, out string configuration)
        {
            Debug.GetInstance().LogFormat(Debug.MEDIUM, "start. device={0}", deviceID);
            ReturnState ok = ReturnState.InvalidAction;
            configuration = string.Empty;
            try
            {
                if (mMainThread != null)
                {
                    lock (mLockObject)
                    {
                        ok = mMainThread.GetConfiguration(deviceID, out configuration);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.MEDIUM, "{0}", ex);
            }
            Debug.GetInstance().LogFormat(Debug.MEDIUM, "End [Result = {0}] ", ok);
            return ok;
        }

        /// <summary>
        /// Reads the device's "Index" property as text and parses it. index stays -1 if the
        /// property read fails. If the read succeeds but the text is not an integer, TryParse sets
        /// index to 0 and the result stays InvalidAction. Example: a value of "2" gives index 2 and
        /// Ok.
        /// </summary>
        internal ReturnState GetDeviceIndex(int device, out int index)
        {
            Debug.GetInstance().Log(Debug.MEDIUM, "start");
            ReturnState ok = ReturnState.InvalidAction;
            index = -1;
            try
            {
                if (mMainThread != null)
                {
                    lock (mLockObject)
                    {
                        object tmp;
                        if (mMainThread.GetDevicePropertyValue(device, "Index", out tmp) == ReturnState.Ok)
                        {
                            if (Int32.TryParse(tmp.ToString(), out index))
                                ok = ReturnState.Ok;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.MEDIUM, "{0}", ex);
            }
            Debug.GetInstance().LogFormat(Debug.MEDIUM, "End [Index = {0}] - [Result = {1}]", index, ok);
            return ok;
        }

        /// <summary>
        /// Needs no MainThread: the type is looked up from the property name alone, and device is
        /// not used. On an exception, type stays String and the result is InvalidAction.
        /// </summary>
        internal ReturnState GetDevicePropertyItemValueType(int device, DeviceProperty propertyName, out ItemValueType type)
        {
            Debug.GetInstance().Log(Debug.MEDIUM, "start");
            ReturnState ok = ReturnState.InvalidAction;
            type = ItemValueType.String;
            try
            {
                lock (mLockObject)
                {
                    type = CommonDecl.GetDevicePropertyItemValueType(propertyName);
                    ok = ReturnState.Ok;
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.MEDIUM, "{0}", ex);
            }
            Debug.GetInstance().LogFormat(Debug.MEDIUM, "End [Type = {0}] - [Result = {1}]", type, ok);
            return ok;
        }

        /// <summary>
        /// Returns the "SerialNumber" property as text, or an empty string with InvalidAction if
        /// the read does not return Ok.
        /// </summary>
        internal ReturnState GetDeviceSerialNumber(int device, out string serialNumber)
        {
            Debug.GetInstance().Log(Debug.MEDIUM, "start");
            ReturnState ok = ReturnState.InvalidAction;
            serialNumber = string.Empty;
            try
            {
                if (mMainThread != null)
                {
                    lock (mLockObject)
                    {
                        object tmp;
                        if (mMainThread.GetDevicePropertyValue(device, "SerialNumber", out tmp) == ReturnState.Ok)
                        {
                            serialNumber = tmp.ToString();
                            ok = ReturnState.Ok;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.MEDIUM, "{0}", ex);
            }
            Debug.GetInstance().LogFormat(Debug.MEDIUM, "End [SerialNumber = {0}] - [Result = {1}]", serialNumber, ok);
            return ok;
        }

        /// <summary>
        /// Returns the "Type" property as text, or an empty string with InvalidAction if the read
        /// does not return Ok.
        /// </summary>
        internal ReturnState GetDeviceType(int device, out string type)
        {
            Debug.GetInstance().Log(Debug.MEDIUM, "start");
            ReturnState ok = ReturnState.InvalidAction;
            type = string.Empty;
            try
            {
                if (mMainThread != null)
                {
                    lock (mLockObject)
                    {
                        object tmp;
                        if (mMainThread.GetDevicePropertyValue(device, "Type", out tmp) == ReturnState.Ok)
                        {
                            type = tmp.ToString();
                            ok = ReturnState.Ok;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.MEDIUM, "{0}", ex);
            }
            Debug.GetInstance().LogFormat(Debug.MEDIUM, "End [Type = {0}] - [Result = {1}]", type, ok);
            return ok;
        }

        /// <summary>
        /// Only errorIndex selects the code; device is not passed to MainThread.
        /// ErrorAccess.ToString turns the numeric code into text. The result is Ok whenever
        /// mMainThread is set and neither call throws.
        /// </summary>
        internal ReturnState GetGeneralError(int device, int errorIndex, out string errorCode)
        {
            Debug.GetInstance().Log(Debug.MEDIUM, "start");
            ReturnState ok = ReturnState.InvalidAction;
            errorCode = string.Empty;
            try
            {
                lock (mLockObject)
                {
                    if (mMainThread != null)
                    {
                        int err = mMainThread.GetGeneralErrorCode(errorIndex);
                        errorCode = ErrorAccess.ToString(err);
                        ok = ReturnState.Ok;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.MEDIUM, "{0}", ex);
            }
            Debug.GetInstance().LogFormat(Debug.MEDIUM, "End [ErrorCode = {0}] - [Result = {1}]", errorCode, ok);
            return ok;
        }

        /// <summary>
        /// Passes straight through to MainThread.GetModuleError. If mMainThread is null, the caller
        /// gets moduleIndex -1, property Unknown and InvalidAction.
        /// </summary>
        internal ReturnState GetModuleError(int device, int index, out int moduleIndex, out DeviceProperty property)
        {
            Debug.GetInstance().Log(Debug.MEDIUM, "start");
            moduleIndex = -1;
            property = DeviceProperty.Unknown;
            ReturnState ok = ReturnState.InvalidAction;
            try
            {
                lock (mLockObject)
                {
                    if (mMainThread != null)
                    {
                        ok = mMainThread.GetModuleError(device, index, out moduleIndex, out property);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.MEDIUM, "{0}", ex);
            }
            Debug.GetInstance().Log(Debug.MEDIUM, "end");
            return ok;
        }

        /// <summary>
        /// count stays 0 when mMainThread is null or the call throws.
        /// </summary>
        internal ReturnState GetNumberOfDevices(out int count)
        {
            Debug.GetInstance().Log(Debug.MEDIUM, "start");
            ReturnState ok = ReturnState.InvalidAction;
            count = 0;
            try
            {
                if (mMainThread != null)
                {
                    lock (mLockObject)
                    {
                        ok = mMainThread.GetNumberOfDevices(out count);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.MEDIUM, "{0}", ex);
            }
            Debug.GetInstance().LogFormat(Debug.MEDIUM, "End [Count = {0}] - [Result = {1}]", count, ok);
            return ok;
        }

        /// <summary>
        /// Reads the device's "ProductName" property rather than a separate item and returns its
        /// text as programVersion. It is empty with InvalidAction if the read does not return Ok.
        /// </summary>
        internal ReturnState GetProgramVersion(int device, out string programVersion)
        {
            Debug.GetInstance().Log(Debug.MEDIUM, "start");
            ReturnState ok = ReturnState.InvalidAction;
            programVersion = string.Empty;
            try
            {
                lock (mLockObject)
                {
                    if (mMainThread != null)
                    {
                        object tmp;
                        if (mMainThread.GetDevicePropertyValue(device, "ProductName", out tmp) == ReturnState.Ok)
                        {
                            programVersion = tmp.ToString();
                            ok = ReturnState.Ok;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.MEDIUM, "{0}", ex);
            }
            Debug.GetInstance().LogFormat(Debug.MEDIUM, "End [Program Version = {0}] - [Result = {1}]", programVersion, ok);
            return ok;
        }

        /// <summary>
        /// Supplies -1 as the serviceId that the full overload hands on to MainThread.GetItem.
        /// </summary>
        internal ReturnState GetPropertyValue(int device, int index, DeviceProperty propertyName, out object propertyValue, out ItemValueType type)
        {
            return GetPropertyValue(-1, device, index, propertyName, out propertyValue, out type);
        }

        /// <summary>
        /// Has two paths. RemoteBoxAvailable is answered directly by MainThread.RemoteBoxAvailable
        /// as 1 or 0. Every other property is mapped by CommonDecl to a service ID and item ID and
        /// then read with GetItem. Two different values both go to GetItem: the serviceId parameter
        /// (from the caller, -1 from the short overload) and the local serviceID (resolved from the
        /// property).
        /// </summary>
        internal ReturnState GetPropertyValue(int serviceId, int device, int index, DeviceProperty propertyName, out object propertyValue, out ItemValueType type)
        {
            Debug.GetInstance().LogFormat(Debug.MEDIUM,"Start" + " [Device = {0}] - [Index = {1}] - [PropertyName = {2}] ", device, index, propertyName);
            ReturnState ok = ReturnState.InvalidAction;
            // Returned as is, together with InvalidAction, when the read fails or yields null.
            propertyValue = string.Empty;
            // Computed outside the try, so an exception from this lookup reaches the caller
            // instead of being logged.
            type = CommonDecl.GetDevicePropertyItemValueType(propertyName);
            try
            {
                lock (mLockObject)
                {
                    if (mMainThread != null)
                    {
                        if (propertyName == DeviceProperty.RemoteBoxAvailable)
                        {
                            // Uses index, not device, to choose the remote box. The result is
                            // forced to Integer whatever type the lookup gave.
                            propertyValue = mMainThread.RemoteBoxAvailable(index) ? 1 : 0; //(0 == no remote available, 1 == available remote)
                            type = ItemValueType.Integer;
                            ok = ReturnState.Ok;
                        }
                        else 
                        {
                            bool isKeyWordProperty = false;
                            // Both start at 2816 and are passed by ref, so CommonDecl can
                            // overwrite them. device is passed by ref too and may be replaced by
                            // the mapping before it reaches GetItem.
                            int itemID = 2816;
                            int deviceIndex = 2816;
                            int serviceID = CommonDecl.GetDevicePropertyItemID(propertyName, ref device, ref deviceIndex, ref itemID, ref isKeyWordProperty);

                            // A service ID of 0 or less means the property has no mapping. The
                            // throw below is caught by this method's own handler, so the caller
                            // sees InvalidAction and a log entry naming the property.
                            if (serviceID > 0)
                            {
                                object newValue;
                                object metaData;
                                if (mMainThread.GetItem(serviceId, device, index, serviceID, itemID, null, null, out newValue, out metaData) == ReturnState.Ok)
                                {
                                    // A null value from a successful GetItem still leaves the
                                    // result InvalidAction and the value an empty string.
                                    if (newValue != null)
                                    {
                                        // String results have the literal text of five
                                        // backslash-zero pairs removed. Other types are returned
                                        // as the object GetItem produced.
                                        propertyValue = (type == ItemValueType.String) ? (newValue.ToString().Replace("\\0\\0\\0\\0\\0", string.Empty)) : newValue;
                                        ok = ReturnState.Ok;
                                    }
                                }
                            }
                            else
                            {
                                throw new System.Exception(string.Format("Unknown itemID DeviceProperty={0}", propertyName));
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.MEDIUM, "{0}", ex);
            }
            Debug.GetInstance().LogFormat(Debug.MEDIUM, "End [Index = {0}] - [PropertyName = {1}] - [PropertyValue = {2}]  - [Type = {3}] - [Result = {4}]", index, propertyName, propertyValue, type, ok);
            return ok;
        }

        /// <summary>
        /// Like GetGeneralError, but the device is passed to MainThread along with errorIndex to
        /// pick the code.
        /// </summary>
        internal ReturnState GetSpecificError(int device, int errorIndex, out string errorCode)
        {
            Debug.GetInstance().Log(Debug.MEDIUM, "start");
            ReturnState ok = ReturnState.InvalidAction;
            errorCode = string.Empty;
            try
            {
                lock (mLockObject)
                {
                    if (mMainThread != null)
                    {
                        int err = mMainThread.GetSpecificErrorCode(device, errorIndex);
                        errorCode = ErrorAccess.ToString(err);
                        ok = ReturnState.Ok;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.MEDIUM, "{0}", ex);
            }
            Debug.GetInstance().LogFormat(Debug.MEDIUM, "End [ErrorCode = {0}] - [Result = {1}]", errorCode, ok);
            return ok;
        }

        /// <summary>
        /// Sends 2000001 as both the item ID and the value, with module index -1 and
        /// SET_TYPE.UNKNOWN.
        /// </summary>
        internal ReturnState Hold(int device)
        {
            Debug.GetInstance().Log(Debug.MEDIUM, "start");
            ReturnState ok = ReturnState.InvalidAction;
            try
            {
                lock (mLockObject)
                {
                    if (mMainThread != null)
                    {
                        ok = mMainThread.SetItem(device, -1, 2000001, COMMONid.SET_TYPE.UNKNOWN, 
                                                    2000001.ToString(CultureInfo.InvariantCulture), ItemValueType.Integer);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.MEDIUM, "{0}", ex);
            }
            Debug.GetInstance().LogFormat(Debug.MEDIUM, "end [Result = {0}]", ok);
            return ok;
        }

        /// <summary>
        /// Supplies -1 as the serviceId that the full overload hands on to MainThread.SetItem.
        /// </summary>
        internal ReturnState SetPropertyValue(int device, int index, DeviceProperty propertyName, object propertyValue, ItemValueType type)
        {
            return SetPropertyValue(-1, device, index, propertyName, propertyValue, type);
        }

        /// <summary>
        /// Maps propertyName to a service ID with CommonDecl, as GetPropertyValue does, but starts
        /// itemID and deviceIndex at 0. An unmapped property (service ID 0 or less) returns
        /// InvalidAction without throwing. A mapped keyword property returns ArgumentError and is
        /// not written. Otherwise the value's ToString text is written with SET_TYPE.UNKNOWN and
        /// the caller's type.
        /// </summary>
        internal ReturnState SetPropertyValue(int serviceId, int device, int index, DeviceProperty propertyName, object propertyValue, ItemValueType type)
        {
            Debug.GetInstance().Log(Debug.MEDIUM, "start");
            ReturnState ok = ReturnState.InvalidAction;
            try
            {
                lock (mLockObject)
                {
                    if (mMainThread != null)
                    {
                        bool isKeyWordProperty = false;
                        int deviceIndex = 0;
                        int itemID = 0;
                        int serviceID = CommonDecl.GetDevicePropertyItemID(propertyName, ref device, ref deviceIndex, ref itemID, ref isKeyWordProperty);

                        if (serviceID > 0)
                        {
                            // Set before the keyword check, so a keyword property ends with
                            // ArgumentError instead of being written.
                            ok = ReturnState.ArgumentError;

                            if (!isKeyWordProperty)
                            {
                                // A null propertyValue throws here on ToString, and the catch
                                // turns that into InvalidAction.
                                ok = mMainThread.SetItem(serviceId, device, index, serviceID, COMMONid.SET_TYPE.UNKNOWN, propertyValue.ToString(), type, false);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.MEDIUM, "{0}", ex);
            }
            Debug.GetInstance().LogFormat(Debug.MEDIUM, "End [Index = {0}] - [PropertyName = {1}] - [PropertyValue = {2}] - [Result = {3}]", index, propertyName, propertyValue, ok);
            return ok;
        }

        /// <summary>
        /// Works in two steps. It reads the device's "ServiceID" property and parses it as an int,
        /// then asks MainThread.StateOfDevice with that ID; the offset it returns is discarded. If
        /// the text does not parse, deviceState stays UNDEFINED and the result InvalidAction.
        /// </summary>
        internal ReturnState StateOfDevice(int device, out DeviceState deviceState)
        {
            Debug.GetInstance().Log(Debug.MEDIUM, "start");
            ReturnState ok = ReturnState.InvalidAction;
            deviceState = DeviceState.UNDEFINED;
            try
            {
                lock (mLockObject)
                {
                    if (mMainThread != null)
                    {
                        object tmp;
                        // Success here is judged only by whether tmp parses. A null tmp throws on
                        // ToString and ends as InvalidAction.
                        mMainThread.GetDevicePropertyValue(device, "ServiceID", out tmp);
                        int serviceID;
                        if (int.TryParse(tmp.ToString(), out serviceID))
                        {
                            object offset;
                            ok = mMainThread.StateOfDevice(device, serviceID, out deviceState, out offset);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.MEDIUM, "{0}", ex);
            }
            Debug.GetInstance().LogFormat(Debug.MEDIUM, "End [DeviceState = {0}] - [Result = {1}]", deviceState, ok);
            return ok;
        }

        /// <summary>
        /// Reports true only when the device's "State" property, upper-cased, contains
        /// COMMONid.STATE_IDLE. A successful read gives Ok even when the value is null or not idle.
        /// So Ok with state false means the read succeeded but the state is not idle.
        /// </summary>
        internal ReturnState Status(int device, out bool state)
        {
            Debug.GetInstance().Log(Debug.MEDIUM, "start");
            ReturnState ok = ReturnState.InvalidAction;
            state = false;
            try
            {
                lock (mLockObject)
                {
                    object tmp;
                    if (mMainThread.GetDevicePropertyValue(device, "State", out tmp) == ReturnState.Ok)
                    {
                        if (tmp != null)
                        {
                            if (tmp.ToString().ToUpper().Contains(COMMONid.STATE_IDLE))
                            {
                                state = true;
                            }
                        }
                        ok = ReturnState.Ok;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.MEDIUM, "{0}", ex);
            }
            Debug.GetInstance().LogFormat(Debug.MEDIUM, "End [State = {0}] - [Result = {1}]", state, ok);
            return ok;
        }

        /// <summary>
        /// Same as Hold, with 2000002 as both the item ID and the value.
        /// </summary>
        internal ReturnState Stop(int device)
        {
            Debug.GetInstance().Log(Debug.MEDIUM, "start");
            ReturnState ok = ReturnState.InvalidAction;
            try
            {
                lock (mLockObject)
                {
                    if (mMainThread != null)
                    {
                        ok = mMainThread.SetItem(device, -1, 2000002, COMMONid.SET_TYPE.UNKNOWN,
                                      2000002.ToString(CultureInfo.InvariantCulture), ItemValueType.Integer);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.MEDIUM, "{0}", ex);
            }
            Debug.GetInstance().LogFormat(Debug.MEDIUM, "end [Result = {0}]", ok);
            return ok;
        }

        /// <summary>
        /// Not tied to one device; forwards to MainThread.StopProcesses and returns its result.
        /// </summary>
        internal ReturnState StopProcesses()
        {
            Debug.GetInstance().Log(Debug.MEDIUM, "start");
            ReturnState ok = ReturnState.InvalidAction;
            try
            {
                lock (mLockObject)
                {
                    if (mMainThread != null)
                    {
                        ok = mMainThread.StopProcesses();
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.MEDIUM, "{0}", ex);
            }

            Debug.GetInstance().LogFormat(Debug.MEDIUM, "end [Result = {0}]", ok);
            return ok;
        }

        /// <summary>
        /// Returns nothing. A null mMainThread makes it do nothing, and an exception is only
        /// visible in the log.
        /// </summary>
        internal void ResetDataBuffer(int device, int index, MeasurementType measurementType)
        {
            Debug.GetInstance().Log(Debug.MEDIUM, "start");
            try
            {
                lock (mLockObject)
                {
                    if (mMainThread != null)
                    {
                        mMainThread.ResetDataBuffer(device, index, measurementType);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.MEDIUM, "{0}", ex);
            }
            Debug.GetInstance().LogFormat(Debug.MEDIUM, "end");
        }

        /// <summary>
        /// Clears the detector times for this device and index before buffering starts.
        /// ChannelSignalDataForApi and OffsetChannelSignalData are the exceptions: they start
        /// buffering without that clearing step.
        /// </summary>
        internal void StartBufferingChannelData(int device, int index, MeasurementType measurementType)
        {
            Debug.GetInstance().Log(Debug.MEDIUM, "start");
            try
            {
                lock (mLockObject)
                {
                    if (mMainThread != null)
                    {
                        if ((measurementType != MeasurementType.ChannelSignalDataForApi)
                            && (measurementType != MeasurementType.OffsetChannelSignalData))
                        {
                            mMainThread.ClearDetectorTimes(device, index);
                        }
                        mMainThread.StartBufferingChannelData(device, index, measurementType);
                    }
                    else
                    {
                        // Reached only when mMainThread is null, so the first message is the one
                        // logged.
                        Debug.GetInstance().LogError(Debug.MEDIUM, ((mMainThread == null) ? "mMainThread == null" : "mPacket.State == Packet.PACKET_STATE.BUSY"));
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.MEDIUM, "{0}", ex);
            }
            Debug.GetInstance().LogFormat(Debug.MEDIUM, "end");
        }

        /// <summary>
        /// Counterpart of StartBufferingChannelData with no clearing step. A null mMainThread is
        /// logged as an error rather than skipped silently.
        /// </summary>
        internal void StopBufferingChannelData(int device, int index, MeasurementType measurementType)
        {
            Debug.GetInstance().Log(Debug.MEDIUM, "start");
            try
            {
                lock (mLockObject)
                {
                    if (mMainThread != null)
                    {
                        mMainThread.StopBufferingChannelData(device, index, measurementType);
                    }
                    else
                    {
                        Debug.GetInstance().LogError(Debug.MEDIUM, ((mMainThread == null) ? "mMainThread == null" : "mPacket.State == Packet.PACKET_STATE.BUSY"));
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.MEDIUM, "{0}", ex);
            }
            Debug.GetInstance().LogFormat(Debug.MEDIUM, "end");
        }
        #endregion
    }
}
