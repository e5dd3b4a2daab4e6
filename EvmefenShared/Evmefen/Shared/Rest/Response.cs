namespace Evmefen.Shared.Rest
{
	using System.Collections.Generic;

	/// <summary>
	/// Represents a REST/HTTP response. Can be extended if a new request type is necessary.
	/// </summary>
	/// <typeparam name="T">The specific type of the body of the response.</typeparam>
	public class Response<T> : IResponse
	{
		/// <summary>
		/// Creates a new response and sets empty body and header.
		/// </summary>
		public Response()
		{
			this.BodyString = string.Empty;
			this.Headers = new Dictionary<string, string>();
			// A response whose status is never set counts as a failure, because FailOverFilter
			// treats anything but 200 as one. Request stays null.
			this.HttpCode = 500;
		}

		/// <summary>
		/// Body of the response as JSON string.
		/// </summary>
		public string BodyString 
		{ 
			get; 
			set; 
		}

		/// <summary>
		/// Body of the response.
		/// </summary>
		public T Body 
		{
			get;
			set;
		}

		/// <summary>
		/// Headers of the response.
		/// </summary>
		public Dictionary<string, string> Headers 
		{ 
			get; 
			set; 
		}

		/// <summary>
		/// Http statuscode of the response (e.g. 200 for successfully processed or 500 for internal error).
		/// </summary>
		public int HttpCode 
		{ 
			get; 
			set; 
		}

		/// <summary>
		/// Request object corresponding to this response.
		/// </summary>
		public IRequest Request 
		{ 
			get; 
			set; 
		}
	}
}
