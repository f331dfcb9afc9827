/*
 * Raises paired events when object-changed notification is suspended and when it resumes.
 */
namespace Velvivel.IC.RCNet.TTEditor
{
    public interface ISuspendResumeObjectChangedNotification
    {
        event ObjectChangedSuspendedEventHandler ObjectChangedSuspended;
        event ObjectChangedResumedEventHandler ObjectChangedResumed;
    }
}
