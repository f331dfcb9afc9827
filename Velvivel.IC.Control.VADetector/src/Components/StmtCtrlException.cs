/*
 * Exception carrying a statement-control failure: a type from the Type enum, a prerun flag,
 * optional key/value parameters and, for controller errors, a DevErrorInfo. Parameters are added
 * through putParam, which returns the exception so that calls can be chained, and are read back by
 * key. toString builds a text that shows the device error details when the type is CTRL_ERROR and
 * a device error is present. Otherwise it lists the stored parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace  Velvivel.IC.Control.VADetector.Components
{

	[Serializable]
	public class StmtCtrlException : Exception
    {

        /// <summary>
        /// Parameter-Keys die für den DevError gebraucht werden
        /// </summary>
        public enum ParamKey
        {
            /// <summary>
            /// Parameter names for device error texts; putParam and getParam take ParamKeyIF keys
            /// instead of this enum.
            /// </summary>
            DEVICE_NAME, DEVICE_ALIAS_NAME, DEVICE_TYPE, SUBDEV_NAME, SUBDEV_INDEX,
            STMT_ID, TAB_NAME, FORMULA_STRING, FORMULA_LABEL,
            FORMULA_RESULT, FORMULA_ERROR_POSITION, MISSING_VAR_NAME,
            VALUE_LOLIM, VALUE_UPLIM, TMFVALUE, VALUE_STEP,
            MINLENGTH, MAXLENGTH, MAXDECIMALS, ANALYSIS_NAME,
            SOLUTION_NAME, ADC_INDEX, DOS_INDEX, MPV_INDEX,
            STIR_INDEX, FIELD_NAME, SUBROUTINE_NAME, SENSOR_NAME,
            PORT_NO, SMPLDATA_NAME, VALUE_1, VALUE_2
        };

        /// <summary>
        /// Typen, die bisher implementiert sind
        /// </summary>
        public enum Type
        {
            /// <summary>
            /// NO_EXECPTION is the first member, so it is the default value of Type.
            /// </summary>
            NO_EXECPTION,
            UNDEFINED,
            NOTEXT,
            DEVICE_NOT_FOUND,
            DEVICE_OCCUPIED,
            WRONG_DEVICE_TYPE,
            LIVE_COMM_LOST,
            INVALIDPARAMETER,
            DEVICE_NOT_OK,
            DEVICE_MODNOTFOUND,
            MODUL_OCCUPIED,
            MODUL_OCCUPIED_CONTINUE,
            MEASINPUT_OCCUPIED,
            DOSDEV_OCCUPIED,
            LIVEREMOTE,
            /// <summary>
            /// CTRL_ERROR is the type set by the DevErrorInfo constructor, and it is the only type
            /// for which toString prints device error details.
            /// </summary>
            CTRL_ERROR,
            ILLEGAL_FORMULA_TYPE,
            ILLEGAL_FORMULA_RANGE_TAB,
            ILLEGAL_FORMULA_RANGE,
            FORMTEXTFIELD_SYNTAX_ERROR,
            FORMTEXTFIELD_VARIABLE_MISSING,
            VALUEOUTOFRANGE,
            VALUSTEP,
            NONUMBER,
            TOO_LESS_CHAR,
            VALUETOOLONG,
            NOENTRY,
            DECIMALPLACES,
            SOLMISSING_DOS,
            SOLNOTFOUND_DOS,
            SOLNOTFOUND_MAN,
            SOLMISSING_CONFIG,
            SOL_OCCUPIED,
            LIVEDOSUNIT,
            LIVE_DOSDEV_NOTFOUND,
            LIVE_MEASINPUT_NOTFOUND,
            LIVE_REMOTE_NOTFOUND,
            LIVE_STIRRER_NOTFOUND,
            LIVE_DETECTOR_NOTFOUND,
            LIVE_PORTDEV_NOTFOUND,
            LIVEDOSUNIT_MANCTLMETH,
            WRONG_CYLINDER_VOL,
            WRONGDOSDEV,
            CALIBRATION_BREAK,
            CALIBRATION_ABORT,
            CALIBINCOMPLETE,
            CALIBINVALID,
            SENSOR_OCCUPIED,
            DEVICE_RELEASED_NOOP,
            MODULE_RELEASED_NOOP,
            DEVICE_RELEASED_INOP,
            MODULE_RELEASED_INOP,
            WRONG_GAS_FEED_ASSIGN,
            WRONG_ELUENTPARAMETERS,
            LEVELSENSOR_RESPONDED
        }

        private readonly Type stmtCtrlExceptionType;
        private readonly bool preRun;

        /// <summary>
        /// Parameter values by key, created empty in both constructors, so getParam and putParam
        /// never meet a null dictionary.
        /// </summary>
        private readonly Dictionary<ParamKeyIF, string> vparams;
        /// <summary>
        /// Set only by the DevErrorInfo constructor, and null for exceptions built from a Type.
        /// </summary>
        private readonly DevErrorInfo devError;

        /// <param name="ctrlExceptionType">the exception-type</param>
        public StmtCtrlException(Type ctrlExceptionType, bool preRun)
        {
            // devError stays null on this path, so toString lists parameters even when the type
            // passed is CTRL_ERROR.
            this.stmtCtrlExceptionType = ctrlExceptionType;
            this.vparams = new Dictionary<ParamKeyIF, string>();
            this.preRun = preRun;
        }

        public StmtCtrlException(DevErrorInfo devError, bool preRun)
        {
            // The type is forced to CTRL_ERROR so that toString reports the device error details.
            this.stmtCtrlExceptionType = Type.CTRL_ERROR;
            this.devError = devError;
            this.vparams = new Dictionary<ParamKeyIF, string>();
            this.preRun = preRun;
        }

        public DevErrorInfo getDevErrorInfo()
        {
            return devError;
        }

        /// <summary>
        /// returns the value of a parameter
        /// </summary>
        /// <param name="paramKey">the key of the parameter</param>
        public string getParam(ParamKeyIF paramKey)
        {
            // Dictionary indexer: a key that was never put throws KeyNotFoundException instead of
            // returning null.
            return vparams[paramKey];
        }


        /// <summary>
        /// returns the exception type
        /// </summary>
        ///  <returns>the exception type</returns>
        public Type getType()
        {
            return stmtCtrlExceptionType;
        }

        /// <summary>
        /// add a parameter
        /// </summary>
        /// <param name="paramKey">the key of the parameter</param>
        /// <param name="param">the value of the parameter</param>
        public StmtCtrlException putParam(ParamKeyIF paramKey, string param)
        {
            // Dictionary.Add: putting the same key twice throws ArgumentException instead of
            // overwriting. Returning this allows new StmtCtrlException(t, false).putParam(k1,
            // a).putParam(k2, b).
            vparams.Add(paramKey, param);
            return this;
        }

        /// <summary>
        /// Named toString, so it does not override Exception.ToString and must be called
        /// explicitly.
        /// </summary>
        public string toString()
        {
            StringBuilder infoStr = new StringBuilder();
            // A null devError falls through to the parameter list even when the type is
            // CTRL_ERROR.
            if (Type.CTRL_ERROR.Equals(getType()) && devError != null)
            {
                infoStr.Append(devError.getMessageTID());
                infoStr.Append(", CalcMsgListOnly: ").Append(devError.isCalcMsgListOnly());
                infoStr.Append(", RunMsgListOnly: ").Append(devError.isRunMsgListOnly());
                // Parameters are numbered from 1, so TID parameters a and b give ", Param %1 = a,
                // Param %2 = b".
                int index = 0;
                foreach (string param in devError.getTidParameter())
                {
                    index++;
                    infoStr.Append(", Param %")
                           .Append(index)
                           .Append(" = ")
                           .Append(param);
                }
            }
            else
            {
                // Each entry is written as "key: value, ", so the text ends with a comma and a
                // space when parameters exist; order follows dictionary enumeration.
                foreach (ParamKeyIF key in vparams.Keys)
                {
                    infoStr.Append(key)
                            .Append(": ")
                            .Append(getParam(key))
                            .Append(", ");
                }
            }

            // Example: type NOTEXT, preRun false and no parameters give "StmtCtrlException_Type:
            // NOTEXT, isPreRun: False, ".
            return "StmtCtrlException_Type: "
                    + getType().ToString()

                    + ", isPreRun: "
                    + isPreRun()
                    + ", "
                    + infoStr;
        }

        /// <summary>
        /// Gets a flag indicating if this exception is released on stmt cuntrol prerun phase.
        /// </summary>
        /// <returns>A boolean if the exception is released on stmt cuntrol prerun phase</returns>
        public bool isPreRun()
        {
            return preRun;
        }

        /// <summary>
        /// Always returns false.
        /// Might be overridden by subclasses if needed.
        /// </summary>
        public bool isDevException()
        {
            return false;
        }
    }
}
