using System;

namespace MelviRix.Math
{
    /// <summary>
    /// Kinds of function parameters
    /// </summary>
    public enum ParamTypes
    {
        /// <summary>
        /// A value, written as any expression
        /// </summary>
        VALUE,

        /// <summary>
        /// A tag, written as its index
        /// </summary>
        TAG,
    }

    /// <summary>
    /// Parameter of a function
    /// </summary>
    public class Parameter
    {
        /// <summary>
        /// Name of parameter
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Value text of parameter, edited in the parameter grid
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Comment
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// Kind of parameter
        /// </summary>
        public ParamTypes Type { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">Name</param>
        /// <param name="comment">Comment</param>
        /// <param name="type">Kind of parameter, default value is VALUE</param>
        public Parameter(string name, string comment, ParamTypes type = ParamTypes.VALUE)
        {
            // The value starts empty until the user fills it in the parameter grid.
            Name = name;
            Value = "";
            Comment = comment;
            Type = type;
        }
    }
}
