/*
 * Base for detector classes: it holds the shared MainThread and a lock for subclasses, declares
 * MaxNumberOfModules as 2, and offers an InitializeModule hook that does nothing unless
 * overridden.
 */
using System;
using Velvivel.IC.Control.Utility;

namespace Velvivel.IC.Control.ReferenceDevices
{
    class DetectorBase
    {
        #region [ internal field ] 

        internal const int MaxNumberOfModules = 2;

        internal readonly MainThread MainThread;
        internal readonly object LockObject = new object();

        #endregion [ internal field ] 
        #region [ Constructor ] 

        /// <summary>
        /// Leaves MainThread null.
        /// </summary>
        public DetectorBase(){}
        
        public DetectorBase(MainThread mainThread)
        {
            try
            {
                MainThread = mainThread;
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(LogGroup.CommandHandling, "{0}", ex);
            }
        }

        #endregion [ Constructor ] 

        #region [ internal member methods ] 

        internal virtual void InitializeModule(int deviceId)
        {
        }

        #endregion [ internal member methods ] 
    }
}
