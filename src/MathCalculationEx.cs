using System;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace MelviRix.Math
{
    /// <summary>
    /// Math calculator: the catalog of functions and the check of expressions
    /// </summary>
    public class MathCalculationEx
    {
        /// <summary>
        /// Item named when the expression stops too early
        /// </summary>
        private const string EndOfExpression = "end of expression";

        /// <summary>
        /// Items of an expression: numbers, names, quoted texts and single signs
        /// </summary>
        private static readonly Regex TokenPattern = new Regex("[0-9.]+|[A-Za-z_][A-Za-z0-9_]*|\"[^\"]*\"?|\\S");

        /// <summary>
        /// Functions that an expression can call
        /// </summary>
        public List<IFunction> FunctionList { get; private set; }

        /// <summary>
        /// Items of the expression being checked
        /// </summary>
        private List<string> tokens;

        /// <summary>
        /// Index of the next item to read
        /// </summary>
        private int position;

        /// <summary>
        /// Whether the expression being checked reads channel data
        /// </summary>
        private bool readsChannel;

        /// <summary>
        /// Constructor
        /// </summary>
        public MathCalculationEx()
        {
            FunctionList = new List<IFunction>()
            {
                new MathFunction("abs", "Math/Basic", "Absolute value of x.", new Parameter("x", "Value")),
                new MathFunction("sqrt", "Math/Basic", "Square root of x.", new Parameter("x", "Value, not negative")),
                new MathFunction("pow", "Math/Basic", "x raised to the power of y.", new Parameter("x", "Base"), new Parameter("y", "Exponent")),
                new MathFunction("sin", "Math/Trigonometric", "Sine of x.", new Parameter("x", "Angle in radians")),
                new MathFunction("cos", "Math/Trigonometric", "Cosine of x.", new Parameter("x", "Angle in radians")),
                new MathFunction("avg", "Channel", "Average of a tag over the calculation range.", new Parameter("tag", "Tag index", ParamTypes.TAG)),
                new MathFunction("max", "Channel", "Maximum of a tag over the calculation range.", new Parameter("tag", "Tag index", ParamTypes.TAG)),
                new MathFunction("min", "Channel", "Minimum of a tag over the calculation range.", new Parameter("tag", "Tag index", ParamTypes.TAG)),
            };
        }

        /// <summary>
        /// Check whether an expression is valid
        /// </summary>
        /// <param name="expression">Expression text</param>
        /// <param name="message">The first item that does not fit, empty if valid</param>
        /// <param name="usesChannel">Whether the expression reads channel data</param>
        /// <param name="value">Value of an expression of plain numbers, otherwise null</param>
        /// <returns>True if it's a valid expression, otherwise false</returns>
        public bool ValidMathExpression(string expression, out string message, out bool usesChannel, out object value)
        {
            message = "";
            value = null;
            tokens = TokenPattern.Matches(expression).Cast<Match>().Select(m => m.Value).ToList();
            position = 0;
            readsChannel = false;
            try
            {
                double? result = ParseSum();
                if (position < tokens.Count)
                {
                    throw new FormatException(tokens[position]);
                }
                value = result;
            }
            catch (FormatException ex)
            {
                // The message of the exception names the item that does not fit.
                message = ex.Message;
            }
            usesChannel = readsChannel;
            return message.Length == 0;
        }

        /// <summary>
        /// Parse terms joined by + and -
        /// </summary>
        /// <returns>Value, null if it depends on data</returns>
        private double? ParseSum()
        {
            double? value = ParseProduct();
            while (Peek() == "+" || Peek() == "-")
            {
                string sign = tokens[position++];
                double? right = ParseProduct();
                value = sign == "+" ? value + right : value - right;
            }
            return value;
        }

        /// <summary>
        /// Parse factors joined by * and /
        /// </summary>
        /// <returns>Value, null if it depends on data</returns>
        private double? ParseProduct()
        {
            double? value = ParseFactor();
            while (Peek() == "*" || Peek() == "/")
            {
                string sign = tokens[position++];
                double? right = ParseFactor();
                value = sign == "*" ? value * right : value / right;
            }
            return value;
        }

        /// <summary>
        /// Parse a factor: a number, a bracket, a channel, a constant, a tag or a function call,
        /// with any unary minus before it
        /// </summary>
        /// <returns>Value, null if it depends on data</returns>
        private double? ParseFactor()
        {
            string token = Next();
            double number;
            if (token == "-")
            {
                return -ParseFactor();
            }
            if (token == "(")
            {
                double? value = ParseSum();
                Expect(")");
                return value;
            }
            if (char.IsDigit(token[0]) || token[0] == '.')
            {
                if (!double.TryParse(token, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out number))
                {
                    throw new FormatException(token);
                }
                return number;
            }
            if (Regex.IsMatch(token, "^[AC][0-9]+$"))
            {
                readsChannel = true;
                return null;
            }
            if (Regex.IsMatch(token, "^K[0-9]+$"))
            {
                return null;
            }
            if (token == "tag")
            {
                // tag("TagNo") refers to a tag by its number.
                Expect("(");
                string tagNo = Next();
                if (tagNo[0] != '"')
                {
                    throw new FormatException(tagNo);
                }
                if (tagNo.Length < 2 || tagNo[tagNo.Length - 1] != '"')
                {
                    throw new FormatException(EndOfExpression);
                }
                Expect(")");
                readsChannel = true;
                return null;
            }
            IFunction func = FunctionList.FirstOrDefault(f => f.Name == token);
            if (func == null)
            {
                throw new FormatException(token);
            }
            ParseCall(func);
            return null;
        }

        /// <summary>
        /// Parse the arguments of a function call, after its name
        /// </summary>
        /// <param name="func">The called function</param>
        private void ParseCall(IFunction func)
        {
            Expect("(");
            int count = 0;
            if (Peek() != ")")
            {
                do
                {
                    // The argument of a TAG parameter is the tag index, a whole number.
                    if (count < func.Variables.Count && func.Variables[count].Type == ParamTypes.TAG)
                    {
                        string index = Next();
                        int tagIndex;
                        if (!int.TryParse(index, NumberStyles.None, CultureInfo.InvariantCulture, out tagIndex))
                        {
                            throw new FormatException(index);
                        }
                        readsChannel = true;
                    }
                    else
                    {
                        ParseSum();
                    }
                    count++;
                }
                while (Accept(","));
            }
            Expect(")");
            if (count != func.Variables.Count)
            {
                throw new FormatException(string.Format("{0} with {1} argument(s)", func.Name, count));
            }
        }

        /// <summary>
        /// Look at the next item without reading it
        /// </summary>
        /// <returns>The next item, null at the end</returns>
        private string Peek()
        {
            return position < tokens.Count ? tokens[position] : null;
        }

        /// <summary>
        /// Read the next item
        /// </summary>
        /// <returns>The next item</returns>
        private string Next()
        {
            if (position >= tokens.Count)
            {
                throw new FormatException(EndOfExpression);
            }
            return tokens[position++];
        }

        /// <summary>
        /// Read the next item, which must be the expected one
        /// </summary>
        /// <param name="expected">The expected item</param>
        private void Expect(string expected)
        {
            string token = Next();
            if (token != expected)
            {
                throw new FormatException(token);
            }
        }

        /// <summary>
        /// Read the next item if it is the given one
        /// </summary>
        /// <param name="item">The item</param>
        /// <returns>True if it was read</returns>
        private bool Accept(string item)
        {
            bool accepted = Peek() == item;
            if (accepted)
            {
                position++;
            }
            return accepted;
        }
    }
}
