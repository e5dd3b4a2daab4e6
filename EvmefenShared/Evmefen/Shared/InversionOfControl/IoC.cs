namespace Evmefen.Shared.InversionOfControl
{
	using Evmefen.Shared.InversionOfControl.BindingTypes;
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// Static Inversion of Control container. Stores all bindings between typeof(T) and instantiating methods for T.
	/// </summary>
	public static class IoC
	{
		/// <summary>
		/// Keys are the exact requested type. A binding for an interface is not found when asking
		/// for an implementing type, and the reverse also holds.
		/// </summary>
		private static readonly Dictionary<Type, IIoCBinding> Bindings = new Dictionary<Type, IIoCBinding>();

		/// <summary>
		/// Adds a new binding from type T to a method which creates an instance of this type, unless a binding for T already exists.
		/// </summary>
		/// <typeparam name="T">Type which the should be retrievable via the container.</typeparam>
		/// <param name="bindingFunction">Function which will create an instance of an object of type T.</param>
		public static void Add<T>(Func<T> bindingFunction,IoCLifespan lifespan)
		{
			Type type = typeof(T);
			lock (Bindings)
			{
				// The first binding wins, and a later Add for the same type is silently ignored.
				// Use Set to replace a binding.
				if (!Bindings.ContainsKey(type))
				{
					Bindings.Add(type, CreateBinding(bindingFunction, lifespan));
				}
			}
		}

		/// <summary>
		/// Clears all bindings.
		/// </summary>
		public static void Clear()
		{
			lock (Bindings)
			{
				Bindings.Clear();
			}
		}

		/// <summary>
		/// The dictionary is new, but the binding objects are shared. After a restore, singleton
		/// bindings still return the instances they already created.
		/// </summary>
		public static Dictionary<Type, IIoCBinding> GetSnapshot()
		{
			Dictionary<Type, IIoCBinding> snapshot = new Dictionary<Type, IIoCBinding>();
			foreach (KeyValuePair<Type, IIoCBinding> binding in Bindings)
			{
				snapshot.Add(binding.Key, binding.Value);
			}

			return snapshot;
		}

		public static void SetSnapshot(Dictionary<Type, IIoCBinding> bindings)
		{
			// All current bindings are replaced by those passed in. Later Add or Set calls do not
			// change the passed dictionary.
			Bindings.Clear();
			foreach (KeyValuePair<Type, IIoCBinding> binding in bindings)
			{
				Bindings.Add(binding.Key, binding.Value);
			}
		}
		
		/// <summary>
		/// Returns an instance of type T. Throws an ArgumentException, if there is no binding for type T available.
		/// </summary>
		/// <typeparam name="T">Type of the instance.</typeparam>
		/// <returns>Instance of type T.</returns>
		public static T Get<T>()
		{
			Type type = typeof(T);
			if (Bindings.ContainsKey(type))
			{
				// The binding's lifespan decides whether this returns a new object or the stored
				// singleton.
				return (T)Bindings[type].GetInstance();
			}
			else
			{
				throw new ArgumentException(string.Format("Binding for T ({0}) not found.", type.FullName));
			}
		}

		/// <summary>
		/// Removes the binding for type T from the container.
		/// </summary>
		public static void Remove<T>()
		{
			Type type = typeof(T);
			if (Bindings.ContainsKey(type))
			{
				Bindings.Remove(type);
			}
		}

		/// <summary>
		/// Sets a binding between T and an instantiating method. Will overwrite any existing bindings.
		/// </summary>
		/// <typeparam name="T">Type which should be bound to the instantiating method.</typeparam>
		/// <param name="bindingFunction">Method which instantiates an object of type t.</param>
		public static void Set<T>(Func<T> bindingFunction,IoCLifespan lifespan)
		{
			Type type = typeof(T);
			lock (Bindings)
			{
				if (!Bindings.ContainsKey(type))
				{
					// Add takes the same lock again. C# locks are reentrant on one thread, so this
					// does not deadlock.
					Add(bindingFunction, lifespan);
				}
				else
				{
					Bindings[type] = CreateBinding(bindingFunction, lifespan);
				}
			}
		}

		private static IIoCBinding CreateBinding<T>(Func<T> bindingFunction, IoCLifespan lifespan)
		{
			// Any lifespan other than Singleton gets a binding that runs the factory on every
			// call.
			if (lifespan == IoCLifespan.Singleton)
			{
				return new IoCSingletonBinding<T>(bindingFunction);
			}

			return new IoCBinding<T>(bindingFunction);
		}
	}
}
