// Stand-in for the host's RapidControl API (Agilent.RapidControl.SequenceInterfaces): full sequence mode, in which the
// host hands a driver a whole sequence (lines, methods, injections) and the driver reports the line it has locked.
using Agilent.RapidControl.DataInterfaces;

namespace Agilent.RapidControl.SequenceInterfaces
{
    public enum ESequenceModeEndReason
    {
    }

    public enum eBeginSequenceUpdateResult
    {
    }

    public delegate void UnifiedControlSequenceLockEventHandler(int deviceNum, int lockedLineNumber);

    public interface IRCSequenceEntry
    {
        int LineNumber { get; }
        int MethodId { get; }
        int Repetitions { get; }
        IRCInjectionInfo InjectionInfo { get; }
    }

    public interface IRCSequence
    {
        string SequenceID { get; }
        IRCSequenceEntry[] SequenceEntries { get; }
    }

    public interface IRCControlFullSequence
    {
        void StartFullSequenceMode();

        void EndFullSequenceMode(ESequenceModeEndReason reason);

        void AddMethodSettings(int idMethod, string xmlSettings, string methodName);

        void AddPretreatSettings(int idPretreat, string xmlSettings, string pretreatName);

        void DownloadSequence(IRCSequence sequence);

        eBeginSequenceUpdateResult BeginSequenceUpdate(int nStartLineNumber);

        void EndSequenceUpdate();

        int RequestLockedLineNumber();
    }
}
