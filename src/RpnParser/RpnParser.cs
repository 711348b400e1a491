/*
 * Converts an infix token stream into a reverse Polish list in the shunting-yard manner, with
 * extra bookkeeping for function calls and conditional operators. ParseExpression walks the tokens
 * from the supplied tokeniser. It appends operands straight to the output and routes operators
 * through the private OperatorStack, which works on the same operator stack and output list. A
 * GroupState snapshot for each open bracket or function records how many elements the current
 * argument holds and how many conditionals were pending. That lets argument counts and conditional
 * jump targets be filled in when a separator or closing bracket arrives. Some malformed input
 * throws ApplicationException; other malformed input makes the method return null.
 */
using System;
using System.Collections.Generic;

namespace RpnParser
{
    public class Parser
    {

        public Parser() { 

        }

        /// <summary>
        /// For "a ? b : c" the output is a, T, b, F, c. The CondTrue operator T at index 1 gets
        /// CondGoto 4, the start of c. The CondFalse operator F at index 3 gets CondGoto 5, the end
        /// of the output.
        /// </summary>
        public static List<RpnElement> ParseExpression(ITokeniser tokeniser, string expression)
        {
            Stack<RpnToken> operators = new Stack<RpnToken>();
            // Holds CondFalse tokens whose jump target is not known yet; each is patched when its
            // argument, group or the whole expression ends.
            Stack<RpnToken> conditionalOperators = new Stack<RpnToken>();
            // One saved context per open group or function, restored when its closing bracket is
            // handled.
            Stack<GroupState> functionContextStack = new Stack<GroupState>();
            GroupState context = new GroupState();
            List<RpnElement> p_rpnElements = new List<RpnElement>();
            OperatorStack operatorStack = new OperatorStack(operators, tokeniser, p_rpnElements);

            // Counts an element toward the current function argument only while inside a function;
            // a count of zero at a separator marks an empty argument.
            Action defaultHandler = () =>
                {
                    if (context.CurrentFunction != null)
                        context.ElementCount++;
                };

            context.ElementCount = context.StackBase = 0;
            context.CurrentFunction = null;

            List<RpnToken> rawTokens = tokeniser.Tokenise(expression);

            for (int rawTokenPos = 0; rawTokenPos < rawTokens.Count; rawTokenPos++)
            {
                RpnToken token = rawTokens[rawTokenPos];

                switch (token.ElementType)
                {
                    case ElementType.Literal:
                    case ElementType.HexLiteral:
                    case ElementType.UCLiteral:
                    case ElementType.Constant:
                        p_rpnElements.Add(token);

                        defaultHandler();
                        
                        break;

                    case ElementType.Identifier:
                        p_rpnElements.Add(token);

                        defaultHandler();
                        
                        break;

                    case ElementType.Function:
                        // The call itself counts as an element of the enclosing argument before
                        // that context is saved. GroupState is a struct, so the pushed copy is not
                        // changed by the reset below.
                        defaultHandler();

                        context.StackBase = conditionalOperators.Count;
                        functionContextStack.Push(context);

                        //Reset to expect arguments
                        context.ElementCount = 0;
                        context.CurrentFunction = new RpnFunction(token);

                        operators.Push(token);

                        break;

                    // Separator: closes the current argument, counts it and resolves the
                    // conditionals opened inside it.
                    case ElementType.Argument:
                        if (context.CurrentFunction == null)
                            throw new ApplicationException("Invalid use of argument tokens");

                        context.CurrentFunction.ArgCount++;

                        //   Empty arg - Push a blank token so the right
                        //   number of args get popped off the stack
                        if (context.ElementCount == 0)                            
                            p_rpnElements.Add(new RpnToken());

                        context.ElementCount = 0;

                        //pop all unfinished operators in this func
                        operatorStack.PopOperators(true);

                        //There must be a function for us to be in a new argument..
                        if (operators.Peek().ElementType != ElementType.Function)
                            throw new ApplicationException("Malformed function arguments (missing open-bracket?)");


                        // Conditionals opened within this argument (those above StackBase) jump to
                        // the current output length, which is where the next argument starts.
                        while (conditionalOperators.Count > context.StackBase)
                        {
                            token = conditionalOperators.Pop();

                            int opidx = token.OpIndex;
                            
                            RpnOperator condOp = p_rpnElements[opidx] as RpnOperator;
                            condOp.CondGoto = p_rpnElements.Count;
                        }

                        break;

                    // Pushed without popping anything, and PushOperator never pops past an
                    // Assignment, so everything to its right is emitted before it.
                    case ElementType.Assignment:
                        operators.Push(token);

                        break;

                    case ElementType.CondTrue:
                        {
                            operatorStack.PushOperator(token);
                            // The CondTrue operator is emitted right after its condition; its
                            // CondGoto is filled in when the matching CondFalse arrives.
                            operatorStack.MarkGroupBase();

                            RpnOperator condOp = tokeniser.CreateOperator(token);
                            token.OpIndex = p_rpnElements.Count;
                            p_rpnElements.Add(condOp);

                            break;
                        }

                    case ElementType.CondFalse:
                        {
                            //pop all unfinished operators in this func
                            operatorStack.PopOperators(false);

                            RpnOperator falseOp = tokeniser.CreateOperator(token);
                            token.OpIndex = p_rpnElements.Count;
                            p_rpnElements.Add(falseOp);

                            conditionalOperators.Push(token);

                            ElementType etype = ElementType.Null;

                            if (operators.Count > 0)
                            {
                                token = operators.Pop();
                                etype = token.ElementType;
                            }

                            if (etype != ElementType.CondTrue)
                                throw new ApplicationException("Misplaced conditional operator");

                            // The CondTrue jumps just past the CondFalse operator added above,
                            // which is the start of the false branch.
                            int opidx = token.OpIndex;
                            
                            RpnOperator condOp = p_rpnElements[opidx] as RpnOperator;
                            condOp.CondGoto = p_rpnElements.Count;

                            break;
                        }

                    // Context is not reset here, so elements inside brackets still count toward
                    // the enclosing function argument; only StackBase is recorded for the restore.
                    case ElementType.GroupStart:
                        defaultHandler();

                        operators.Push(token);

                        //Save the state
                        context.StackBase = conditionalOperators.Count;
                        functionContextStack.Push(context);

                        break;

                    case ElementType.GroupEnd:
                        {
                            //pop all unfinished operators in this func
                            operatorStack.PopOperators(true);

                            ElementType etype = ElementType.Null;

                            if (operators.Count > 0)
                            {
                                token = operators.Pop();
                                etype = token.ElementType;
                            }

                            if (etype != ElementType.GroupStart)
                            {
                                // The last argument is counted only if it holds elements: "f()"
                                // ends with zero arguments, while "f(a,b)" gets 1 from the comma
                                // plus 1 here.
                                if (etype == ElementType.Function)
                                {
                                    if (context.ElementCount > 0)
                                        context.CurrentFunction.ArgCount++;

                                    p_rpnElements.Add(context.CurrentFunction);
                                }
                                else if (etype == ElementType.CondTrue)
                                {
                                    // A CondTrue here means a "?" had no ":" before the bracket
                                    // closed; any other type, or an empty stack, means the ")" has
                                    // no opening partner.
                                    p_rpnElements = null;
                                    return null;
                                }
                                else
                                {
                                    p_rpnElements = null;
                                    return null;
                                }
                            }

                            // Restores the state saved at the matching opening bracket or
                            // function, including its StackBase.
                            context = functionContextStack.Pop();

                            while (conditionalOperators.Count > context.StackBase)
                            {
                                token = conditionalOperators.Pop();

                                int opidx = token.OpIndex;
                                
                                RpnOperator condOp = p_rpnElements[opidx] as RpnOperator;

                                // Count - 1 is the index of the function element just appended, so
                                // a false-branch jump in the last argument lands on the call
                                // itself.
                                if (etype == ElementType.Function)
                                    condOp.CondGoto = p_rpnElements.Count - 1;
                                else
                                    condOp.CondGoto = p_rpnElements.Count;
                            }

                            break;
                        }

                    case ElementType.Operator:
                        {
                            operatorStack.PushOperator(token);

                            break;
                        }

                    // Any token type not handled above makes the whole parse fail.
                    default:
                        p_rpnElements = null;
                        return null;
                }
            }

            //pop all unfinished operators
            operatorStack.PopOperators(false);

            // In "x = a ? b : c" the "=" is still stacked at this point, so the CondFalse jump
            // target is the index where "=" is appended next.
            while (conditionalOperators.Count > 0)
            {
                RpnToken token = conditionalOperators.Pop();

                int opidx = token.OpIndex;
                
                RpnOperator condOp = p_rpnElements[opidx] as RpnOperator;
                condOp.CondGoto = p_rpnElements.Count;
            }

            // A leftover "(" means an unclosed bracket and a leftover CondTrue means a "?" without
            // ":"; everything else is emitted in stack order.
            while (operators.Count != 0)
            {
                RpnToken token = operators.Pop();

                if (token.StrValue == "(")
                {
                    p_rpnElements = null;
                    return null;
                }

                if (token.ElementType == ElementType.CondTrue)
                {
                    p_rpnElements = null;
                    return null;
                }

                RpnOperator op = tokeniser.CreateOperator(token);
                p_rpnElements.Add(op);
            }

            return p_rpnElements;
        }

