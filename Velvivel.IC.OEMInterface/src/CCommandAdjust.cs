/*
 * Sets the buret dosing direction and then starts the adjust action. The GO is sent only if the
 * direction write succeeds.
 */
namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// Prepares and starts the adjusting
    /// </summary>
    sealed class CCommandAdjust : CCommand
    {
        public override SERVICE getServiceID()
        {
            return SERVICE.BURET_SERVICE;
        }
        public override bool startCommand(CService _service)
        {
            int adjustDirection = this.getIntParameter(0); //direction
            // Only 0 selects "fw"; any other value, such as 1 or -1, selects "rv".
            string strDirectionName = adjustDirection == 0 ? "fw" : "rv";

            string strVariableName = "Buret.Parameters.Direction=";
            strVariableName += strDirectionName;
            if (_service.setAction(strVariableName) == false)
            {
                return false;
            }
            strVariableName = "Buret.Adjust";
            return _service.setAction(strVariableName, ACTION.GO);
        }
    }
}
