using Evmefen.Framework.Platform;
using Evmefen.Prilaza.Application.GebaeudeAufwerten;
using Evmefen.Shared.Entities;
using System;

namespace Evmefen.Prilaza.Presentation
{
	/// <summary>
	/// Hands out a building's config (its prefab and model per level) from the GebaeudeContainer asset, loaded once from the asset bundle.
	/// </summary>
	public class GebaeudeProvider : IGebauedeProvider
	{
		private GebaeudeContainer gebaeudeContainer;

		public void GetGebaeudeConfig(Gebaeude gebaeude, Action<GebaeudeConfig> callback)
		{
			// After the first load the container is reused, and the callback runs before this
			// method returns.
			if (this.gebaeudeContainer != null)
			{
				this.gebaeudeContainer.GetGebaeudeConfig(gebaeude, callback);
				return;
			}

			// On the first call the callback runs only after the bundle has loaded, on a later
			// frame. The coroutine runs on the Bootstrap singleton because this class is not a
			// MonoBehaviour.
			SingletonMonoBehaviour<Bootstrap>.Instance.StartCoroutine(AssetBundleHelper.LoadAssetBundle<GebaeudeContainer>("assets", "GebaeudeContainer", container =>
			{
				this.gebaeudeContainer = container;
				container.GetGebaeudeConfig(gebaeude, callback);
			}));
		}
	}
}
