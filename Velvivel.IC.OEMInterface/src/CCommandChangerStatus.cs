/*
 * Reads the changer status word, parses it with CUtility.StateFromInt and turns its global and
 * sequence parts into a status number from 23 to 27. A failed read gives 26 and false.
 */
namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// Retrieves the status of the changer assembly
    /// </summary>
    sealed class CCommandChangerStatus : CCommand
    {
        public override SERVICE getServiceID()
        {
            return SERVICE.CHANGER_SERVICE;
        }

        public override bool startCommand(CService _service, ref int _iStatus)
        {
            string strVariableName = "Changer.Info.Status";
            int iChangerStatus = 0;

            bool bRetrievedValue = _service.getValue(strVariableName, ref iChangerStatus);

            if (bRetrievedValue == true)
            {
                CStatus status;
                CUtility.StateFromInt(iChangerStatus.ToString(), out status);

                // Global 1 and global 3 decide the result regardless of sequence. Under global 2,
                // sequences 1 and 2 both give 24 and sequence 3 gives 27. Any other combination,
                // such as global 2 with sequence 4, leaves _iStatus unchanged but still returns
                // true.
                if (status.global == 1)
                {
                    _iStatus = 23;
                }
                if (status.global == 2 && status.sequence == 1)
                {
                    _iStatus = 24;
                }
                if (status.global == 2 && status.sequence == 2)
                {
                    _iStatus = 24;
                }
                if (status.global == 2 && status.sequence == 3)
                {
                    _iStatus = 27;
                }
                if (status.global == 3)
                {
                    _iStatus = 25;
                }
                return true;
            }
            else
            {
                _iStatus = 26;
                return false;
            }
        }
    }
}
