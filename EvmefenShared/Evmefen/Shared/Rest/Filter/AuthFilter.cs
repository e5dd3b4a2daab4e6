namespace Evmefen.Shared.Rest.Filter
{
	using Evmefen.Shared.Rest.FilterSystem;
	using System.Collections.Generic;

	/// <summary>
	/// Adds authentication tokens to requests and reads them from the responses.
	/// </summary>
	public class AuthFilter : IAuthFilter
	{
		public static readonly string TokenHeaderKey = "Authorization";
		public static readonly string UserIdHeaderKey = "AuthorizationUserId";

		public static readonly string TokenPrefix = "Bearer ";

		public static readonly string PrilazaUserIdClaim = "ServiceFabricUserId";
		
		/// <summary>
		/// Both start empty, so requests sent before a response carried these headers go out with
		/// empty header values.
		/// </summary>
		private string userId = string.Empty;
		private string token = string.Empty;

		public string UserId
		{
			get
			{
				return this.userId;
			}
		}

		/// <summary>
		/// Adds the authentication tokens (Authorization and AuthorizationUserId) to the request.
		/// </summary>
		/// <param name="request">Request to filter.</param>
		/// <returns>Request with authentication headers.</returns>
		public IRequest FilterRequest(IRequest request)
		{
			// Dictionary.Add throws if the request already holds either key, so this filter must
			// run only once per request.
			request.Headers.Add(TokenHeaderKey, this.token);
			request.Headers.Add(UserIdHeaderKey, this.userId);

			return request;
		}

		/// <summary>
		/// Extracts the authentication tokens from the response object. The response will be returned unchanged.
		/// </summary>
		/// <param name="response">Response to the request.</param>
		/// <returns>Unchanged response.</returns>
		public IResponse FilterResponse(IResponse response)
		{
			foreach (KeyValuePair<string, string> header in response.Headers)
			{
				// Keys are compared case-insensitively, so header names in any case match. If
				// several headers match, the last one wins. Missing headers leave the stored
				// values unchanged.
				string key = header.Key.ToLowerInvariant();

				if (key == TokenHeaderKey.ToLowerInvariant())
				{
					this.token = header.Value;
				}
				else if (key == UserIdHeaderKey.ToLowerInvariant())
				{
					this.userId = header.Value;
				}
			}

			return response;
		}

		/// <summary>
		/// Returns the current authorization.
		/// Call FilterResponse with a response of the LoginProxy beforehand because otherwise the authorization will be empty.
		/// </summary>
		/// <returns>Authorization headers with token and user id.</returns>
		public Dictionary<string, string> GetAuthorization()
		{
			Dictionary<string, string> auth = new Dictionary<string, string>();
			auth.Add(TokenHeaderKey, this.token);
			auth.Add(UserIdHeaderKey, this.userId);
			return auth;
		}

		/// <summary>
		/// Clears the authorization.
		/// </summary>
		public void ClearAuthorization()
		{
			this.token = string.Empty;
			// The next requests carry empty header values until a response sets them again.
			this.userId = string.Empty;
		}
	}
}
