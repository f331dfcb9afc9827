namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// Prepares and starts an operating process for filling the buret. Parameters: 1.) Reverse rate.
    /// </summary>
    sealed class CCommandDoFill : CCommand
    {
        public override SERVICE getServiceID()
        {
            return SERVICE.BURET_SERVICE;
        }
        public override bool startCommand(CService _service)
        {
            string strVariableName = "Buret.Parameters.Reverse=";
            float fReversRate = this.getFloatParameter(0); //reverse rate
            // The invariant culture keeps "." as the decimal mark, e.g. 12.5f gives "12.5". A
            // rejected rate stops before Fill starts.
            strVariableName += fReversRate.ToString(System.Globalization.CultureInfo.InvariantCulture);

            if (false == _service.setAction(strVariableName))
            {
                return false;
            }

            strVariableName = "Buret.Fill";
            return _service.setAction(strVariableName, ACTION.GO);
        }
    } //endclass CCommandDoFill
}
