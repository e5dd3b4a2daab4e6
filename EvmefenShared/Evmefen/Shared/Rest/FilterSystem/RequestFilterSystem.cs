namespace Evmefen.Shared.Rest.FilterSystem
{
	using System.Collections.Generic;

	/// <summary>
	/// Basic implementation of the <see cref="IRequestFilterSystem"/> interface. Holds all filters in a list, so the order in which the filters are registered matters.
	/// </summary>
	public class RequestFilterSystem : IRequestFilterSystem
	{
		private readonly List<IRequestFilter> filters = new List<IRequestFilter>();

		/// <summary>
		/// Clears all filters which are currently registered.
		/// </summary>
		public void Clear()
		{
			this.filters.Clear();
		}

		/// <summary>
		/// Registers a new filter. 
		/// </summary>
		/// <param name="filter">Filter to register.</param>
		public void RegisterFilter(IRequestFilter filter)
		{
			this.filters.Add(filter);
		}

		/// <summary>
		/// Filters the provided request object. Will run all filters on this object and return the result.
		/// </summary>
		/// <param name="request">Request object which should be filtered.</param>
		/// <returns>Filtered request object.</returns>
		public IRequest Filter(IRequest request)
		{
			// With no filters registered, the input is returned unchanged.
			IRequest filteredRequest = request;

			foreach (IRequestFilter filter in this.filters)
			{
				// Each filter gets the previous filter's output, so registration order decides
				// what later filters see.
				filteredRequest = filter.FilterRequest(filteredRequest);
			}

			return filteredRequest;
		}

		/// <summary>
		/// Filters the provided response object. Will run all filters on this object and return the result.
		/// </summary>
		/// <param name="response">Response object which should be filtered.</param>
		/// <returns>Filtered response object.</returns>
		public IResponse Filter(IResponse response)
		{
			IResponse filteredResponse = response;

			foreach (IRequestFilter filter in this.filters)
			{
				// Responses pass through the filters in the same order as requests, not in
				// reverse.
				filteredResponse = filter.FilterResponse(filteredResponse);
			}

			return filteredResponse;
		}
	}
}