        /// <summary>
        /// Wraps the shared operator stack and output list; each operator popped is turned into an
        /// RpnOperator by the tokeniser and appended to the output.
        /// </summary>
        private class OperatorStack
        {
            private Stack<RpnToken> operators;
            private List<RpnElement> rpnElements;
            private ITokeniser tokeniser;
            /// <summary>
            /// Stack depth beneath the outermost open conditional, or -1 when none is open.
            /// </summary>
            private int groupBase;

            internal OperatorStack(Stack<RpnToken> operators, ITokeniser tokeniser, List<RpnElement> rpnElements)
            {
                this.operators = operators;
                this.tokeniser = tokeniser;
                this.rpnElements = rpnElements;
                groupBase = -1;
            }

            /// <summary>
            /// Only the first, outermost conditional sets it. With "(" already stacked, pushing "?"
            /// gives a count of 2 and a groupBase of 1.
            /// </summary>
            internal void MarkGroupBase()
            {
                if (groupBase < 0)
                    groupBase = operators.Count - 1;
            }

            /// <summary>
            /// Pops and emits stacked operators of equal or higher precedence before pushing the
            /// token. For "a - b + c" the "+" pops "-", giving a b - c +.
            /// </summary>
            internal void PushOperator(RpnToken token)
            {
                while (operators.Count != 0)
                {
                    RpnToken top = operators.Peek();
                    ElementType topType = top.ElementType;

                    if (token.Precedence > top.Precedence)
                        break;

                    if (topType == ElementType.GroupStart ||
                        topType == ElementType.Function ||
                        topType == ElementType.Assignment)
                        break;

                    // A nested "?" must not pop the enclosing one, which is still waiting for its
                    // ":".
                    if (topType == ElementType.CondTrue && token.ElementType == ElementType.CondTrue)
                        break;

                    // Right-associative operators of equal precedence stay stacked, so "a ^ b ^ c"
                    // groups to the right.
                    if (token.Association == Association.Right && token.Precedence == top.Precedence)
                        break;

                    top = operators.Pop();
                    RpnOperator op = tokeniser.CreateOperator(top);
                    rpnElements.Add(op);
                }

                operators.Push(token);
            }

