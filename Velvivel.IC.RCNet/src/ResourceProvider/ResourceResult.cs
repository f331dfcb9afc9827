/*
 * Wraps a single EResourceResult status and turns it into a readable message taken from the
 * project's Resource strings.
 */
using System;
using Agilent.RapidControl.ResourceInterfaces;
using Agilent.RapidControl.Types;
using Velvivel.IC.RCNet.Properties;

namespace Velvivel.IC.RCNet.ResourceProvider
{
    public class ResourceResult : IRCResourceResult
    {
        /// <summary>
        /// The constructor always overwrites this initial value.
        /// </summary>
        private EResourceResult result = EResourceResult.eUnknownID;

        public ResourceResult(EResourceResult result) {
            this.result = result;
        }

        #region IRCResourceResult Members

        /// <summary>
        /// Implemented explicitly, so the status can be read only through IRCResourceResult;
        /// ResultString casts this to reach it.
        /// </summary>
        EResourceResult IRCResourceResult.ResourceResult {
            get {
                return result;
            }
        }

        public string ResultString
        {
            get 
            {
                // Each of the seven handled statuses returns its own Resource string; any other
                // value raises a fatal exception instead of returning a message.
                switch (((IRCResourceResult)this).ResourceResult)
                {
                    case EResourceResult.eOK: return Resource.ResourceResult_eOK;
                    case EResourceResult.eUnavailable: return Resource.ResourceResult_eUnavailable;
                    case EResourceResult.eInvalidType: return Resource.ResourceResult_eInvalidType;
                    case EResourceResult.eInvalidValue: return Resource.ResourceResult_eInvalidValue;
                    case EResourceResult.eUnknownID: return Resource.ResourceResult_eUnknownID;
                    case EResourceResult.eAccessDenied: return Resource.ResourceResult_eAccessDenied;
                    case EResourceResult.eInvalidArgument: return Resource.ResourceResult_eInvalidArgument;
                    default:    throw new RCFatalException(new ArgumentOutOfRangeException("ResourceResult"));
                }
            }
        }
        #endregion
    }
}
