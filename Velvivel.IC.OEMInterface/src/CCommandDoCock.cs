/*
 * Switches the buret cock by first writing the target position from integer parameter 0 and then
 * sending GO to the cock action. A failed write stops before the GO.
 */
namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// Switches the cock actuator in another position. Parameters: 1.) Cock position.
    /// </summary>
    sealed class CCommandDoCock : CCommand
    {
        public override SERVICE getServiceID()
        {
            return SERVICE.BURET_SERVICE;
        }

        public override bool startCommand(CService _service)
        {
            string strVariableName = "Buret.Cock.Pos=";
            int iCockPosition = this.getIntParameter(0); //cock position
            // For example, parameter 2 yields "Buret.Cock.Pos=2". The position is not
            // range-checked here.
            strVariableName += iCockPosition.ToString(System.Globalization.CultureInfo.InvariantCulture);

            if (false == _service.setAction(strVariableName))
            {
                return false;
            }

            strVariableName = "Buret.Cock";
            return _service.setAction(strVariableName, ACTION.GO);
        }
    } //endclass CCommandDoCock
}
