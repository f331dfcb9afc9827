namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// Result codes of the measuring status command (CCommandMeasStatus), handed back as int.
    /// </summary>
    internal enum SCF2_RESULT : int
    {
        SCF2_RESULT_CHECK_COMMAND_STATUS_FAIL,
        SCF2_RESULT_CHECK_COMMAND_STATUS_NOT_EXECUTED,
        SCF2_RESULT_CHECK_COMMAND_STATUS_RUNNING,
        SCF2_RESULT_CHECK_COMMAND_STATUS_MEAS_FINISH,
        SCF2_RESULT_CHECK_COMMAND_STATUS_FINISHED,
    }
}
