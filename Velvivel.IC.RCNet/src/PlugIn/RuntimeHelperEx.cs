/*
 * Extends the platform RuntimeHelper with a runtime state and a time-to-complete mode that notify
 * bindings only on real changes. It also exposes static display-entry sequences for both types so
 * they can be shown in the UI.
 */
using System.Collections.Generic;
using Agilent.RapidControl.UI.PlugInProviderInterfaces;

namespace Velvivel.IC.RCNet.PlugIn
{
    public class RuntimeHelperEx : RuntimeHelper, IRuntimeHelperEx
    {
        private RuntimeStateEnum runtimeStateEnum;
        private TimeToCompleteModeEnum timeToCompleteModeEnum;

        public RuntimeStateEnum RuntimeStateEnum
        {
            get { return runtimeStateEnum; }
            set
            {
                // Guarding before assigning keeps repeated writes of the same state from raising
                // change notifications.
                if (runtimeStateEnum == value)
                {
                    return;
                }
                runtimeStateEnum = value;
                RaisePropertyChanged(() => RuntimeStateEnum);
            }
        }

        public TimeToCompleteModeEnum TimeToCompleteModeEnum
        {
            get { return timeToCompleteModeEnum; }
            set
            {
                if (timeToCompleteModeEnum == value)
                {
                    return;
                }
                timeToCompleteModeEnum = value;
                RaisePropertyChanged(() => TimeToCompleteModeEnum);
            }
        }

        /// <summary>
        /// Being expression-bodied, this calls CreateAllEntries again on each read; nothing is
        /// cached here.
        /// </summary>
        public static IEnumerable<EnumDisplayHelper<RuntimeStateEnum>> RuntimeStateEnumDisplayHelper => EnumDisplayHelper<RuntimeStateEnum>.CreateAllEntries();

        public static IEnumerable<EnumDisplayHelper<TimeToCompleteModeEnum>> TimeToCompleteModeDisplayHelper => EnumDisplayHelper<TimeToCompleteModeEnum>.CreateAllEntries();
    }
}
