/*
 * Reports a device statement's identity and kind: the name accessors give empty strings, the index
 * gives 0, and getStmtType gives THERMOSTAT_MEASURE whatever parameters were passed to it before.
 */
using System;
using Velvivel.IC.Method;
using Velvivel.IC.Control;


namespace Velvivel.IC.Control.VADetector.Components
{
    public class DBDeviceStmtModel
    {

        public void setDevParam(DevModelIF devModel)
        {
        }

        public void testParameters(MethodModelIF methodModel, Boolean isManualCheck, VarsIF vars)
        {
        }

        public string getModuleName()
        {
            return string.Empty;
        }

        public string getDevAliasName()
        {
            return string.Empty;
        }

        public int getModuleIndex()
        {
            return 0;
        }

        public StmtType getStmtType()
        {
            return Components.DBDeviceStmtModel.StmtType.THERMOSTAT_MEASURE;
        }

        /// <summary>
        /// These are the kinds of statement a device model can stand for; getStmtType picks the
        /// first one, THERMOSTAT_MEASURE.
        /// </summary>
        public enum StmtType
        {
            THERMOSTAT_MEASURE,
            PCRHEATER_MEASTEMP,
            MODULE_SINGLESINGLE,
            MODULE_SINGLEMULTI,
            MODULE_MULTIMULTI
        }

    }
}
