namespace Evmefen.Shared.Rest.Filter
{
	using Evmefen.Shared.Command;
	using Evmefen.Shared.FailOver;
	using Evmefen.Shared.InversionOfControl;
	using Evmefen.Shared.Rest.FilterSystem;

	/// <summary>
	/// Fail over filter which executes a chain of handlers whenever a failing request was responded.
	/// </summary>
	public class FailOverFilter : IFailOverFilter
	{
		public ICommandPipeline CommandPipeline
		{
			get
			{
				// The pipeline is resolved on every access, so a binding replaced through IoC.Set
				// applies at once. This throws if nothing is bound.
				return IoC.Get<ICommandPipeline>();
			}
		}

		/// <summary>
		/// Holds the first handler of the fail over handler chain.
		/// </summary>
		private FailOverHandler handler = null;

		/// <summary>
		/// Registers the first handler of the fail over handler chain.
		/// </summary>
		/// <param name="firstHandlerInChain">First handler in the chain.</param>
		public void RegisterFailOverChain(FailOverHandler firstHandlerInChain)
		{
			this.handler = firstHandlerInChain;
		}

		/// <summary>
		/// Returns the unchanged request.
		/// </summary>
		/// <param name="request">Request to filter.</param>
		/// <returns>Filtered request.</returns>
		public IRequest FilterRequest(IRequest request)
		{
			return request;
		}

		/// <summary>
		/// Processes the responde by checking the http status code. If this is not 200, the command pipeline will be cleared and the fail over handler chain will be executed. All pending command execution requests will be thrown away, so commands that only have to
		/// operate if the user performs another action for example won't be executed in the error case.
		/// </summary>
		/// <param name="response">Response to filter.</param>
		/// <returns>Unchanged response.</returns>
		public IResponse FilterResponse(IResponse response)
		{
			// Every code other than 200 counts as a failure, including other 2xx codes and the 500
			// a new Response starts with.
			if (response.HttpCode != 200)
			{
				// The pipeline is cleared before the handlers run, so commands that handlers queue
				// are kept.
				this.CommandPipeline.Clear();
				if (this.handler != null)
				{
					this.handler.ExecuteChain(response);
				}
			}
			return response;
		}
	}
}
