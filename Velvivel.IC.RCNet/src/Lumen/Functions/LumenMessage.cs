/*
 * Base for device command messages. Each instance pairs a node path with an action, and the
 * ToString overloads render the node, an optional quoted argument and the action's description
 * text, ending with Environment.NewLine.
 */
using System;
using System.Globalization;

namespace Velvivel.IC.RCNet.Lumen.Functions
{
    abstract class LumenMessage
    {
        protected LumenMessage()
        {

        }

        protected LumenMessage(string node, ActionType action = ActionType.None)
        {
            Action = action;
            Node = node;
        }

        private string Node { get; }

        private ActionType Action { get; }

        public override string ToString()
        {
            return Node + Action.Description() + Environment.NewLine;
        }

        /// <summary>
        /// Uses the passed action instead of the stored one, so one node can be sent with different
        /// actions.
        /// </summary>
        internal string ToString(ActionType action)
        {
            return Node + action.Description() + Environment.NewLine;
        }

        /// <summary>
        /// Invariant culture with #0.000 always gives a period and at least three decimals, so 1.5
        /// renders as "1.500" between the node and the action text.
        /// </summary>
        internal string ToString(double value)
        {

            return string.Format(CultureInfo.InvariantCulture,
                "{0}\"{1:#0.000}\"{2}" + Environment.NewLine, Node, value, Action.Description());
        }

        internal string ToString(WriteParameter writeParameter)
        {
            return Node + "\"" + writeParameter.Description() + "\"" +
                    Action.Description() + Environment.NewLine;
        }

        internal string ToString(int value)
        {
            return string.Format("{0}\"{1}\"{2}" + Environment.NewLine
                , Node, value, Action.Description());
        }
    }
}
