namespace RpnParser
{
    /// <summary>
    /// An entry of the RPN output list: a token, an operator or a function
    /// </summary>
    public abstract class RpnElement
    {
        public ElementType ElementType { get; set; }

        public string StrValue { get; set; }

        public override string ToString()
        {
            return StrValue;
        }
    }

    /// <summary>
    /// A source expression token, as found by the tokeniser
    /// </summary>
    public class RpnToken : RpnElement
    {
        public RpnToken()
        {
            ElementType = ElementType.Null;
            StrValue = "";
            ConstValue = double.NaN;
        }

        public RpnToken(string value)
        {
            ElementType = ElementType.Identifier;
            StrValue = value;
            ConstValue = double.NaN;
        }

        public int Precedence { get; set; }

        public Association Association { get; set; }

        public double ConstValue { get; set; }

        public bool Negate { get; set; }

        public bool IsQualified { get; set; }

        public string Qualifier { get; set; }

        /// <summary>
        /// Index of the conditional operator created from this token in the output list
        /// </summary>
        public int OpIndex { get; set; }

        public bool IsOperator
        {
            get { return ElementType == ElementType.Operator || ElementType == ElementType.Assignment; }
        }

        public bool IsNull
        {
            get { return ElementType == ElementType.Null; }
        }
    }

    /// <summary>
    /// An evaluable operator created from an operator token
    /// </summary>
    public class RpnOperator : RpnElement
    {
        public RpnOperator(RpnToken token)
        {
            ElementType = token.ElementType;
            StrValue = token.StrValue;
            IsMonadic = token.Precedence == 16; //unary sign or negation
        }

        public OperatorType OpType { get; set; }

        public OperatorGroup OpGroup { get; set; }

        /// <summary>
        /// Output list index to continue at, for conditional operators
        /// </summary>
        public int CondGoto { get; set; }

        public bool IsMonadic { get; private set; }

        /// <summary>
        /// Replaces a comparison by its opposite
        /// </summary>
        public void Negate()
        {
            switch (OpType)
            {
                case OperatorType.CompEqual: OpType = OperatorType.CompNotEqual; break;
                case OperatorType.CompNotEqual: OpType = OperatorType.CompEqual; break;
                case OperatorType.CompGreater: OpType = OperatorType.CompLessThanEqual; break;
                case OperatorType.CompLessThanEqual: OpType = OperatorType.CompGreater; break;
                case OperatorType.CompLessThan: OpType = OperatorType.CompGreaterEqual; break;
                case OperatorType.CompGreaterEqual: OpType = OperatorType.CompLessThan; break;
            }
        }
    }

    /// <summary>
    /// A function call, with the number of arguments found for it
    /// </summary>
    public class RpnFunction : RpnElement
    {
        public RpnFunction(RpnToken token)
        {
            ElementType = token.ElementType;
            StrValue = token.StrValue;
        }

        public string Name
        {
            get { return StrValue; }
        }

        public int ArgCount { get; set; }
    }
}
