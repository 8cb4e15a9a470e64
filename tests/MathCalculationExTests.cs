/*
 * Runs ValidMathExpression over valid and invalid expressions and checks the message, the channel
 * flag and the value it hands back. It also checks that a call written by CompositeFunction passes
 * the same check.
 */
using System.Linq;
using Xunit;

namespace MelviRix.Math.Tests
{
    public class MathCalculationExTests
    {
        private readonly MathCalculationEx calculator = new MathCalculationEx();

        /// <summary>
        /// Any channel, tag or function call in an expression makes the value null, even when the
        /// rest is plain numbers.
        /// </summary>
        [Theory]
        [InlineData("-(A1 + C2) / K3 * 1.5")]
        [InlineData("tag(\"CH01\") - 2")]
        [InlineData("pow(abs(C1), 2) + avg(4) * sin(0.5)")]
        public void ValidExpressionsReadChannelData(string expression)
        {
            Assert.True(calculator.ValidMathExpression(expression, out string message, out bool usesChannel, out object value));
            Assert.Equal("", message);
            Assert.True(usesChannel);
            Assert.Null(value);
        }

        [Fact]
        public void PlainNumbersComeToTheirValue()
        {
            // 2*3 gives 6 and -(4 - 1) / 2 gives -1.5, so 1 + 6 - -1.5 comes to 8.5.
            Assert.True(calculator.ValidMathExpression("1 + 2*3 - -(4 - 1) / 2", out _, out bool usesChannel, out object value));
            Assert.False(usesChannel);
            Assert.Equal(8.5, value);
        }

        /// <summary>
        /// max takes a TAG argument, so A1 fails as a whole number and is named. The token pattern
        /// reads 1.2.3 as one token, which then does not parse.
        /// </summary>
        [Theory]
        [InlineData("2 * foo(1)", "foo")]
        [InlineData("(1+2))", ")")]
        [InlineData("pow(1)", "pow with 1 argument(s)")]
        [InlineData("(1+2", "end of expression")]
        [InlineData("tag(\"CH01", "end of expression")]
        [InlineData("max(A1)", "A1")]
        [InlineData("1.2.3", "1.2.3")]
        public void InvalidExpressionNamesTheFirstItemThatDoesNotFit(string expression, string item)
        {
            Assert.False(calculator.ValidMathExpression(expression, out string message, out _, out object value));
            Assert.Equal(item, message);
            Assert.Null(value);
        }

        [Fact]
        public void CompositeFunctionWritesACallThatPassesTheCheck()
        {
            // xUnit builds a new class instance for each test, so setting Value here does not
            // reach the other tests.
            IFunction pow = calculator.FunctionList.Single(f => f.Name == "pow");
            pow.Variables[0].Value = "2";
            pow.Variables[1].Value = "K1";

            Assert.Equal("pow(2,K1)", pow.CompositeFunction());
            Assert.True(calculator.ValidMathExpression(pow.CompositeFunction(), out _, out _, out _));
        }
    }
}
