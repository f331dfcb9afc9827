/*
 * Switches a pair of changer valves ON or OFF through the changer service by writing valve state
 * settings with CService.setAction. Integer parameter 0 selects valves 0 and 1 when it is zero,
 * and valves 2 and 3 otherwise. Parameter 1 is a mask whose bit 0 governs the lower valve of the
 * pair and bit 1 the upper one.
 */
namespace Velvivel.IC.OEMInterface.SourceFiles
{
    /// <summary>
    /// valve-Command is a sub class of CCommand
    /// </summary>
    internal class CCommandValve : CCommand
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
        /// Command start (for special valve command)
        /// </summary>
        /// <param name="_service">The service to use</param>
        /// <returns>The result of operation</returns>
        public override bool startCommand(CService _service)
        {
            string strAction;
            // Any nonzero valve number, negatives included, selects the second pair.
            int iValveNo = getIntParameter(0);
            int iValveMask = getIntParameter(1);
            if (iValveNo == 0)
            {
                // Both valves of the pair are always written, ON for a set bit and OFF for a clear
                // one, and bits above bit 1 are ignored. Example: number 0 with mask 1 writes
                // valve.0 ON, then valve.1 OFF.
                if ((iValveMask & 1) != 0)
                {
                    // enable the first valve
                    strAction = "changer.assembly.valve.0.state=ON";
                    // A failed write returns false at once, so the second valve of the pair is not
                    // written while the first write has already been sent.
                    if (false == _service.setAction(strAction))
                        return (false);
                }
                else
                {
                    strAction = "changer.assembly.valve.0.state=OFF";
                    if (false == _service.setAction(strAction))
                        return (false);
                }

                if ((iValveMask & 2) != 0)
                {
                    // enable the second valve
                    strAction = "changer.assembly.valve.1.state=ON";
                    if (false == _service.setAction(strAction))
                        return (false);
                }
                else
                {
                    strAction = "changer.assembly.valve.1.state=OFF";
                    if (false == _service.setAction(strAction))
                        return (false);
                }
            }
            else
            {
                if ((iValveMask & 1) != 0)
                {
                    // enable the third valve
                    strAction = "changer.assembly.valve.2.state=ON";
                    if (false == _service.setAction(strAction))
                        return (false);
                }
                else
                {
                    strAction = "changer.assembly.valve.2.state=OFF";
                    if (false == _service.setAction(strAction))
                        return (false);
                }

                if ((iValveMask & 2) != 0)
                {
                    // enable the fourth valve
                    strAction = "changer.assembly.valve.3.state=ON";
                    if (false == _service.setAction(strAction))
                        return (false);
                }
                else
                {
                    strAction = "changer.assembly.valve.3.state=OFF";
                    if (false == _service.setAction(strAction))
                        return (false);
                }
            }
            // True only after both writes of the selected pair succeeded.
            return (true);
        }
    } // class CCommandValve
} // namespace Velvivel.IC.OEMInterface.SourceFiles
