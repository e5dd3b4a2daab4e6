/*
 * Lexer contract with settable begin and end delimiter characters and a Tokenize call that
 * produces a Token list.
 */
using System.Collections.Generic;

namespace Evmefen.Framework.Platform.Parser
{
    public interface ILexer
    {
        char BeginToken { get; set; }
        char EndToken { get; set; }
        List<Token> Tokenize(string text);
    }
}
