namespace Evmefen.Framework.Platform
{
	/// <summary>
	/// Keeps the data a repository got from the backend until it is invalidated.
	/// </summary>
	public class Cache<T>
	{
		private T data;

		public T Data
		{
			get
			{
				return this.data;
			}
			set
			{
				this.data = value;
				this.HasCachedData = true;
			}
		}

		public bool HasCachedData { get; private set; }

		public void InvalidateCache()
		{
			this.data = default(T);
			this.HasCachedData = false;
		}
	}
}
