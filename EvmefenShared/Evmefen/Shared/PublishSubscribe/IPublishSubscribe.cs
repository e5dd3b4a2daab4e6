using System;

namespace Evmefen.Shared.PublishSubscribe
{
	public interface IPublishSubscribe
	{
		//Subscribe on all messages of the given object
		void Subscribe<T> (string name, Action<T> ev);

		/// <summary>
		/// Keyed by both name and T, so the name must match the one used in Subscribe.
		/// </summary>
		void Unsubscribe<T> (string name);

		void Publish<T> (T value);
		//Unsubscribe all subscriber for the given class
		void Clear<T>();
	}
}
