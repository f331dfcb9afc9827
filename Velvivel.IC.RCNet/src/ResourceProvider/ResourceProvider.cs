/*
 * Exposes the public properties and methods of registered provider objects to callers by name,
 * using reflection. The outer class checks each provider's interface identifier against its own
 * and forwards every resource call to a private ProviderAccessor. That accessor keeps the provider
 * lists, resolves an ID to a member, reads and writes properties, invokes methods and builds
 * descriptions. Reflected members are cached per provider type in static dictionaries. Each
 * successful property write raises the accessor's Changed event, and the outer class raises its
 * own Changed in turn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Agilent.RapidControl.ResourceInterfaces;
using Agilent.RapidControl.KeyValueInterfaces;
using Agilent.RapidControl.GenericInterfaces;
using Agilent.RapidControl.Types;
using System.Reflection;
using Agilent.RapidControl.KeyValueIdentificationInterfaces;

namespace Velvivel.IC.RCNet.ResourceProvider
{
    internal class ResourceProvider : IRCResources, IRCResourceDescriptions, IRCResourcesChangedEvent
    {               
        #region Inner Classes and Types

        /// <summary>
        /// Owns the registered providers. It also implements IInternalProviderAccessor, so the
        /// RCKeyValueCollection instances it creates resolve IDs against the same providers.
        /// </summary>
        private class ProviderAccessor: IRCResources, IRCResourceDescriptions, IInternalProviderAccessor, IRCResourcesChangedEvent
        {                     
            #region Construction 

            /// <summary>
            /// DeclaredOnly limits lookups to members declared on the provider's own type, so
            /// public properties or methods inherited from a base class are not exposed as
            /// resources.
            /// </summary>
            const BindingFlags PublicInstPropsBinding = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty | BindingFlags.SetProperty;
            const BindingFlags PublicInstMethodsBinding = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod;

            /// <summary>
            /// A provider whose runtime type is already registered replaces that entry in place,
            /// keeps its position and skips the duplicate check, because the same type yields the
            /// same IDs. Otherwise none of its property names may match an ID already exposed by a
            /// registered provider; on a clash a fatal exception is thrown and nothing is added.
            /// </summary>
            public void AddProperties(IResourcePropertyProvider propertyProvider) {
                for (int i = 0; i < propertyProviders.Count; i++) {
                    if (propertyProvider.GetType().Equals(propertyProviders[i].GetType())) {
                        propertyProviders[i] = propertyProvider;
                        return;
                    }    
                }

                if (CheckForDuplicateIds(propertyProvider) == false) {
                    throw new RCFatalException(new ArgumentException("adding this property providers resource ids conflicts with another providers ids already added"));
                }
                propertyProviders.Add(propertyProvider);
            }

            /// <summary>
            /// Works like AddProperties on the method list: a provider of an already registered
            /// type replaces that entry in place, and a new type with a clashing name is rejected.
            /// </summary>
            public void AddMethods(IResourceMethodProvider methodProvider) {
                for (int i = 0; i < methodProviders.Count; i++) {
                    if (methodProvider.GetType().Equals(methodProviders[i].GetType())) {
                        methodProviders[i] = methodProvider;
                        return;
                    }
                }
                if (CheckForDuplicateIds(methodProvider) == false) {
                    throw new RCFatalException(new ArgumentException("adding this method providers resource ids conflicts with another providers ids already added"));
                }
                methodProviders.Add(methodProvider);
            }

            /// <summary>
            /// Searches method providers first, then property providers, each in registration
            /// order, and returns the first member whose name equals the ID, compared
            /// case-sensitively because string == is ordinal. On a miss both the member and the out
            /// provider are null. The out provider is the object on which the member must later be
            /// read, written or invoked.
            /// </summary>
            public System.Reflection.MemberInfo GetMemberInfo(string id, out IResourceProviderBase providerObject) {
                foreach (var method in methodProviders) {
                    foreach (var methodInfo in GetPublicInstMethods(method)) {
                        if (methodInfo.Key == id) {
                            providerObject = method;
                            return methodInfo.Value;
                        }
                    } 
                }

                foreach (var prop in propertyProviders) {
                    foreach (var propInfo in GetPublicInstProperties(prop)) {
                        if (propInfo.Key == id) {
                            providerObject = prop;
                            return propInfo.Value;
                        }
                    }
                }
                providerObject = null;
                return null;
            }

            /// <summary>
            /// Collects every exposed member, methods before properties; GetResourceDescriptions
            /// uses their names to describe all resources.
            /// </summary>
            private MemberInfo[] GetMemberInfos() {
                List<MemberInfo> resultList = new List<MemberInfo>();
                foreach (var method in methodProviders) {
                    foreach (var methodInfo in GetPublicInstMethods(method)) {
                        resultList.Add(methodInfo.Value);
                    }
                }

                foreach (var prop in propertyProviders) {
                    foreach (var propInfo in GetPublicInstProperties(prop)) {
                        resultList.Add(propInfo.Value);
                    }
                }

                return resultList.ToArray();
            }

            #region Static helpers

            /// <summary>
            /// Static, so every ProviderAccessor shares it; each provider type is reflected once,
            /// on its first lookup, and the filtered result is reused after that.
            /// </summary>
            private static readonly IDictionary<Type, IDictionary<string, PropertyInfo>> PropertyCache = new Dictionary<Type, IDictionary<string, PropertyInfo>>();
            private static readonly IDictionary<Type, IDictionary<string, MethodInfo>> MethodsCache = new Dictionary<Type, IDictionary<string, MethodInfo>>();

            /// <summary>
            /// Maps property name to PropertyInfo for the public instance properties declared on
            /// the provider's type, leaving out any that carry DriverResourceIgnoreAttribute.
            /// </summary>
            private static IDictionary<string, PropertyInfo> GetPublicInstProperties(IResourcePropertyProvider providerObject) {
                IDictionary<string, PropertyInfo> retVal;
                Type providerType = providerObject.GetType();
                if (!PropertyCache.TryGetValue(providerType, out retVal)) {
                    PropertyInfo[] props = providerType.GetProperties(PublicInstPropsBinding);
                    retVal = new Dictionary<string, PropertyInfo>();
                    foreach (var property in props) {
                        object [] attrs = property.GetCustomAttributes(typeof(Attributes.DriverResourceIgnoreAttribute) , true);
                        if (attrs.Length == 0) { // Attribut DriverResourceIgnoreAttribute nicht gefunden
                            retVal.Add(property.Name, property);
                        }
                    }
                    PropertyCache.Add(providerType, retVal);
                }
                return retVal;
            }

            /// <summary>
            /// Does for methods what GetPublicInstProperties does for properties. Filtering on
            /// IsSpecialName drops compiler-generated members such as property get/set accessors
            /// and event add/remove methods, so a property is not also exposed as get_X. Method
            /// names become dictionary keys, and Add throws on a repeated key, so each exposed
            /// method name must be unique within its type.
            /// </summary>
            private static IDictionary<string, MethodInfo> GetPublicInstMethods(IResourceMethodProvider providerObject) {
                IDictionary<string, MethodInfo> retVal;
                Type providerType = providerObject.GetType();
                if (!MethodsCache.TryGetValue(providerType, out retVal)) {

                    MethodInfo[] methods = providerType.GetMethods(PublicInstMethodsBinding)
                                                        .Where<MethodInfo>(x => !x.IsSpecialName)
                                                        .ToArray();
                                                        
                    retVal = new Dictionary<string, MethodInfo>();
                    foreach (var method in methods) {
                        object[] attrs = method.GetCustomAttributes(typeof(Attributes.DriverResourceIgnoreAttribute), true);
                        if (attrs.Length == 0) { // Attribut DriverResourceIgnoreAttribute nicht gefunden
                            retVal.Add(method.Name, method);    
                        }                         
                    }
                    MethodsCache.Add(providerType, retVal); 
                }
                return retVal;
            }

            /// <summary>
            /// Unwraps the four supported key kinds (bool, int, double, string) to a boxed object
            /// for PropertyInfo.SetValue; any other kind raises a fatal exception.
            /// </summary>
            private static object ConvertValue(IRCKeyValue keyValue) {
                if (keyValue is IRCKeyValueBool) {
                    return ((IRCKeyValueBool)keyValue).Value;
                } else if (keyValue is IRCKeyValueInt) {
                    return ((IRCKeyValueInt)keyValue).Value;
                } else if (keyValue is IRCKeyValueDouble) {
                    return ((IRCKeyValueDouble)keyValue).Value;
                } else if (keyValue is IRCKeyValueString) {
                    return ((IRCKeyValueString)keyValue).Value;
                } else {
                    throw new RCFatalException(new NotSupportedException("the key value type is not supported"));
                }
            }

            #endregion

            #endregion

            #region IRCResources Members

            /// <summary>
            /// Only reports whether the ID resolves: eOK when it names a property or a method,
            /// eUnknownID otherwise.
            /// </summary>
            public IRCResourceResult CheckResource(string id) {
                ResourceResult result = new ResourceResult(EResourceResult.eUnknownID);
                IResourceProviderBase parentObj = null;
                var resourceFound = GetMemberInfo(id, out parentObj);
                if (resourceFound != null) {
                    result = new ResourceResult(EResourceResult.eOK);
                }
                return result;
            }

            /// <summary>
            /// Checks every ID, even after a failure, so results holds one entry per input in the
            /// same order, and the return value is true only if all of them are eOK. For example,
            /// ids A and x, with x unknown, give results eOK and eUnknownID and return false. A
            /// status outside the listed cases raises a fatal exception.
            /// </summary>
            public bool CheckResources(string[] ids, out IRCResourceResult[] results) {
                bool retVal = true;
                List<IRCResourceResult> rcresults = new List<IRCResourceResult>(ids.Length);
                for (int i = 0; i < ids.Length; i++) {
                    rcresults.Add(CheckResource(ids[i]));
                    EResourceResult result = rcresults[i].ResourceResult;
                    switch (result) {
                        case EResourceResult.eOK:
                            break;
                        case EResourceResult.eUnavailable:
                        case EResourceResult.eInvalidType:                        
                        case EResourceResult.eInvalidValue:
                        case EResourceResult.eUnknownID:
                        case EResourceResult.eAccessDenied:
                        case EResourceResult.eInvalidArgument:
                            retVal = false;
                            break;
                        default:
                            throw new RCFatalException(new ArgumentOutOfRangeException());
                    }
                }

                results = rcresults.ToArray();
                return retVal;
            }
        
            /// <summary>
            /// outParameters is created before any check, so it is non-null even on an error
            /// return. An unknown ID gives eUnknownID and a property ID gives eAccessDenied; only
            /// methods are executed.
            /// </summary>
            public IRCResourceResult ExecuteResourceAction(string id, IRCKeyValueCollection inParameters, out IRCKeyValueCollection outParameters) {
                outParameters = new RCKeyValueCollection(this);
                IResourceProviderBase parent = null;
                var memberInfo = GetMemberInfo(id, out parent);

                if (memberInfo == null) {
                    return new ResourceResult(EResourceResult.eUnknownID);
                }

                MethodInfo method = memberInfo as MethodInfo;
                if (method == null) {
                    return new ResourceResult(EResourceResult.eAccessDenied);
                }

                ResourceResult retVal = new ResourceResult(EResourceResult.eOK);
                ParameterInfo[] parameters = method.GetParameters();
                List<object> inParameterValues = new List<object>(parameters.Length);
                List<int> outParameterList = new List<int>();
                int parameterIndex = -1;
                foreach (var param in parameters) {
                    object newParam = null;
                    parameterIndex++;

                    // A parameter not marked out, ref parameters included, takes its value from
                    // the input entry whose ID equals the parameter name; when no entry matches,
                    // the argument stays null. Out parameters are only recorded by their index.
                    if (param.IsIn || !param.IsOut) { //IN

                        foreach (var kv in inParameters.Entries) {
                            if (kv.ID == param.Name) {
                                if (kv is IRCKeyValueBool) {
                                    newParam = ((IRCKeyValueBool)kv).Value;
                                } else if (kv is IRCKeyValueDouble) {
                                    newParam = ((IRCKeyValueDouble)kv).Value;
                                } else if (kv is IRCKeyValueInt) {
                                    newParam = ((IRCKeyValueInt)kv).Value;
                                } else if (kv is IRCKeyValueString) {
                                    newParam = ((IRCKeyValueString)kv).Value;
                                } else {
                                    // An input entry of an unsupported kind stops the call before
                                    // the method is invoked and returns eInvalidType.
                                    return new ResourceResult(EResourceResult.eInvalidType);
                                }
                                break;
                            }
                        }
                    } else { //OUT
                        outParameterList.Add(parameterIndex);
                    }

                    // A value is added for every parameter, so argument positions line up with the
                    // method's parameter list.
                    inParameterValues.Add(newParam);
                }

                // The array is kept in a variable because reflection writes out and ref results
                // back into the array passed to Invoke; the loop below reads the recorded out
                // slots from it. An exception thrown by the method is not caught here.
                var invokeRes = inParameterValues.ToArray();                
                method.Invoke(parent, invokeRes);

                foreach (var outResultIndex in outParameterList) {
                    ((IRCKeyValueValue)outParameters.AddNewEntry(method.Name)).SetValue(invokeRes[outResultIndex]);
                }

                return retVal;
            }

            /// <summary>
            /// Processes every ID; values and results stay index-aligned with ids, and a failed
            /// lookup leaves a null value at its position. Returns true only if every result is
            /// eOK.
            /// </summary>
            public bool GetResourceProperties(string[] ids, out IRCKeyValue[] values, out IRCResourceResult[] results) {
                List<IRCKeyValue> valueList = new List<IRCKeyValue>(ids.Length);
                List<IRCResourceResult> resultList = new List<IRCResourceResult>(ids.Length);
                bool retVal = true;
                foreach (string id in ids) {
                    IRCKeyValue value = null;
                    var result = GetResourceProperty(id, out value);
                    resultList.Add(result);
                    valueList.Add(value);
                    if (result.ResourceResult != EResourceResult.eOK) {
                        retVal = false;
                    }
                }

                values = valueList.ToArray();
                results = resultList.ToArray();
                return retVal;
            }

            /// <summary>
            /// Method IDs are refused with eAccessDenied. For a property, the current value is read
            /// from the provider object found by GetMemberInfo and wrapped by KeyValueFactory under
            /// the requested ID.
            /// </summary>
            public IRCResourceResult GetResourceProperty(string id, out IRCKeyValue value) {
                value = null;
                IResourceProviderBase parentObj;
                var result = GetMemberInfo(id, out parentObj);
                if (result == null) {
                    return new ResourceResult(EResourceResult.eUnknownID);    
                }

                PropertyInfo property = result as PropertyInfo;
                if (property == null) {
                    return new ResourceResult(EResourceResult.eAccessDenied);
                }

                var propertyValue = property.GetValue(parentObj, null);                
                value = KeyValueFactory.Create(id, propertyValue);                                   
                return new ResourceResult(EResourceResult.eOK);
            }

            /// <summary>
            /// Writes the values in order and stops at the first failure, so results holds entries
            /// only up to and including the failing one. With rollback, each property's current
            /// value is read before it is written; a failed read becomes that entry's result and
            /// the write is skipped. Example: for A, B and C with B rejected, there are two
            /// results, A's old value is restored, so is B's if its read succeeded, and C is never
            /// touched.
            /// </summary>
            public bool SetResourceProperties(IRCKeyValue[] values, bool rollbackOnUnavailableProperties, out IRCResourceResult[] results) {
                IRCResourceResult result;
                List<IRCKeyValue> rollbackState = new List<IRCKeyValue>(values.Length);
                bool retVal = true;
                List<IRCResourceResult> resultList = new List<IRCResourceResult>(values.Length);
                foreach (var value in values) {
                    if (rollbackOnUnavailableProperties) {
                        IRCKeyValue oldValue;
                        result = GetResourceProperty(value.ID, out oldValue);
                        if (result.ResourceResult == EResourceResult.eOK) {
                            rollbackState.Add(oldValue);
                        }
                    } else {
                        result = new ResourceResult(EResourceResult.eOK);
                    }

                    if (result.ResourceResult == EResourceResult.eOK) {
                        result = SetResourceProperty(value);
                    }                    

                    resultList.Add(result);
                    if (result.ResourceResult != EResourceResult.eOK) {
                        retVal = false;
                        break;
                    }
                }

                // Saved old values are written back in their original order, and the return value
                // then reports whether every restore succeeded rather than whether the writes did.
                // Restores also go through SetResourceProperty, so each one raises Changed again.
                // Without rollback, writes made before the failure are kept and false is returned.
                if (retVal == false && rollbackOnUnavailableProperties) {
                    retVal = true;
                    foreach (var value in rollbackState) {
                        result = SetResourceProperty(value);
                        if (result.ResourceResult != EResourceResult.eOK) {
                            retVal = false;
                        }
                    }
                }

                results = resultList.ToArray();
                return retVal;
            }

            /// <summary>
            /// Changed fires only after a successful write; unknown IDs and method IDs return early
            /// without raising it, and ConvertValue throws for an unsupported key kind before
            /// anything is written.
            /// </summary>
            public IRCResourceResult SetResourceProperty(IRCKeyValue value) {
                IResourceProviderBase parentObj;
                var result = GetMemberInfo(value.ID, out parentObj);
                if (result == null) {
                    return new ResourceResult(EResourceResult.eUnknownID);
                }

                PropertyInfo property = result as PropertyInfo;
                if (property == null) {
                    return new ResourceResult(EResourceResult.eAccessDenied);
                }

                property.SetValue(parentObj, ConvertValue(value), null);
                
                Changed();
                return new ResourceResult(EResourceResult.eOK);
            }

            #endregion

            #region IRCResourceDescriptions Members

            /// <summary>
            /// Passes the member found for the ID to RCKeyIdentificationFactory; for an unknown ID
            /// that member is null.
            /// </summary>
            public IRCKeyIdentification GetResourceDescription(string id) {
                IResourceProviderBase parentObj;
                return RCKeyIdentificationFactory.Create(GetMemberInfo(id, out parentObj));
            }

            /// <summary>
            /// Only a null or empty category is supported; it means all resources, described in
            /// GetMemberInfos order. Any other category throws a fatal exception.
            /// </summary>
            public IRCKeyIdentification[] GetResourceDescriptions(string strCategory) {
                RCKeyIdentificationCollection keyIDCollection = new RCKeyIdentificationCollection();
                if (string.IsNullOrEmpty(strCategory) == true) {
                    //all resources
                    foreach (MemberInfo memberInfo in GetMemberInfos()) {
                        keyIDCollection.Add(GetResourceDescription(memberInfo.Name));
                    }
                    return keyIDCollection.Entries;
                } else {
                    throw new RCFatalException(new NotSupportedException("this category is not supported"));
                }                 
            }

            /// <summary>
            /// Gives one description per ID, in input order, each looked up separately.
            /// </summary>
            public IRCKeyIdentification[] GetResourceDescriptions(string[] ids) {
                RCKeyIdentificationCollection keyIDCollection = new RCKeyIdentificationCollection();
                foreach (string id in ids) {
                    keyIDCollection.Add(GetResourceDescription(id));
                }
                return keyIDCollection.Entries;
            }

            #endregion 
        
            /// <summary>
            /// AddMethods and AddProperties fill these lists, and GetMemberInfo searches them in
            /// registration order.
            /// </summary>
            private IList<IResourceMethodProvider> methodProviders = new List<IResourceMethodProvider>();
            private IList<IResourcePropertyProvider> propertyProviders = new List<IResourcePropertyProvider>();

            /// <summary>
            /// Gathers the IDs of all registered providers and returns false if the candidate
            /// shares any of them. The candidate's IDs are its property names when it is a property
            /// provider, otherwise its method names.
            /// </summary>
            private bool CheckForDuplicateIds(IResourceProviderBase provider) {
                bool retVal = true;
                List<string> resourceIds = new List<string>();
                for (int i = 0; i < propertyProviders.Count; i++) {
                    resourceIds.AddRange(GetPublicInstProperties(propertyProviders[i]).Keys);
                }

                for (int i = 0; i < methodProviders.Count; i++) {
                    resourceIds.AddRange(GetPublicInstMethods(methodProviders[i]).Keys);
                }

                if (provider is IResourcePropertyProvider) {
                    retVal = resourceIds.Intersect(GetPublicInstProperties((IResourcePropertyProvider)provider).Keys).Count() == 0;
                } else {
                    retVal = resourceIds.Intersect(GetPublicInstMethods((IResourceMethodProvider)provider).Keys).Count() == 0;
                }
                
                return retVal;
            }

            #region IRCResourcesChangedEvent Members

            /// <summary>
            /// Starts as an empty delegate, so it can be raised without a null check when nobody
            /// has subscribed.
            /// </summary>
            public event ObjectChangedEventHandler Changed = delegate() {
            };

            #endregion

        }

        #endregion 

        #region Fields 

        /// <summary>
        /// Created once for each ResourceProvider; it alone holds the registered providers.
        /// </summary>
        private ProviderAccessor registeredProvider;
        /// <summary>
        /// Stored lowercased and validated, so the comparison in Register ignores case.
        /// </summary>
        private string resourceId;

        #endregion

        #region Construction 

        /// <summary>
        /// An unrecognised ID throws through GetCompatibleResourceInterfaceId. The subscription
        /// passes every Changed raised inside the accessor on to this instance's own Changed
        /// subscribers.
        /// </summary>
        public ResourceProvider(string resourceId) {                        
            this.registeredProvider = new ProviderAccessor();
            this.resourceId = GetCompatibleResourceInterfaceId(resourceId);
            this.registeredProvider.Changed += new ObjectChangedEventHandler(() => { Changed(); });
        }

        /// <summary>
        /// A provider is accepted only if its ResourceId normalises to this instance's ID; for
        /// example "Config" is accepted by a "config" provider. Property registration runs before
        /// method registration, and an object implementing both interfaces goes through both.
        /// </summary>
        public void Register(IResourceProviderBase providerObject) {

            if (resourceId != GetCompatibleResourceInterfaceId(providerObject.ResourceId)) {
                throw new RCFatalException(string.Format("this {0}-provider does not support {1}-objects", resourceId, providerObject.ResourceId)); 
            }

            if (providerObject is IResourcePropertyProvider) {
                registeredProvider.AddProperties((IResourcePropertyProvider)providerObject);                
            }

            if (providerObject is IResourceMethodProvider) {                
                registeredProvider.AddMethods((IResourceMethodProvider)providerObject);
            }
        }

        /// <summary>
        /// Lowercases with the invariant culture and accepts only the five Constants values:
        /// "Status" returns "status", while "state" raises a fatal exception. A null ID throws at
        /// ToLowerInvariant.
        /// </summary>
        public static string GetCompatibleResourceInterfaceId(string resourceId) {
            string lowerResourceId = resourceId.ToLowerInvariant();
            switch (lowerResourceId) {
                case Constants.RESOURCE_INTERFACE_ID_METHOD:
                case Constants.RESOURCE_INTERFACE_ID_CONFIG:
                case Constants.RESOURCE_INTERFACE_ID_PRETREATMENT:
                case Constants.RESOURCE_INTERFACE_ID_STATUS:
                case Constants.RESOURCE_INTERACE_ID_CONTROLING:
                    break;
                default:
                    throw new RCFatalException("unrecognized resource interface");    
            }            
            return lowerResourceId;
        }
       
        #endregion
                
        #region IRCResources Members

        /// <summary>
        /// This member and the ones below pass their arguments straight to registeredProvider.
        /// </summary>
        public IRCResourceResult CheckResource(string id) {
            return registeredProvider.CheckResource(id);
        }

        public bool CheckResources(string[] ids, out IRCResourceResult[] results) {
            return registeredProvider.CheckResources(ids, out results);
        }

        public IRCResourceResult ExecuteResourceAction(string id, IRCKeyValueCollection inParameters, out IRCKeyValueCollection outParameters) {
            return registeredProvider.ExecuteResourceAction(id, inParameters, out outParameters);
        }

        public bool GetResourceProperties(string[] ids, out IRCKeyValue[] values, out IRCResourceResult[] results) {
            return registeredProvider.GetResourceProperties(ids, out values, out results);
        }

        public IRCResourceResult GetResourceProperty(string id, out IRCKeyValue value) {
            return registeredProvider.GetResourceProperty(id, out value);    
        }

        public bool SetResourceProperties(IRCKeyValue[] values, bool rollbackOnUnavailableProperties, out IRCResourceResult[] results) {
            return registeredProvider.SetResourceProperties(values, rollbackOnUnavailableProperties, out results);            
        }

        public IRCResourceResult SetResourceProperty(IRCKeyValue value) {
            return registeredProvider.SetResourceProperty(value);
        }

        #endregion

        #region IRCResourceDescriptions Members

        public IRCKeyIdentification GetResourceDescription(string id) {
            return registeredProvider.GetResourceDescription(id);
        }

        public IRCKeyIdentification[] GetResourceDescriptions(string strCategory) {
            return registeredProvider.GetResourceDescriptions(strCategory);
        }

        public IRCKeyIdentification[] GetResourceDescriptions(string[] ids) {
            return registeredProvider.GetResourceDescriptions(ids);
        }

        #endregion

        #region  IRCResourcesChangedEvent Members

        /// <summary>
        /// Raised each time the accessor reports a successful property write.
        /// </summary>
        public event ObjectChangedEventHandler Changed = delegate() {
        };

        #endregion

        #region Helper classe interface

        /// <summary>
        /// Gives RCKeyValueCollection only the ID lookup it needs to build typed entries, without
        /// exposing the rest of the accessor.
        /// </summary>
        internal interface IInternalProviderAccessor {
            MemberInfo GetMemberInfo(string id, out IResourceProviderBase providerObject);
        }

        #endregion
    }
}
