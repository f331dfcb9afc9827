/*
 * Passes a configuration change down a business object tree: each object runs its own overridable
 * OnConfigChange hook first, then forwards the notification to those nested objects that support
 * it, recursively.
 */
#region

using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;

#endregion

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public abstract class ConfigDependentBusinessObject : BusinessObjectWithUnits, IConfigDependentBusinessObject
    {
        #region IConfigDependentBusinessObject Members

        public void NotifyConfigChange()
        {
            OnConfigChange();
            foreach (IBusinessObject o in NestedObjects)
            {
                IConfigDependentBusinessObject cdbo = o as IConfigDependentBusinessObject;
                if (cdbo != null)
                {
                    cdbo.NotifyConfigChange();
                }
            }
        }

        #endregion

        protected virtual void OnConfigChange()
        {
        }
    }
}
