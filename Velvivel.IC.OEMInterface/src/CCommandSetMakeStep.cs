using System.Globalization;

namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// Set make step - Command is a sub class <see cref="Velvivel.IC.OEMInterface.SourceFiles.CCommand"/>
    /// </summary>
    internal class CCommandSetMakeStep : CCommand
    {
        /// <inheritdoc cref="Velvivel.IC.OEMInterface.SourceFiles.CCommand.getServiceID"/>
        public override SERVICE getServiceID()
        {
            return (SERVICE.SYSTEM);
        }

        /// <inheritdoc cref="Velvivel.IC.OEMInterface.SourceFiles.CCommand.startCommand(CService)"/>
        public override bool startCommand(CService _service)
        {
            string strAction = "Sys.Setup.WetParts.";
            int iDeviceNr = getIntParameter(-1);
            // The device number comes from parameter -1 and is formatted with the invariant
            // culture, so it goes into the property path as plain digits.
            strAction += iDeviceNr.ToString(CultureInfo.InvariantCulture);           //change int into string
            strAction += ".Flask.Cock=";                                             //add next part of string 
            int iStep = getIntParameter(0);                                          //get the step parameter
            strAction += iStep.ToString(CultureInfo.InvariantCulture);               //add next part of string
            // This is the same single Flask.Cock write as CCommandSetExchange. No GO is sent here.
            return (_service.setAction(strAction));                                  //call setAction with the string
                                                                                    //return the result from setAction
        }
    } // class CCommandSetMakeStep
} // namespace Velvivel.IC.OEMInterface.SourceFiles
