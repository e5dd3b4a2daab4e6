/*
 * Splits text into Token objects on a begin and an end delimiter character, recording which
 * delimiters enclosed each piece so Parser can rebuild or transform it. Tokenize walks the text
 * once, collecting characters in Token and closing each piece through ProcessCurrentToken.
 */
namespace Evmefen.Framework.Platform.Parser
{
	using System.Collections.Generic;

	public class Lexer : ILexer
	{
		public Lexer(char beginToken, char endToken)
		{
			this.BeginToken = beginToken;
			this.EndToken = endToken;
		}

		public char BeginToken { get; set; }

		public char EndToken { get; set; }

		private string Token { get; set; }

		private Token CurrentToken { get; set; }

		private List<Token> Tokens { get; set; }

		/// <summary>
		/// With '&lt;' and '&gt;', "a&lt;b&gt;c" gives plain "a", then "b" with both flags, then
		/// plain "c". An end delimiter with no open token, as in "x&gt;y", yields "x" with only
		/// HasEndToken set.
		/// </summary>
		public List<Token> Tokenize(string text)
		{
			this.Tokens = new List<Token>();
			this.CurrentToken = null;
			this.Token = string.Empty;

			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] == this.BeginToken)
				{
					// A begin delimiter flushes any pending text first. A second '<' before a '>'
					// leaves the first piece as a token with only HasBeginToken set.
					this.ProcessCurrentToken();

					this.CurrentToken = new Token();
					this.CurrentToken.HasBeginToken = true;
				}
				else if (text[i] == this.EndToken)
				{
					if (this.CurrentToken == null)
					{
						this.CurrentToken = new Token();
						this.CurrentToken.HasEndToken = true;
					}
					else
					{
						this.CurrentToken.HasEndToken = true;
					}

					this.ProcessCurrentToken();
				}
				else
				{
					this.Token += text[i];
				}
			}

			this.ProcessCurrentToken();

			return this.Tokens;
		}

		private void ProcessCurrentToken()
		{
			// An open token is added even when its content is empty; plain text is added only when
			// it is not empty.
			if (this.CurrentToken != null)
			{
				this.CurrentToken.TokenContent = this.Token;
				this.Tokens.Add(this.CurrentToken);

				this.CurrentToken = null;
				this.Token = string.Empty;
			}
			else if (!string.IsNullOrEmpty(this.Token))
			{
				this.Tokens.Add(new Token { TokenContent = this.Token });
				this.Token = string.Empty;
			}
		}
	}
}
