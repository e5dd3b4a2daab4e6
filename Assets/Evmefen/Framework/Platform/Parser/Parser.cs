/*
 * Rewrites the delimited parts of a text. The lexer splits the text, and each fully delimited
 * token's content passes through every transformator in list order, then is wrapped again in
 * ReplacerBeginToken and ReplacerEndToken. Tokens with one delimiter or none are written back with
 * the lexer's own delimiters, so unmatched characters come through unchanged.
 */
namespace Evmefen.Framework.Platform.Parser
{
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;

	public class Parser : IParser
	{
		public static readonly char DefaultBeginToken = '<';

		public static readonly char DefaultEndToken = '>';

		public static readonly char ReplacerBeginToken = '<';

		public static readonly char ReplacerEndToken = '>';

		public Parser()
		{
		}

		public ILexer Lexer { get; set; }

		public string Parse(string text, List<ITokenTransformator> transformators)
		{
			this.EnsureLexer();

			// Text that lacks either delimiter is returned as it is, without tokenizing.
			if (!text.Contains(this.Lexer.BeginToken) || !text.Contains(this.Lexer.EndToken))
			{
				return text;
			}

			StringBuilder result = new StringBuilder();

			List<Token> tokens = this.Lexer.Tokenize(text);
			foreach (var tokenText in tokens)
			{
				if (tokenText.HasBeginToken && tokenText.HasEndToken)
				{
					result.Append(ReplacerBeginToken);

					string transformResult = tokenText.TokenContent;
					foreach (var transformator in transformators)
					{
						// Each transformator receives the previous one's output; an empty list
						// leaves the content unchanged.
						transformResult = transformator.Transform(transformResult);
					}

					result.Append(transformResult);

					result.Append(ReplacerEndToken);
				}
				else if (!tokenText.HasBeginToken && !tokenText.HasEndToken)
				{
					result.Append(tokenText.TokenContent);
				}
				else if (!tokenText.HasBeginToken && tokenText.HasEndToken)
				{
					result.Append(tokenText.TokenContent);
					result.Append(this.Lexer.EndToken);
				}
				else if (tokenText.HasBeginToken && !tokenText.HasEndToken)
				{
					result.Append(this.Lexer.BeginToken);
					result.Append(tokenText.TokenContent);
				}
			}

			return result.ToString();
		}

		/// <summary>
		/// Lexer can be set from outside. Only when it is unset is the default '&lt;' '&gt;' lexer
		/// created, on the first Parse call.
		/// </summary>
		private void EnsureLexer()
		{
			if (this.Lexer == null)
			{
				this.Lexer = new Lexer(DefaultBeginToken, DefaultEndToken);
			}
		}
	}
}
