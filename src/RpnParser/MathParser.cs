namespace RpnParser {
    using System;
    using System.Collections.Generic;
    using System.Text;
    using ColorPickerUi;

    /* Enters tokens into the list for post fix to symbol tree generation:
       1) If its an operator, enters in list with these attributes:
            .StrValue    = token string as entered in expr
            .Precedence  = value from the precedence table
            .Association = L or R (associativity: left or right)
       2) If a numeric constant, enters in list with these attributes:
            .StrValue   = token string
            .ConstValue = numeric value, if one applies, else double.NaN
       3) If a quoted string, enters it as a literal without its quote characters;
          a trailing x or u marks a hex or unicode character literal.
       4) If an identifier with a "." path qualifier, enters in list with these attributes:
            .StrValue       = identifier without the "." path qualifier
            .IsQualified    = true
            .Qualifier      = identifier path qualifier, if any
       5) An identifier followed by an open parenthesis is marked as a function.
    */
    public class MathParser : ITokeniser {
        private const int majorVersion = 1;
        private string[] opers = {
            EmbeddedStringTable.ReadString(330), EmbeddedStringTable.ReadString(222), EmbeddedStringTable.ReadString(245),
            EmbeddedStringTable.ReadString(225), EmbeddedStringTable.ReadString(333), EmbeddedStringTable.ReadString(336),
            EmbeddedStringTable.ReadString(194), EmbeddedStringTable.ReadString(184), EmbeddedStringTable.ReadString(339),
            EmbeddedStringTable.ReadString(342), EmbeddedStringTable.ReadString(345), EmbeddedStringTable.ReadString(233),
            EmbeddedStringTable.ReadString(348), EmbeddedStringTable.ReadString(353), EmbeddedStringTable.ReadString(263),
            EmbeddedStringTable.ReadString(356), EmbeddedStringTable.ReadString(275), EmbeddedStringTable.ReadString(359),
            EmbeddedStringTable.ReadString(364), EmbeddedStringTable.ReadString(268), EmbeddedStringTable.ReadString(280),
            EmbeddedStringTable.ReadString(228), EmbeddedStringTable.ReadString(236), EmbeddedStringTable.ReadString(239),
            EmbeddedStringTable.ReadString(369), EmbeddedStringTable.ReadString(372), EmbeddedStringTable.ReadString(258),
            EmbeddedStringTable.ReadString(375), EmbeddedStringTable.ReadString(248), EmbeddedStringTable.ReadString(378),
            EmbeddedStringTable.ReadString(383), EmbeddedStringTable.ReadString(388), EmbeddedStringTable.ReadString(393),
            EmbeddedStringTable.ReadString(398), EmbeddedStringTable.ReadString(403), EmbeddedStringTable.ReadString(410) };
        private int[] precedence = { 0, 0, 0, 16, 2, 3, 4, 4, 5, 5, 5, 6, 6, 6, 6, 6, 6, 6, 6, 6, 6, 6, 7, 7, 8, 8, 8, 8, 9, 1, 1, 1, 1, 1, 1, 1 };
        private string[] opersLogical = { EmbeddedStringTable.ReadString(184), EmbeddedStringTable.ReadString(194) };
        private string[] opersCompare = {
            EmbeddedStringTable.ReadString(233), EmbeddedStringTable.ReadString(348), EmbeddedStringTable.ReadString(253),
            EmbeddedStringTable.ReadString(353), EmbeddedStringTable.ReadString(263), EmbeddedStringTable.ReadString(356),
            EmbeddedStringTable.ReadString(275), EmbeddedStringTable.ReadString(359), EmbeddedStringTable.ReadString(364),
            EmbeddedStringTable.ReadString(268), EmbeddedStringTable.ReadString(280), EmbeddedStringTable.ReadString(228) };
        private string[] opersBitwise = { EmbeddedStringTable.ReadString(345), EmbeddedStringTable.ReadString(339), EmbeddedStringTable.ReadString(342) };
        private string[] opersConditional = { EmbeddedStringTable.ReadString(336), EmbeddedStringTable.ReadString(333) };
        private string[] opersArithmetic = {
            EmbeddedStringTable.ReadString(236), EmbeddedStringTable.ReadString(239), EmbeddedStringTable.ReadString(369),
            EmbeddedStringTable.ReadString(372), EmbeddedStringTable.ReadString(258), EmbeddedStringTable.ReadString(375),
            EmbeddedStringTable.ReadString(248) };
        private string[] opersAssignment = {
            EmbeddedStringTable.ReadString(378), EmbeddedStringTable.ReadString(383), EmbeddedStringTable.ReadString(388),
            EmbeddedStringTable.ReadString(393), EmbeddedStringTable.ReadString(398), EmbeddedStringTable.ReadString(403),
            EmbeddedStringTable.ReadString(410) };

        public MathParser() {
        } //end constructor

        //***********************************************************************************

        /// <summary>Enters tokens in list & assigns initial token values after parsing. Returns the
        /// token list; post fix sequence is list in order from 0 to elementCount as tokens are found.</summary>
        public List<RpnToken> Tokenise(string rpnExpression) {
            List<RpnToken> tokens = new List<RpnToken>();
            if (rpnExpression.Contains(EmbeddedStringTable.ReadString(177))) {
                rpnExpression = rpnExpression.Replace(EmbeddedStringTable.ReadString(177), EmbeddedStringTable.ReadString(184));
            }
            if (rpnExpression.Contains(EmbeddedStringTable.ReadString(189))) {
                rpnExpression = rpnExpression.Replace(EmbeddedStringTable.ReadString(189), EmbeddedStringTable.ReadString(194));
            }
            List<string> elementString = tokeniseString(rpnExpression);
            RpnToken prevToken = null;
            string prevTo1 = "";
            bool isOperator = true;
            bool isNegative = false;
            for (int i = 0; i < elementString.Count; i++) { //scan elements
                string element = elementString[i].Trim();
                if (element.Length > 0) { //need this check for strings here
                    if (element[0] == '\'' || element[0] == '"') { //single or double quotes
                        if (element.Length > 3) {
                            if (element[0] == '"') element = element.Replace(EmbeddedStringTable.ReadString(199), EmbeddedStringTable.ReadString(204));
                            else element = element.Replace(EmbeddedStringTable.ReadString(207), EmbeddedStringTable.ReadString(212));
                        } //end if length > 3
                    } //end if string literal
                    if (element.Length == 1) {//single character element
                        if (EmbeddedStringTable.ReadString(215).IndexOf(element[0]) >= 0) {
                            if (i + 1 < elementString.Count) { //not end of tokens
                                if (elementString[i + 1] != EmbeddedStringTable.ReadString(222)) {
                                    isNegative = true; //negate the next element instead
                                    continue;
                                }
                                element = EmbeddedStringTable.ReadString(225);
                            }   //end if not last token
                        }
                    } else {
                        if (element == EmbeddedStringTable.ReadString(228)) {
                            isNegative = true;
                            element = EmbeddedStringTable.ReadString(233);
                        }
                    }
                    RpnToken token = new RpnToken(prevTo1 + element);
                    prevTo1 = "";
                    tokeniseElement(token, isNegative);
                    isNegative = false;
                    if (token.IsOperator) {
                        if (element == EmbeddedStringTable.ReadString(236) || element == EmbeddedStringTable.ReadString(239)) {
                            if (prevToken != null && (prevToken.IsOperator || prevToken.StrValue == EmbeddedStringTable.ReadString(222) ||
                                      prevToken.ElementType == ElementType.CondFalse || prevToken.ElementType == ElementType.CondTrue)) {
                                token.Precedence = 16; //highest precedence, so snaps up to operand
                            } else {
                                if (prevToken == null || prevToken.ElementType == ElementType.Function || prevToken.ElementType == ElementType.Argument) {
                                    isOperator = false;
                                    prevTo1 = element; //prefix it to the next element
                                }
                            } //end if
                        }
                    } //end if token.IsOperator
                    if (token.StrValue == EmbeddedStringTable.ReadString(222)) {
                        token.ElementType = ElementType.GroupStart;
                        if (prevToken != null) {
                            if (prevToken.ElementType == ElementType.Identifier && (char.IsLetter(prevToken.StrValue, 0) || prevToken.StrValue == EmbeddedStringTable.ReadString(242))) {
                                //identifier followed by open paren is a function call
                                prevToken.ElementType = ElementType.Function;
                                isOperator = false;
                            }//end if was identifier with letter as first character
                        }//end if not first token
                    }
                    if (token.StrValue == EmbeddedStringTable.ReadString(245)) token.ElementType = ElementType.GroupEnd;
                    if (isOperator) { //use this value, not token.IsOperator
                        tokens.Add(token); //populate parser token list
                        prevToken = token;
                    }
                    isOperator = true;
                } //end if element.Length>0
            } //end for each token string
            return tokens;
        } //end method Tokenise

        /// <summary>recognized tokens are:
        /// - operator characters ()+-*/?:!%^\<>=&|,
        /// - quoted strings '...' and "..." with doubled quotes embedded
        /// - unquoted strings/identifiers of any size made of all other characters.</summary> 
        private List<string> tokeniseString(string content) {
            List<string> list = new List<string>();
            int length = content.Length;
            int state = 0; //tokeniser state
            int savedPos = 0; //in input expr of current token start char
            //control values for expanded quoted string
            bool quoteActive = false; //flag for quoted string state
            char quoteChar = ' '; //quote balance starting character
            //end of control values
            for (int pos = 0; pos < length; pos++) { //scan input expr characters
                char ch = content[pos];
                char nch = ch;
                if (!quoteActive && state != 0) { //previous token was an operator, so save it
                    if (pos > savedPos) list.Add(content.Substring(savedPos, pos - savedPos)); //save prev token
                    savedPos = pos; //keep starting location for new token
                }
                state = 0; //back to starting state of this parser
                switch (ch) { //tokeniser
                    case '%':
                    case '*':
                    case '+':
                    case '-':
                    case '/':
                    case '<':
                    case '=':
                    case '>':
                        if (!quoteActive) {
                            if (pos > savedPos) list.Add(content.Substring(savedPos, pos - savedPos));
                            savedPos = pos;
                            state = 1; //could be double, 1 char token
                            if (pos + 1 < length) { //need for last char
                                nch = content[pos + 1];
                                if ((ch == '<' && nch == '<') || (ch == '>' && nch == '>')) {
                                    pos++; //double char token for < > operators
                                }
                                else if (ch == '/' && nch == ch) {
                                    pos++;//double char token for division / and //
                                }
                                else if (ch == '*' && ch == nch) {
                                    pos++;//power operator **
                                }
                                if (pos + 1 < length) nch = content[pos + 1]; //need for last char
                                if (nch == '=') {
                                    pos++;//operator followed by =
                                }
                            } //end if not EOF
                        }//end if not quoted string
                        break;
                    case '!':
                    case '(':
                    case ')':
                    case ',':
                    case ':':
                    case '?':
                    case '\\':
                    case '^':
                        if (!quoteActive) {
                            if (pos > savedPos) list.Add(content.Substring(savedPos, pos - savedPos));
                            savedPos = pos;
                            if (ch == ':' && pos + 1 < length) {
                                nch = content[pos + 1];
                                if (nch == '=') pos++;//assignment as operator
                            }
                            state = 1; //single char token, or :=
                        }
                        break;
                    case '&':
                    case '|':
                        if (!quoteActive) {
                            if (pos > savedPos) list.Add(content.Substring(savedPos, pos - savedPos));
                            savedPos = pos;
                            state = 1; //double token for &&, ||
                            if (pos + 1 < length) { //need for last char
                                nch = content[pos + 1];
                                if (ch == nch) pos++;
                            }
                        }
                        break;
                    case '"':
                    case '\'': //set up expanded delimited string
                        if (quoteActive) {
                            if (ch == quoteChar) {
                                if (pos + 1 < length) { //need for last char
                                    nch = content[pos + 1];
                                    if (ch == nch) pos++; //double quote, an embedded repeated quote
                                    else quoteActive = false; //really end of delimited expanded string
                                } else quoteActive = false; //at end of line for last character, so set false
                            }
                        } else {
                            if (pos > savedPos) list.Add(content.Substring(savedPos, pos - savedPos));
                            savedPos = pos;
                            quoteActive = true; //balance of quote required
                            quoteChar = ch; //remember start char
                        }
                        break;
                    default:
                        //allow all other characters to pile up in a token until next token found
                        break;
                } //end tokeniser switch
            } //end tokeniser
            if (savedPos < length) list.Add(content.Substring(savedPos)); //save prev token element
            return list;
        } //end method tokeniseString

        /// <summary>Mark each token as a literal, constant, operator or identifier</summary> 
        private void tokeniseElement(RpnToken token, bool isNegative) {
            string strValue = token.StrValue;
            char ch = strValue[0]; //evaluate first character
            double dbl;
            int sep;

            if (ch == '"' || ch == '\'') { //if string literal
                ch = strValue[strValue.Length - 1]; //get last char of string
                if (ch == 'x' || ch == 'X')
                    convertToHexString(token, strValue.Substring(1, strValue.Length - 3), ElementType.HexLiteral);
                else if (ch == 'u' || ch == 'U')
                    convertToHexString(token, strValue.Substring(1, strValue.Length - 3), ElementType.UCLiteral);
                else {
                    token.ElementType = ElementType.Literal;
                    token.StrValue = strValue.Substring(1, strValue.Length - 2); //put in string without quote chars
                }
            } else { //not a string
                if (ch == ',' && strValue.Length == 1) token.ElementType = ElementType.Argument;
                else if (char.IsDigit(ch) || ch == '.' || ch == '-' || ch == '+') {//check for leading digit or . (to 0.99) or - 
                    if (strValue.Length > 2 && ch == '0' && (strValue[1] == 'x' || strValue[1] == 'X')) {
                        //it is an hex numeric constant, not decimal numeric
                        convertToHexString(token, strValue.Substring(2), ElementType.Constant);
                    } else if (double.TryParse(strValue, out dbl)) {
                        token.ConstValue = dbl; //will parse +/- exponent as part of decimal literal: 1.23E-05
                        token.ElementType = ElementType.Constant;
                    }
                }
                else if (strValue.Length == 1 && (strValue[0] == '?' || strValue[0] == ':')) {
                    if (strValue[0] == '?') {
                        token.ElementType = ElementType.CondTrue;
                        token.Association = Association.Right; //force right association for conditionals
                    } else token.ElementType = ElementType.CondFalse;
                }

                if (token.ElementType == ElementType.Identifier) {
                    if (Array.IndexOf(opers, token.StrValue) >= 0) { //assume its operator if in table
                        token.ElementType = ElementType.Operator;
                        token.Association = Association.Left;
                    } else {
                        //not an operator, split off any qualifier pathname prefix
                        sep = strValue.LastIndexOf('.'); //does identifier have qualifier pathname prefix
                        if (sep >= 0) {
                            token.IsQualified = true; //the pathname qualifies the variable name
                            token.Qualifier = "";
                            if (sep > 1) { //this computation assumes leading @ for 1st char
                                token.Qualifier = strValue.Substring(0, sep); //get qualifier part
                                token.StrValue = strValue.Substring(sep + 1); //get identifier part
                            } else token.StrValue = strValue.Substring(sep + 1);
                        }

                    }
                }
                token.Negate = isNegative;
                if (token.IsOperator) {
                    int ix = Array.IndexOf(opers, token.StrValue);
                    token.Precedence = precedence[ix];
                    if (token.StrValue == EmbeddedStringTable.ReadString(248)) token.Association = Association.Right; //exponent association is R to L when chaining
                    if (token.Precedence == 1) {
                        token.ElementType = ElementType.Assignment; //other assignments are operators
                        token.Association = Association.Right; //assignment association is R to L
                    }
                }
            }
        } // end method tokeniseElement

        /// <summary>Convert a binary, hex, or unicode character literal back to a
        /// a normal string literal</summary>
        private void convertToHexString(RpnToken token, string hexlit, ElementType type) {
            string part;
            int value, jump, length, pos;
            StringBuilder buffer = new StringBuilder(100);
            jump = 2;
            if (type == ElementType.UCLiteral) jump = 4; //unicode characters are 4 hex = 1 unicode character
            length = hexlit.Length / jump;
            pos = 0;
            if (length * jump != hexlit.Length) {
                pos = hexlit.Length % jump - jump;
                length++; //count the short leading part as a chunk
            }
            part = hexlit.Substring(0, jump + pos);
            while (int.TryParse(part, System.Globalization.NumberStyles.AllowHexSpecifier, null, out value) && length > 0) {
                buffer.Append((char)value); //build string one hex token at a time
                pos = pos + jump;
                if (--length > 0) part = hexlit.Substring(pos, jump);
            }
            if (length <= 0) { //set literal from hex
                token.StrValue = buffer.ToString();
                token.ElementType = type;
                if (type == ElementType.Constant) {
                    token.ConstValue = double.NaN;
                    if (long.TryParse(hexlit, System.Globalization.NumberStyles.AllowHexSpecifier, null, out long lvalue))
                        token.StrValue = lvalue.ToString(); //set Rpn constant token value to decimal value
                    else
                        token.ElementType = ElementType.HexLiteral; //not really a constant string instead
                }
            }
        }

        /// <summary>Creates an evaluable RpnOperator from an RpnToken definition</summary>
        public RpnOperator CreateOperator(RpnToken token) {
            if (token.Negate && token.StrValue == EmbeddedStringTable.ReadString(233)) {//negated operator is replaced by its opposite
                token.StrValue = EmbeddedStringTable.ReadString(253);
                token.Negate = false;
            }
            RpnOperator op = new RpnOperator(token);
            if (isArithmeticOperator(token)) {
                op.OpGroup = OperatorGroup.Arithmetic;
                if (token.StrValue == EmbeddedStringTable.ReadString(248)) op.OpType = OperatorType.Exponent;
                else if (token.StrValue == EmbeddedStringTable.ReadString(258)) op.OpType = OperatorType.Remainder;
                else op.OpType = (OperatorType)token.StrValue[0];
            } else if (isComparisonOperator(token)) {
                op.OpGroup = OperatorGroup.Comparison;
                op.OpType = (OperatorType)token.StrValue[0];
                string compop = token.StrValue;
                if (compop == EmbeddedStringTable.ReadString(263) || compop == EmbeddedStringTable.ReadString(268)) op.OpType = OperatorType.CompLessThanEqual;
                else if (compop == EmbeddedStringTable.ReadString(275) || compop == EmbeddedStringTable.ReadString(280)) op.OpType = OperatorType.CompGreaterEqual;
                if (token.Negate) {
                    op.Negate(); //compute opposite boolean
                    op.StrValue = EmbeddedStringTable.ReadString(225) + op.StrValue; //prefix indicates result should be flipped
                }
            } else if (isLogicalOperator(token)) {
                op.OpGroup = OperatorGroup.Logical;
                op.OpType = (OperatorType)(128 + token.StrValue[0]);
            } else if (isBitwiseOperator(token)) {
                op.OpGroup = OperatorGroup.Bitwise;
                op.OpType = (OperatorType)token.StrValue[0];
            } else if (isConditionalOperator(token)) {
                op.OpGroup = OperatorGroup.Conditional;
                op.OpType = (OperatorType)token.StrValue[0];
            } else if (isAssignmentOperator(token)) {
                op.OpGroup = OperatorGroup.Assignment;
                op.OpType = (OperatorType)(128 + token.StrValue[0]);
                if (token.StrValue[0] == '/' && token.StrValue[1] == '/') op.OpType = OperatorType.AssignRemainder;
            } else if (token.StrValue == EmbeddedStringTable.ReadString(225)) {
                op.OpGroup = OperatorGroup.Logical;
                op.OpType = OperatorType.Negation;
            } else {
                throw new ApplicationException(EmbeddedStringTable.ReadString(287) + token.StrValue);
            }
            return op;
        } //end CreateOperator method

        private bool isArithmeticOperator(RpnToken token) {
            int ix = Array.IndexOf(opersArithmetic, token.StrValue);
            if (ix == -1)
                return false;
            else
                return true;
        }
        private bool isComparisonOperator(RpnToken token) {
            int ix = Array.IndexOf(opersCompare, token.StrValue);
            if (ix == -1)
                return false;
            else
                return true;
        }
        private bool isLogicalOperator(RpnToken token) {
            int ix = Array.IndexOf(opersLogical, token.StrValue);
            if (ix == -1)
                return false;
            else
                return true;
        }
        private bool isBitwiseOperator(RpnToken token) {
            int ix = Array.IndexOf(opersBitwise, token.StrValue);
            if (ix == -1)
                return false;
            else
                return true;
        }
        private bool isConditionalOperator(RpnToken token) {
            int ix = Array.IndexOf(opersConditional, token.StrValue);
            if (ix == -1)
                return false;
            else
                return true;
        }
        private bool isAssignmentOperator(RpnToken token) {
            int ix = Array.IndexOf(opersAssignment, token.StrValue);
            if (ix == -1)
                return false;
            else
                return true;
        }

    } //end MathParser class

} //end namespace RpnParser
