/*
 * A piece of text produced by Lexer, with flags telling which delimiters enclosed it.
 */
namespace Evmefen.Framework.Platform.Parser
{
	public class Token
	{
		public bool HasBeginToken { get; set; }

		public bool HasEndToken { get; set; }

		public string TokenContent { get; set; }
	}
}
