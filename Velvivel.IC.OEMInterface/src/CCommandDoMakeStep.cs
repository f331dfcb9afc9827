/*
 * Configures and starts one controlled dosing step. It writes direction, volume, forward rate and
 * reverse rate to the buret, then sends GO. Each write must succeed before the next one runs, so a
 * failure returns false with the earlier writes already applied.
 */
namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// Prepares and starts an operating process for generating a controlled dosing step._parameters:
    /// 1.) Direction (fw or rv); 2.) Volume in ml; 3.) Delivering rate; 4.) Return rate
    /// </summary>
    sealed class CCommandDoMakeStep : CCommand
    {
        public override SERVICE getServiceID()
        {
            return SERVICE.BURET_SERVICE;
        }
	
        public override bool startCommand( CService _service )
		{
            string strVariableName;
            
            //direction
            Direction direction = (Direction)getIntParameter(0); 
            // Only Direction.Forward gives "fw"; every other value of integer parameter 0 gives
            // "rv".
            string strDirectionName = direction == Direction.Forward ? 
                "fw" : "rv";

            strVariableName = "Buret.Parameters.Direction=";
            strVariableName += strDirectionName;
            if (false == _service.setAction(strVariableName))
            {
                return false;
            }

            strVariableName = "Buret.MakeStep.Volume=";
            // Float parameters are stored apart from integer ones, so float index 0 here is the
            // volume, while integer index 0 above is the direction.
            float fVolume = this.getFloatParameter(0); //volume
            // The invariant culture keeps a point as the decimal separator, so 0.5 becomes
            // "Buret.MakeStep.Volume=0.5" rather than "0,5" under a German culture.
            strVariableName += fVolume.ToString(System.Globalization.CultureInfo.InvariantCulture);

            if (false == _service.setAction(strVariableName))
            {
                return false;
            }

            //delivery rate
            strVariableName = "Buret.Parameters.Forward=";
            float fForwardRate = this.getFloatParameter(1); //rate
            strVariableName += fForwardRate.ToString(System.Globalization.CultureInfo.InvariantCulture);

            if (false == _service.setAction(strVariableName))
            {
                return false;
            }

            //return rate 
            strVariableName = "Buret.Parameters.Reverse=";
            float fReverseRate = this.getFloatParameter(2); //rate
            strVariableName += fReverseRate.ToString(System.Globalization.CultureInfo.InvariantCulture);

            if (false == _service.setAction(strVariableName))
            {
                return false;
            }

            strVariableName = "Buret.MakeStep";
            return _service.setAction(strVariableName, ACTION.GO);
		}
    } //endclass CCommandDoMakeStep
}
