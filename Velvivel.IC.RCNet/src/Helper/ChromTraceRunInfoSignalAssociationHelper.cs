/*
 * Holds a chromatogram run's signal association number. A shared instance with value -1 is built
 * once in the static constructor and exposed as SingleInjectionAssociation. That instance is of
 * the private nested type that implements IPreventWriteAccess. Setting its value throws
 * RCFatalException wrapping ReadOnlyException, while ordinary instances accept any value.
 */
using System.Data;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.Types;

namespace Velvivel.IC.RCNet.Helper
{
    internal partial class ChromTraceRunInfoSignalAssociationHelper : IRCChromTraceRunInfoSignalAssociation
    {
        private static readonly IRCChromTraceRunInfoSignalAssociation singleInjectionAssociation;
        private int signalAssociation;

        static ChromTraceRunInfoSignalAssociationHelper()
        {
            singleInjectionAssociation = new ChromTraceRunInfoSignalAssociationHelperReadonly(-1);
        }

        public ChromTraceRunInfoSignalAssociationHelper(int signalAssociation)
        {
            this.signalAssociation = signalAssociation;
        }

        public static IRCChromTraceRunInfoSignalAssociation SingleInjectionAssociation
        {
            get
            {
                return ChromTraceRunInfoSignalAssociationHelper.singleInjectionAssociation;
            }
        }

        public virtual int SignalAssociation
        {
            get
            {
                return this.signalAssociation;
            }
            set
            {
                // The runtime type check, rather than an override, makes any subclass that carries
                // the marker interface read-only.
                if (this is IPreventWriteAccess)
                {
                    throw new RCFatalException(new ReadOnlyException("programming error. SignalAssociation is marked readonly"));
                }
                this.signalAssociation = value;
            }
        }

        private class ChromTraceRunInfoSignalAssociationHelperReadonly : ChromTraceRunInfoSignalAssociationHelper, IPreventWriteAccess
        {
            public ChromTraceRunInfoSignalAssociationHelperReadonly(int signalAssociation)
                : base(signalAssociation)
            {
            }
        }
    }
}
