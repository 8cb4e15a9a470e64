using System;
using System.Collections.Generic;

namespace MelviRix.Math
{
    /// <summary>
    /// Function that an expression can call
    /// </summary>
    public interface IFunction
    {
        /// <summary>
        /// Name of function, as written in an expression
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Menu category, levels split by '/'
        /// </summary>
        string Category { get; }

        /// <summary>
        /// Interface text such as "pow(x, y)"
        /// </summary>
        string InterfaceDesc { get; }

        /// <summary>
        /// Description of function
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Parameters of function
        /// </summary>
        List<Parameter> Variables { get; }

        /// <summary>
        /// Write the call of the function with the current values of its parameters
        /// </summary>
        /// <returns>Call text such as "pow(2,3)"</returns>
        string CompositeFunction();
    }
}
