using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using RpnParser;
using Xunit;

namespace CalmeTra.Tests
{
    public class RpnParserTests
    {
        private static List<RpnElement> Parse(string expression)
        {
            return Parser.ParseExpression(new MathParser(), expression);
        }

        private static string Rpn(List<RpnElement> elements)
        {
            return string.Join(" ", elements.Select(e => e.StrValue));
        }

        // Evaluates the parsed expression the way the Condition tracker does for its condition box.
        private static double Evaluate(string expression)
        {
            MethodInfo evaluate = typeof(Condition_Tracker).GetMethod("Evaluate", BindingFlags.Instance | BindingFlags.NonPublic);
            return ((RpnOperand)evaluate.Invoke(new Condition_Tracker(WindowTests1.Converter()), new object[] { Parse(expression) })).NumValue;
        }

        [Fact]
        public void BinaryMinusBindsLooserThanMultiply()
        {
            List<RpnElement> rpn = Parse("2-3*4");
            Assert.Equal("2 3 4 * -", Rpn(rpn));
            Assert.False(((RpnOperator)rpn[4]).IsMonadic);
        }

        [Fact]
        public void SignAfterOperatorIsMonadic()
        {
            List<RpnElement> rpn = Parse("2*-3");
            Assert.Equal("2 3 - *", Rpn(rpn));
            RpnOperator sign = (RpnOperator)rpn[2];
            Assert.True(sign.IsMonadic);
            Assert.Equal(OperatorType.Minus, sign.OpType);
        }

        [Fact]
        public void FunctionCallCountsItsArguments()
        {
            List<RpnElement> rpn = Parse("MAX(LTP,PCLOSE+1)");
            Assert.Equal("LTP PCLOSE 1 + MAX", Rpn(rpn));
            RpnFunction function = (RpnFunction)rpn[4];
            Assert.Equal(ElementType.Function, function.ElementType);
            Assert.Equal("MAX", function.Name);
            Assert.Equal(2, function.ArgCount);
        }

        [Fact]
        public void ParenthesisedArgumentIsCounted()
        {
            List<RpnElement> rpn = Parse("MYMAX(1,(2+3))");
            Assert.Equal("1 2 3 + MYMAX", Rpn(rpn));
            Assert.Equal(5.0, Evaluate("MYMAX(1,(2+3))"));
            Assert.Equal(4.0, Evaluate("MYMAX((4),1)"));
            Assert.Equal(2, ((RpnFunction)rpn[4]).ArgCount);
        }

        [Fact]
        public void ConditionalJumpsPastEachBranch()
        {
            List<RpnElement> rpn = Parse("LTP>100?1:2");
            Assert.Equal("LTP 100 > ? 1 : 2", Rpn(rpn));
            RpnOperator condTrue = (RpnOperator)rpn[3];
            RpnOperator condFalse = (RpnOperator)rpn[5];
            Assert.Equal(OperatorType.CondTrue, condTrue.OpType);
            Assert.Equal(6, condTrue.CondGoto);
            Assert.Equal(ElementType.CondFalse, condFalse.ElementType);
            Assert.Equal(7, condFalse.CondGoto);
        }

        [Fact]
        public void ConditionalJumpsPastAFunctionCallInTheFalseBranch()
        {
            List<RpnElement> rpn = Parse("2>1?1:MYMAX(2,3)");
            Assert.Equal("2 1 > ? 1 : 2 3 MYMAX", Rpn(rpn));
            Assert.Equal(1.0, Evaluate("2>1?1:MYMAX(2,3)"));
            Assert.Equal(3.0, Evaluate("1>2?1:MYMAX(2,3)"));
            Assert.Equal(9, ((RpnOperator)rpn[5]).CondGoto);
        }

        [Fact]
        public void AndOrKeywordsBecomeLogicalOperators()
        {
            List<RpnElement> rpn = Parse("LTP>1 AND LTQ<2 OR O");
            Assert.Equal("LTP 1 > LTQ 2 < && O ||", Rpn(rpn));
            Assert.Equal(OperatorType.LogicalAnd, ((RpnOperator)rpn[6]).OpType);
            Assert.Equal(OperatorGroup.Logical, ((RpnOperator)rpn[8]).OpGroup);
            Assert.Equal(OperatorType.LogicalOr, ((RpnOperator)rpn[8]).OpType);
        }

        [Fact]
        public void UnbalancedExpressionGivesNull()
        {
            Assert.Null(Parse("(LTP+1"));
            Assert.Null(Parse("LTP?1"));
        }

        [Fact]
        public void NegatedComparisonBecomesItsOpposite()
        {
            RpnOperator notEqual = (RpnOperator)Parse("LTP!=O")[2];
            Assert.Equal("!=", notEqual.StrValue);
            Assert.Equal(OperatorType.CompNotEqual, notEqual.OpType);

            RpnOperator notGreater = (RpnOperator)Parse("LTP!>O")[2];
            Assert.Equal("!>", notGreater.StrValue);
            Assert.Equal(OperatorType.CompLessThanEqual, notGreater.OpType);
        }

    }
}
