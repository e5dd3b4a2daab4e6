namespace Evmefen.Framework.Platform
{
	/// <summary>
	/// Keeps the data a repository got from the backend; invalidated, it is stale (no cached data) but still read until new data is set.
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
				// Any assignment, including null or default, counts as cached data.
				this.HasCachedData = true;
			}
		}

		public bool HasCachedData { get; private set; }

		/// <summary>
		/// Keeps Data; only the flag drops.
		/// </summary>
		public void InvalidateCache()
		{
			this.HasCachedData = false;
		}
	}
}
