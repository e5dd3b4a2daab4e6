namespace Evmefen.Shared.PublishSubscribe
{
	using System;
	using Evmefen.Shared.InversionOfControl;

	/// <summary>
	/// Manages all publish subscribe registrations by forwaring calls for unknown generic types to a generic object.
	/// </summary>
	public class PublishSubscribe : IPublishSubscribe
	{
		/// <summary>
		/// Subscribe to published objects of type <typeparamref name="T"/>. A name is required to be able to unsubscribe later.
		/// </summary>
		/// <typeparam name="T">Type of the objects to monitor.</typeparam>
		/// <param name="name">Name of the subscription. Can later be used to unsubscribe.</param>
		/// <param name="ev">Method which should be called on publish of an object.</param>
		public void Subscribe<T>(string name, Action<T> ev)
		{
			IPublishSubscribeRegistration<T> registration = this.GetRegistrationType<T>();

			registration.Subscribe(name, ev);
		}

		/// <summary>
		/// Unsubscribes from monitored objects of type <typeparamref name="T"/>. Must be called with the correct name used in the Subscribe method.
		/// </summary>
		/// <typeparam name="T">Type of the objects currently monitored.</typeparam>
		/// <param name="name">Name which was passed to the Subscribe object.</param>
		public void Unsubscribe<T>(string name)
		{
			// Unsubscribing from a type that never had subscribers still creates its empty
			// registration.
			IPublishSubscribeRegistration<T> registration = this.GetRegistrationType<T>();

			registration.Unsubscribe(name);
		}

		/// <summary>
		/// Clears all registrations of objects of type <typeparamref name="T"/>. Removes all subscriptions with all names.
		/// </summary>
		/// <typeparam name="T">Type of the objects currently monitored.</typeparam>
		public void Clear<T>()
		{
			IPublishSubscribeRegistration<T> registration = this.GetRegistrationType<T>();

			registration.Clear();
		}

		/// <summary>
		/// Publishes an object of type <typeparamref name="T"/> to all subscribers.
		/// </summary>
		/// <typeparam name="T">Type of the object to publish.</typeparam>
		/// <param name="value">Object to publish.</param>
		public void Publish<T>(T value)
		{
			IPublishSubscribeRegistration<T> registration = this.GetRegistrationType<T>();

			registration.Publish(value);
		}

		/// <summary>
		/// Resolves the matching registration type for type <typeparamref name="T"/>.
		/// </summary>
		/// <typeparam name="T">Any type which can be used in an Publish-Subscribe system.</typeparam>
		/// <returns>Forwarding object for type <typeparamref name="T"/>.</returns>
		private IPublishSubscribeRegistration<T> GetRegistrationType<T>()
		{
			// Add ignores an existing binding. The first call for a type creates one singleton
			// registration, and every later call, from any PublishSubscribe instance, reuses it.
			// Subscriptions per type are therefore shared through the static IoC container.
			IoC.Add<IPublishSubscribeRegistration<T>>(() => new PublishSubscribeRegistration<T>(), IoCLifespan.Singleton);
			// IoC.Clear or Remove for this type drops the registration with all its subscribers,
			// and the next call starts with an empty one.
			return IoC.Get<IPublishSubscribeRegistration<T>>();
		}
	}
}
