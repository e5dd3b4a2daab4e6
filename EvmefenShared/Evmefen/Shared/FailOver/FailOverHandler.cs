namespace Evmefen.Shared.FailOver
{
	using Evmefen.Shared.Rest;

	/// <summary>
	/// Fail over handler of the chain of responsability pattern. <see cref="Successor"/> can be set to create a chain of handlers (<see cref="FailOverHandler"/> is of the same type).
	/// </summary>
	public abstract class FailOverHandler
	{
		/// <summary>
		/// Next handler in the chain of handlers.
		/// </summary>
		public FailOverHandler Successor { get; set; }

		/// <summary>
		/// Sets the successor in the chain.
		/// </summary>
		/// <param name="successor">Successor handler in the chain.</param>
		public void SetSuccessor(FailOverHandler successor)
		{
			this.Successor = successor;
		}

		/// <summary>
		/// Method executed on failover. Must return a boolean indicating if the handler decided to stop the execution chain. True means the chain is stopped, false means the chain will be continued.
		/// </summary>
		/// <param name="response"><see cref="IResponse"/> which was caused by the error.</param>
		/// <returns><c>true</c> if chain should be stopped, otherwise <c>false</c>.</returns>
		public abstract bool Execute(IResponse response);

		/// <summary>
		/// Executes a complete handler chain.
		/// </summary>
		/// <param name="response"><see cref="IResponse"/> which was caused by the error.</param>
		public void ExecuteChain(IResponse response)
		{
			// The handler always runs before its successor is considered, so each handler sees the
			// response ahead of later ones and can end the chain by returning true.
			bool stopChain = this.Execute(response);

			if (!stopChain)
			{
				// A null successor marks the end of the chain and stops the recursion.
				if (this.Successor != null)
				{
					this.Successor.ExecuteChain(response);
				}
			}
		}
	}
}
