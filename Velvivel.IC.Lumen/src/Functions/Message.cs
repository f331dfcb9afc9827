using System;
using System.ComponentModel;

namespace Velvivel.IC.Lumen.Functions
{
#if OLDER_COMMAND_SET // older ActionType/WriteParameter (":A.A?*" commands); the built ones are ActionType.cs and WriteParameter.cs
    /// <summary>
    /// Each member's Description holds the command suffix appended to the node name; None has no
    /// Description and is only a default.
    /// </summary>
    enum ActionType
    {
        [Description(":A.A?*\r\n")]
        Get, //A

        [Description(":A.S?\r\n")]
        GetSpec,

        /// <summary>
        /// The trailing asterisk differs from Get only in the letter after the dot; the device
        /// tells get and set apart by it.
        /// </summary>
        [Description(":A.AS*\r\n")]
        Set, //S

        [Description(":A.X?*\r\n")]
        GetStatus,

        [Description(":A.A!$\r\n")]
        Use,
        [Description(":A.R!\r\n")]
        Reset,

        [Description(":A.A!F\r\n")]
        Store,

        [Description(":A.S!5\r\n")]
        Init,

        [Description(":A.A!L*\r\n")]
        Activate,

        None
    };

    enum WriteParameter
    {
        [Description("PARAMETERS")]
        PARAMETERS,
        [Description("PARAMETERS")]
        PARAMETERS_FROM_DEVICE,

        None
    }
#endif

    abstract class LumenMessage
    {
        protected LumenMessage()
        {

        }
        #region Members

        string Node { get;  }
        ActionType Action { get; }

        #endregion

        #region Constructor

        protected LumenMessage(string node, ActionType action = ActionType.None)
        {
            this.Action = action;
            this.Node = node;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Every command ends with CRLF in addition to the CRLF already inside the Description
        /// text.
        /// </summary>
        public override string ToString()
        {
            return Node + Action.Description() + "\r\n"; 
        }

        internal string ToString(ActionType action)
        {
            return Node + action.Description() + "\r\n";
        }

        /// <summary>
        /// Invariant culture keeps the decimal point a dot on any locale; values are sent quoted
        /// with three decimals, e.g. 1.5 becomes "1.500".
        /// </summary>
        internal string ToString(double value)
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}\"{1:#0.000}\"{2}\r\n", Node, value, Action.Description());
        }

        internal string ToString(WriteParameter writeParameter)
        {
            return Node + "\"" +writeParameter.Description() + "\"" + Action.Description() + "\r\n"; 
        }

        /// <summary>
        /// Integer form uses the current culture, unlike the double overload.
        /// </summary>
        internal string ToString(int value)
        {
            return string.Format("{0}\"{1}\"{2}\r\n",Node,value, Action.Description());
        }
        #endregion
    }
}
