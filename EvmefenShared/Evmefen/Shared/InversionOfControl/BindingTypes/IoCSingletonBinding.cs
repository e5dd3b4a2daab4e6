namespace Evmefen.Shared.InversionOfControl.BindingTypes
{
	using System;

	/// <summary>
	/// Type specific binding which instantiates an object once and only returns this object when called. So there is always only one instance of an object.
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public class IoCSingletonBinding<T> : IIoCBinding
	{
		private readonly Func<T> instanciate;

		private T instance;

		private readonly object lockObject = new object();

		/// <summary>
		/// Creates a new singleton binding using the passed instantiation method.
		/// </summary>
		/// <param name="instanciate">Method used to instantiate objects of type <typeparamref name="T"/>.</param>
		public IoCSingletonBinding(Func<T> instanciate)
		{
			this.instanciate = instanciate;
		}

		/// <summary>
		/// Returns an instance of type <typeparamref name="T"/> using the method passed in the constructor. The method will be run once and the result will be stored. On following calls the result of the first call will be returned.
		/// </summary>
		/// <returns>Object of type <typeparamref name="T"/>.</returns>
		public object GetInstance()
		{
			// The first check runs without the lock, so calls made after the instance exists skip
			// locking.
			if (instance == null)
			{
				//Add lock to be thread safe
				lock (lockObject)
				{
					//Thread check (other thread might have created instance while we waited for lock)
					if (instance == null)
					{
						// A null result is not kept as the instance, so the factory runs again on
						// the next call.
						this.instance = this.instanciate();
					}
				}
			}
			return this.instance;
		}
	}
}
