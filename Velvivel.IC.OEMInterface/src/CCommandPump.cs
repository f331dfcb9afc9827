/*
 * Switches a pair of changer pumps ON or OFF through the changer service by writing state settings
 * with CService.setAction. Integer parameter 0 picks the pair and parameter 1 is a bit mask. Every
 * call writes an explicit ON or OFF for both pumps of the chosen pair, so a cleared bit turns a
 * pump off rather than leaving it as it was.
 */
namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// Pump-Command is a sub class of CCommand
    /// </summary>
    internal sealed class CCommandPump : CCommand
    {
        /// <summary>
        /// The Service ID
        /// </summary>
        /// <returns></returns>
        public override SERVICE getServiceID()
        {
            return (SERVICE.CHANGER_SERVICE);
        }

        /// <summary>
        /// Command start (for special pump command)
        /// </summary>
        /// <param name="_service">The service to use</param>
        /// <returns>The result of operation</returns>
        public override bool startCommand(CService _service)
        {
            string strAction;
            // A pump number of zero selects pumps 0 and 1; any other value, negatives included,
            // selects pumps 2 and 3.
            int iPumpNo = getIntParameter(0);
            // Only bits 0 and 1 of the mask are tested, and higher bits have no effect. Example:
            // number 1 with mask 2 writes pumps.2 OFF, then pumps.3 ON.
            int iPumpMask = getIntParameter(1);
            if (iPumpNo == 0)
            {
                if ((iPumpMask & 1) != 0)
                {
                    // enable the first pump
                    strAction = "changer.assembly.pumps.0.state=ON";
                    // Each write is checked at once. On a failure the method returns false and the
                    // second pump of the pair is not written, while the first write stays in
                    // effect.
                    if (false == _service.setAction(strAction))
                        return (false);
                }
                else
                {
                    strAction = "changer.assembly.pumps.0.state=OFF";
                    if (false == _service.setAction(strAction))
                        return (false);
                }

                if ((iPumpMask & 2) != 0)
                {
                    // enable the second pump
                    strAction = "changer.assembly.pumps.1.state=ON";
                    if (false == _service.setAction(strAction))
                        return (false);
                }
                else
                {
                    strAction = "changer.assembly.pumps.1.state=OFF";
                    if (false == _service.setAction(strAction))
                        return (false);
                }
            }
            else
            {
                if ((iPumpMask & 1) != 0)
                {
                    // enable the third pump
                    strAction = "changer.assembly.pumps.2.state=ON";
                    if (false == _service.setAction(strAction))
                        return (false);
                }
                else
                {
                    strAction = "changer.assembly.pumps.2.state=OFF";
                    if (false == _service.setAction(strAction))
                        return (false);
                }

                if ((iPumpMask & 2) != 0)
                {
                    // enable the fourth pump
                    strAction = "changer.assembly.pumps.3.state=ON";
                    if (false == _service.setAction(strAction))
                        return (false);
                }
                else
                {
                    strAction = "changer.assembly.pumps.3.state=OFF";
                    if (false == _service.setAction(strAction))
                        return (false);
                }
            }
            // Reached only after both writes of the pair succeeded.
            return (true);
        }
    }
}
