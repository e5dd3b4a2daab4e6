using System;

namespace Evmefen.Shared.PublishSubscribe
{
	public interface IPublishSubscribeRegistration<T>
	{
		//Subscribe
		void Subscribe(string name, Action<T> ev);

		//Unsubscribe
		void Unsubscribe(string name);

		/// <summary>
		/// Per-type variant of IPublishSubscribe: T is fixed by the interface, not per call.
		/// </summary>
		void Publish(T value);

		//Unsubscribe all subscriber for the given class
		void Clear();
	}
}
