/*
 * Parser that holds a settable ILexer and turns text into a string, given a list of token
 * transformators.
 */
using System.Collections.Generic;

namespace Evmefen.Framework.Platform.Parser
{
    public interface IParser
    {
        ILexer Lexer { get; set; }
        string Parse(string text, List<ITokenTransformator> transformators);
    }
}
