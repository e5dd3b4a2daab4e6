/*
 * Once assets, login and the main workflow are ready, this startup step loads four atlas textures
 * from the "assets" bundle in parallel coroutines. It binds each one as a global shader texture
 * and finishes when all four have arrived. The loaded textures are kept in static fields.
 */
using Evmefen.Prilaza.Presentation;
using Evmefen.Framework.Platform;
using System.Collections;
using UnityEngine;

namespace Evmefen.Prilaza.Application.AppStart.Commands
{
	public class ShaderSetupStartCommand : AppStartCommand
	{
		public const string ShaderKeyExtendTexKey = "_ExtendTex";
		public const string ShaderKeyMainTexKey = "_MainTex";
		public const string ShaderKeyGroundTexKey = "_GroundTex";
		public const string ShaderKeyShadowMapKey = "_ShadowMap";

		private const string Name = "ShaderSetupStartCommand";

		private static Texture2D extendTexture;
		private static Texture2D mainTexture;
		private static Texture2D groundTexture;
		private static Texture2D shadowMapTexture;

		private int assetCount;

		public ShaderSetupStartCommand() : base(Name, false)
		{
			BucketCount = 5;
		}

		public override IEnumerator Execute()
		{
			yield return WaitForDependencies("AssetBundleCommand", "LoginCommand", "MainWorkflowCommand");

			startTime = Time.time;

			// Counts the outstanding loads; each callback decrements it, and the command is done
			// when it reaches zero.
			assetCount = 4;

			SingletonMonoBehaviour<Bootstrap>.Instance.StartCoroutine(AssetBundleHelper.LoadAssetBundle<Texture2D>("assets", "Atlas_Extended", (texture) => { extendTexture = OnAtlasTextureFirstLoaded(texture, ShaderKeyExtendTexKey); }));
			SingletonMonoBehaviour<Bootstrap>.Instance.StartCoroutine(AssetBundleHelper.LoadAssetBundle<Texture2D>("assets", "AtlasBuildings", (texture) => { mainTexture = OnAtlasTextureFirstLoaded(texture, ShaderKeyMainTexKey); }));
			SingletonMonoBehaviour<Bootstrap>.Instance.StartCoroutine(AssetBundleHelper.LoadAssetBundle<Texture2D>("assets", "AtlasGround", (texture) => { groundTexture = OnAtlasTextureFirstLoaded(texture, ShaderKeyGroundTexKey); }));
			SingletonMonoBehaviour<Bootstrap>.Instance.StartCoroutine(AssetBundleHelper.LoadAssetBundle<Texture2D>("assets", "AtlasShadow", (texture) => { shadowMapTexture = OnAtlasTextureFirstLoaded(texture, ShaderKeyShadowMapKey); }));
			
			yield return WaitForIsDone();
		}
		
		private Texture2D OnAtlasTextureFirstLoaded(Texture2D texture, string key)
		{
			Shader.SetGlobalTexture(key, texture);
			// Spreads the remaining progress evenly over the loads still pending, so with four
			// loads it goes 0, 25, 50, 75 and reaches exactly 100 on the last callback.
			FinishedPercentage += (100.0m - FinishedPercentage) / assetCount;
			assetCount--;
			IsDone = assetCount <= 0;
			return texture;
		}
	}
}
