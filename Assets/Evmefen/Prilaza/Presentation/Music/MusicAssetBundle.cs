using Evmefen.Framework.Platform.Sound;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Music
{
	/// <summary>
	/// The music titles of the loaded music asset bundle.
	/// </summary>
	public class MusicAssetBundle : IMusicAssetBundle
	{
		private readonly AssetBundle assetBundle;

		public MusicAssetBundle(AssetBundle assetBundle)
		{
			this.assetBundle = assetBundle;
		}

		/// <summary>
		/// These are the names that GetClip accepts.
		/// </summary>
		public string[] GetTitleNames()
		{
			return assetBundle.GetAllAssetNames();
		}

		/// <summary>
		/// Unity's LoadAsset returns null when no asset of that name and type exists.
		/// </summary>
		public AudioClip GetClip(string name)
		{
			return assetBundle.LoadAsset<AudioClip>(name);
		}
	}
}
