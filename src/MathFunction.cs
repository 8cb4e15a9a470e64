using System;
using System.Linq;
using System.Collections.Generic;

namespace MelviRix.Math
{
    /// <summary>
    /// Function of the calculator's catalog
    /// </summary>
    public class MathFunction : IFunction
    {
        /// <summary>
        /// Name of function, as written in an expression
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Menu category, levels split by '/'
        /// </summary>
        public string Category { get; private set; }

        /// <summary>
        /// Interface text such as "pow(x, y)"
        /// </summary>
        public string InterfaceDesc
        {
            get
            {
                return string.Format("{0}({1})", Name, string.Join(", ", Variables.Select(v => v.Name)));
            }
        }

        /// <summary>
        /// Description of function
        /// </summary>
        public string Description { get; private set; }

        /// <summary>
        /// Parameters of function
        /// </summary>
        public List<Parameter> Variables { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">Name</param>
        /// <param name="category">Menu category</param>
        /// <param name="description">Description</param>
        /// <param name="variables">Parameters</param>
        public MathFunction(string name, string category, string description, params Parameter[] variables)
        {
            Name = name;
            Category = category;
            Description = description;
            Variables = variables.ToList();
        }

        /// <summary>
        /// Write the call of the function with the current values of its parameters
        /// </summary>
        /// <returns>Call text such as "pow(2,3)"</returns>
        public string CompositeFunction()
        {
            return string.Format("{0}({1})", Name, string.Join(",", Variables.Select(v => v.Value)));
        }
    }
}
