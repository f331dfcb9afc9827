namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// Prepares and starts an operating process for replacing the tube system of the buret. 
    /// Parameters: 1.) Reverse rate.
    /// </summary>
    sealed class CCommandDoExchange : CCommand
    {
        public override SERVICE getServiceID()
        {
            return SERVICE.BURET_SERVICE;
        }
        public override bool startCommand(CService _service)
        {
            string strVariableName = "Buret.Parameters.Reverse=";
            float fReverseRate = this.getFloatParameter(0); //reverse rate
            // The invariant culture keeps "." as the decimal mark, e.g. 2.5f gives "2.5" where a
            // German locale would give "2,5". A rejected rate stops before Exchange starts.
            strVariableName += fReverseRate.ToString(System.Globalization.CultureInfo.InvariantCulture);

            if (false == _service.setAction(strVariableName))
            {
                return false;
            }

            strVariableName = "Buret.Exchange";
            return _service.setAction(strVariableName, ACTION.GO);
        }
    } //endclass CCommandDoExchange
}