            /// <summary>
            /// With passConditionals true it pops everything down to the nearest bracket or
            /// function, conditionals included. With false it also stops at a conditional or at
            /// groupBase.
            /// </summary>
            internal void PopOperators(bool passConditionals)
            {
                while (operators.Count > 0)
                {
                    ElementType topType = operators.Peek().ElementType;

                    if (!passConditionals)
                    {
                        // Reaching groupBase means the stack has shrunk to the depth under the
                        // outermost conditional.
                        if (operators.Count == groupBase ||
                            topType == ElementType.CondTrue ||
                            topType == ElementType.CondFalse)
                            return;
                    }

                    if (topType == ElementType.GroupStart || topType == ElementType.Function)
                    {
                        // Closing the bracket that held the outermost conditional ends it: in the
                        // "(" then "?" example, the count is 1 here, so groupBase goes back to -1.
                        if (operators.Count == groupBase)
                            groupBase = -1;

                        return;
                    }

                    RpnOperator op = tokeniser.CreateOperator(operators.Pop());
                    rpnElements.Add(op);
                }
            }
        }

        /// <summary>
        /// Struct, so pushing it onto the context stack stores a snapshot, and assigning the popped
        /// value restores that snapshot in full.
        /// </summary>
        private struct GroupState
        {
            internal int ElementCount;
            internal int StackBase;
            internal RpnFunction CurrentFunction;
        }

	}
}
