/*
 * Reads the buret's current cock position straight into the caller's ref integer and returns
 * whether the read succeeded. No mapping or range check is applied.
 */
namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// Retrieves the actual cock position.
    /// </summary>
    sealed class CCommandCockPos : CCommand
    {
        public override SERVICE getServiceID()
        {
            return SERVICE.BURET_SERVICE;
        }

        public override bool startCommand(CService _service, ref int iPosition)
        {
            string strVariableName = "Buret.Info.MeasVal.CockPos";
            return _service.getValue(strVariableName, ref iPosition);
        }
    }
}
