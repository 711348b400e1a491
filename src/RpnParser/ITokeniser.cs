using System.Collections.Generic;
using System.Linq;

namespace RpnParser
{
    /// <summary>
    /// Defines a component able to tokenise a source expression
    /// </summary>
    public interface ITokeniser
    {
        /// <summary>
        /// Tokenises a source expression into component tokens
        /// </summary>
        /// <param name="expression">The source expression to be tokenised</param>
        /// <returns>A list of tokens extracted from the source expression</returns>
        List<RpnToken> Tokenise(string expression);

        /// <summary>
        /// Given an operator token, create an instance of the appropriate operator
        /// </summary>
        /// <param name="token">An operator token instance</param>
        /// <returns>An instance of the operator specified by the token</returns>
        RpnOperator CreateOperator(RpnToken token);
    }
}
