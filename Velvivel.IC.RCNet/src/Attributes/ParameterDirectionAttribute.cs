using System;

namespace Velvivel.IC.RCNet.Attributes
{
    /// <summary>
    /// Describes the direction of a parameter for a command.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false)]
    public class ParameterDirectionAttribute : System.Attribute
    {
        /// <summary>
        /// Parameter direction flags (can be combined).
        /// </summary>
        [Flags]
        public enum DirectionFlag
        {
            /// <summary>
            /// Values are powers of two so they can be OR-combined, e.g. In | Optional gives 9; the
            /// value 2 is unused.
            /// </summary>
            In = 1,
            Out = 4,
            Optional = 8
        }

        #region Constructors
        /// <summary>
        /// Creates a new parameter direction attribute.
        /// </summary>
        /// <param name="directionFlag">Direction flag.</param>
        public ParameterDirectionAttribute(DirectionFlag directionFlag)
        {
            Direction = directionFlag;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Direction flag.
        /// </summary>
        public DirectionFlag Direction { get; private set; }
        #endregion
    }
}
