/*
 * Reads the buret status word from the device and splits it with CUtility.StateFromInt into
 * global, sequence and code parts. Chosen combinations of these parts are then mapped to a small
 * status number in the ref argument. A failed read yields 21 and false.
 */
namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// Retrieves the status of the buret
    /// </summary>
    sealed class CCommandBuretStatus : CCommand
    {
        public override SERVICE getServiceID()
        {
            return SERVICE.BURET_SERVICE;
        }

        public override bool startCommand(CService _service, ref int _iStatus)
        {
            string strVariableName = "Buret.Info.Status";
            int iBuretStatus = 0;

            bool bRetrievedValue = _service.getValue(strVariableName, ref iBuretStatus);

            if (bRetrievedValue == true)
            {
                System.Diagnostics.Debug.Print("Buret.Info.Status = [" + iBuretStatus + "]");
                CStatus status;
                // The integer is passed as its decimal text. The parsed parts land in status, and
                // only global, sequence and code are used below.
                CUtility.StateFromInt(iBuretStatus.ToString(), out status);

                // The three checks exclude each other. A combination that none of them matches,
                // such as global 1 with sequence 2, leaves _iStatus as the caller passed it and
                // still returns true.
                if (status.global == 1 && status.sequence == 1)
                {
                    _iStatus = 0;
                }
                // Global 2 with sequence 3 maps codes 9 to 13 onto 1 to 5, and codes 15, 17, 18,
                // 19 and 20 onto 6 to 10. For example, code 10 gives 2, and an unlisted code such
                // as 14 gives 11.
                if (status.global == 2 && status.sequence == 3)
                {
                    switch (status.code)
                    {
                        case 9:
                            _iStatus = 1;
                            break;
                        case 10:
                            _iStatus = 2;
                            break;
                        case 11:
                            _iStatus = 3;
                            break;
                        case 12:
                            _iStatus = 4;
                            break;
                        case 13:
                            _iStatus = 5;
                            break;
                        case 15:
                            _iStatus = 6;
                            break;
                        case 17:
                            _iStatus = 7;
                            break;
                        case 18:
                            _iStatus = 8;
                            break;
                        case 19:
                            _iStatus = 9;
                            break;
                        case 20:
                            _iStatus = 10;
                            break;
                        default:
                            _iStatus = 11;
                            break;
                    }
                }
                // Global 3 with sequence 3 maps codes 9 to 13 onto 12 to 16, and codes 17 to 20
                // onto themselves. Code 15 has no case here, so it falls to the default and gives
                // 11, the same value as the unlisted codes above.
                if (status.global == 3 && status.sequence == 3)
                {
                    switch (status.code)
                    {
                        case 9:
                            _iStatus = 12;
                            break;
                        case 10:
                            _iStatus = 13;
                            break;
                        case 11:
                            _iStatus = 14;
                            break;
                        case 12:
                            _iStatus = 15;
                            break;
                        case 13:
                            _iStatus = 16;
                            break;
                        case 17:
                            _iStatus = 17;
                            break;
                        case 18:
                            _iStatus = 18;
                            break;
                        case 19:
                            _iStatus = 19;
                            break;
                        case 20:
                            _iStatus = 20;
                            break;
                        default:
                            _iStatus = 11;
                            break;
                    }
                }
                return true;
            }
            else
            {
                // A failed read is reported both by the return value and by status 21, which no
                // mapping path produces.
                _iStatus = 21;
                return false;
            }
        }
    }
}
