namespace Evmefen.Shared.Services
{
	using Evmefen.Shared.Contract;
	using Evmefen.Shared.InversionOfControl;
	using Evmefen.Shared.PublishSubscribe;
	using Evmefen.Shared.Rest;
	using Evmefen.Shared.Rest.FilterSystem;
	using System;

	/// <summary>
	/// Base class for all proxies which can send requests to the server. They create an <see cref="IRequest"/> for all these requests and encapsule the creation and sending of these requests.
	/// </summary>
	public class BackendProxy
	{
		/// <summary>
		/// Returns the injected <see cref="IPublishSubscribe"/> of the system via the <see cref="IoC"/>.
		/// </summary>
		public IPublishSubscribe PubSub 
		{ 
			// These are looked up in the IoC on every access, never kept, so each call gets
			// whatever is registered then.
			get 
			{ 
				return IoC.Get<IPublishSubscribe>();
			} 
		}

		/// <summary>
		/// Returns the injected <see cref="IJSONSerializer"/> of the system via the <see cref="IoC"/>.
		/// </summary>
		public IJSONSerializer JSONSerializer
		{
			get
			{
				return IoC.Get<IJSONSerializer>();
			}
		}

		/// <summary>
		/// Returns the injected <see cref="IRequestFilterSystem"/> of the system via the <see cref="IoC"/>.
		/// </summary>
		public IRequestFilterSystem FilterSystem
		{
			get
			{
				return IoC.Get<IRequestFilterSystem>();
			}
		}

		/// <summary>
		/// Returns the injected <see cref="IWWW"/> of the system via the <see cref="IoC"/>.
		/// </summary>
		public IWWW WWW
		{
			get
			{
				return IoC.Get<IWWW>();
			}
		}

		/// <summary>
		/// Sends a request to the backend.
		/// </summary>
		/// <typeparam name="TResult">Type of the expected result.</typeparam>
		/// <typeparam name="TBody">Type of the request body.</typeparam>
		/// <param name="path">HTTP path of the endpoint.</param>
		/// <param name="body">Request body of type <typeparamref name="TBody"/>.</param>
		/// <param name="callback">Callback which contains the response of the request.</param>
		protected void SendRequest<TResult, TBody>(string path, TBody body, Action<Response<TResult>> callback)
		{
			Request<TBody> request = new Request<TBody>();
			request.Body = body;

			// The body is serialized before the filters run, so filters already see BodyString.
			request.BodyString = this.JSONSerializer.GetJSON(body);
			request.Path = path;

			// A filter must hand back a Request<TBody>. Any other IRequest makes this cast throw
			// InvalidCastException.
			request = (Request<TBody>)this.FilterSystem.Filter(request);

			this.PubSub.Publish((IRequest)request);
			this.PubSub.Publish(request);

			this.WWW.SendRequest<TResult, TBody>(request, (Response<TResult> resp) =>
				{
					ProcessResponse(resp, callback);
				});
		}

		/// <summary>
		/// Process the response to a request and run the callback.
		/// </summary>
		/// <typeparam name="TResult">Type of the result.</typeparam>
		/// <param name="response">Response which was received by the server.</param>
		/// <param name="callback">Callback which will be run after the response was proceeded.</param>
		private void ProcessResponse<TResult>(Response<TResult> response, Action<Response<TResult>> callback)
		{
			// Only a 200 answer is deserialized. For any other code Body is not set here, so
			// callbacks must check HttpCode before using it.
			if (response.HttpCode == 200)
			{
				response.Body = this.JSONSerializer.GetObject<TResult>(response.BodyString);
			}

			// Response filters run after deserialization and must return the same
			// Response<TResult> type, or the cast below throws.
			IResponse r = this.FilterSystem.Filter((IResponse)response);
			Response<TResult> result = (Response<TResult>)r;

			this.PubSub.Publish((IResponse)result);
			this.PubSub.Publish(result);

			// Runs for every answer, failed ones included, after subscribers have been told.
			callback(result);
		}
	}
}
