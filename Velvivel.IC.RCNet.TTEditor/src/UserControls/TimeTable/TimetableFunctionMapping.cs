using System;


namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable
{
    /// <summary>
    /// Class for mapping timetable entries 
    /// </summary>
    public class TimetableFunctionMapping
    {
        public Type FunctionType
        {
            get;
        }
        /// <summary>
        /// FunctionEditor is null until it is assigned after construction. It is the only mutable
        /// property.
        /// </summary>
        public Type FunctionEditor
        {
            get; set;
        }
        public string FunctionCaption
        {
            get;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TimetableFunctionMapping"/> class.
        /// </summary>
        /// <param name="functionType">Type of the function.</param>
        /// <param name="functionCaption">The function caption.</param>
        public TimetableFunctionMapping(Type functionType, string functionCaption)
        {
            FunctionType = functionType;
            FunctionEditor = null;
            FunctionCaption = functionCaption;
        }
    }
}
