namespace Evmefen.Shared.Rest
{
	using System.Collections.Generic;

	/// <summary>
	/// Represents a REST/HTTP request. Can be extended if a new request type is necessary.
	/// </summary>
	/// <typeparam name="T">The specific type of the body of the request.</typeparam>
	public class Request<T> : IRequest
	{
		/// <summary>
		/// Creates a new request and sets empty body and header.
		/// </summary>
		public Request()
		{
			// These defaults are non-null, so filters can add headers without null checks. Body
			// keeps default(T).
			this.BodyString = string.Empty;
			this.Headers = new Dictionary<string, string>();
			this.Path = string.Empty;
		}

		/// <summary>
		/// Body of the request as JSON string.
		/// </summary>
		public string BodyString 
		{ 
			get; 
			set; 
		}

		/// <summary>
		/// Body of the request.
		/// </summary>
		public T Body 
		{
			get; 
			set; 
		}

		/// <summary>
		/// Headers of the request.
		/// </summary>
		public Dictionary<string, string> Headers 
		{
			get; 
			set; 
		}

		/// <summary>
		/// Path which represents the endpoint to which the request should be sent.
		/// </summary>
		public string Path 
		{
			get; 
			set; 
		}
	}
}
