/*
 * Sends the changer to position 1 by writing a move type and a target position, then issuing GO on
 * the move action. It takes no parameters.
 */
using System;

namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// Prepares and starts an inventory movement for the column and stirring position.
    /// </summary>
    sealed class CCommandInitPos : CCommand
    {
        public override SERVICE getServiceID()
        {
            return SERVICE.CHANGER_SERVICE;
        }
        public override bool startCommand(CService _service)
        {
            // The move type is written before the position, and a failed write returns false
            // before any later step runs.
            string strVariableName = "Changer.Assembly.Move.Type=pos";
            if (_service.setAction(strVariableName) == false)
            {
                return false;
            }
            strVariableName = "Changer.Assembly.Move.Position=1";
            if (_service.setAction(strVariableName) == false)
            {
                return false;
            }
            strVariableName = "Changer.Assembly.Move";
            return _service.setAction(strVariableName, ACTION.GO);
        }
    }
}
