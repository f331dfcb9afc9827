/*
 * Writes three indexed emptying rates and an outlet number to the buret, then sends GO to the
 * empty action. Every write must succeed before the GO is sent.
 */
namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// Prepares and starts an operating process for emptying the liquid transmission system.
    /// </summary>
    sealed class CCommandEmpty : CCommand
    {
        public override SERVICE getServiceID()
        {
            return SERVICE.BURET_SERVICE;
        }

        public override bool startCommand(CService _service)
        {
            // Each rate name takes integer parameter i as its suffix and float parameter i as its
            // value, for i from 0 to 2. For example, integer 1 and float 10.5 give
            // "Buret.Empty.Rate1=10.5".
            string strVariableName = "Buret.Empty.Rate";
            int iStepIndex = getIntParameter(0);
            strVariableName += iStepIndex.ToString(System.Globalization.CultureInfo.InvariantCulture);
            strVariableName += "=";

            float _fRate1 = this.getFloatParameter(0);
            strVariableName += _fRate1.ToString(System.Globalization.CultureInfo.InvariantCulture);

            if (false == _service.setAction(strVariableName))
            {
                return false;
            }

            strVariableName = "Buret.Empty.Rate";
            int iStepIndex2 = getIntParameter(1);
            strVariableName += iStepIndex2.ToString(System.Globalization.CultureInfo.InvariantCulture);
            strVariableName += "=";

            float _fRate2 = this.getFloatParameter(1);
            strVariableName += _fRate2.ToString(System.Globalization.CultureInfo.InvariantCulture);

            if (false == _service.setAction(strVariableName))
            {
                return false;
            }

            strVariableName = "Buret.Empty.Rate";
            int iStepIndex3 = getIntParameter(2);
            strVariableName += iStepIndex3.ToString(System.Globalization.CultureInfo.InvariantCulture);
            strVariableName += "=";

            float _fRate3 = this.getFloatParameter(2);
            strVariableName += _fRate3.ToString(System.Globalization.CultureInfo.InvariantCulture);

            if (false == _service.setAction(strVariableName))
            {
                return false;
            }

            // The outlet number is the same integer parameter 1 that served as the second rate's
            // suffix, so changing that parameter changes both writes. For example, a value of 2
            // gives "Buret.Empty.Rate2=..." and "Buret.Empty.Outlet=2".
            int iValveNr = iStepIndex2;
            strVariableName = "Buret.Empty.Outlet=";
            strVariableName += iValveNr.ToString();

            if (false == _service.setAction(strVariableName))
            {
                return false;
            }

            strVariableName = "Buret.Empty";
            return _service.setAction(strVariableName, ACTION.GO);
        }
    }
}
