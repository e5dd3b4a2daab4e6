namespace Evmefen.Shared.PublishSubscribe
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	/// <summary>
	/// Manages all registrations for a specific type <typeparamref name="T"/>. Is never reinstantiated as functions are generic.
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public class PublishSubscribeRegistration<T> : IPublishSubscribeRegistration<T>
	{
		/// <summary>
		/// Names are the keys, so there is at most one handler per name. Dictionary throws on a
		/// null name.
		/// </summary>
		private readonly Dictionary<string, Action<T>> registrations = new Dictionary<string, Action<T>>();

		/// <summary>
		/// Adds a new subscription for the type <typeparamref name="T"/>. Add the name in order to be able to unsubscribe later.
		/// </summary>
		/// <param name="name">Name which can later be used to unsubscribe.</param>
		/// <param name="ev">Called method on publish of an object.</param>
		public void Subscribe(string name, Action<T> ev)
		{
			if (!this.registrations.ContainsKey(name))
			{
				this.registrations.Add(name, ev);
			}
			else
			{
				// Subscribing again under an existing name replaces the earlier handler instead of
				// adding a second one.
				this.registrations[name] = ev;
			}
		}

		/// <summary>
		/// Unsubscribes a subscription by removing the name and with it the called method.
		/// </summary>
		/// <param name="name">Name used in the subscription.</param>
		public void Unsubscribe(string name)
		{
			// Unknown names are ignored.
			if (this.registrations.ContainsKey(name))
			{
				this.registrations.Remove(name);
			}
		}

		/// <summary>
		/// Removes all subscriptions by removing all methods called.
		/// </summary>
		public void Clear()
		{
			this.registrations.Clear();
		}

		/// <summary>
		/// Publishes the object to all subscribers calling all subscribed methods with parameter of type <typeparamref name="T"/>.
		/// </summary>
		/// <param name="value">Object to publish.</param>
		public void Publish(T value)
		{
			// The values are copied with ToList, so handlers can subscribe or unsubscribe while
			// publishing without breaking the loop. Such changes take effect from the next
			// publish.
			foreach (Action<T> publish in this.registrations.Values.ToList())
			{
				publish(value);
			}
		}
	}
}
