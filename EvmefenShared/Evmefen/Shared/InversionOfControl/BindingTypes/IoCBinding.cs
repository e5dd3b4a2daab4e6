namespace Evmefen.Shared.InversionOfControl.BindingTypes
{
	using System;

	/// <summary>
	/// Type specific binding which only knows how to instantiate objects of a specific type: <typeparamref name="T"/>.
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public class IoCBinding<T> : IIoCBinding
	{
		/// <summary>
		/// Nothing is cached here. Every GetInstance call runs this factory, so the factory alone
		/// decides whether callers get new or shared objects.
		/// </summary>
		private readonly Func<T> createInstance;
		
		/// <summary>
		/// Creates a new typed binding using the passed instantiation method.
		/// </summary>
		/// <param name="createInstance">Method used to instantiate objects of type <typeparamref name="T"/>.</param>
		public IoCBinding(Func<T> createInstance)
		{
			this.createInstance = createInstance;
		}

		/// <summary>
		/// Returns an instance of type <typeparamref name="T"/> using the method passed in the constructor. 
		/// </summary>
		/// <returns>Object of type <typeparamref name="T"/>.</returns>
		public object GetInstance()
		{
			// Exceptions thrown by the factory reach the caller of GetInstance unchanged.
			return this.createInstance();
		}
	}
}
