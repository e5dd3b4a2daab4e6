/*
 * Plays background music on the object's AudioSource. Start plays an intro clip unless the saved
 * setting is muted. After each clip, a coroutine waits for the clip's length and then plays a
 * random title from the bundle given to SetMusicBundle. If no bundle is set when a clip ends,
 * playback stops there. Fades tween the volume from its current value to MaxVolume or zero over
 * FadeTime.
 */
using System.Collections;
using Assets.Evmefen.Framework.Platform;
using Evmefen.Prilaza.Platform;
using Evmefen.Framework.Platform.Extensions;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Music
{
	[RequireComponent(typeof (AudioSource))]
	public class MusicManager : SingletonMonoBehaviour<MusicManager>, IMusicManager
	{
		public AudioClip IntroClip;
		public AudioClip IntroShortClip;
		public float FadeTime;
		public float MaxVolume;

		private AudioSource source;
		private Evmefen.Framework.Platform.Sound.IMusicAssetBundle musicAssetBundle;
		private string currentAudioClip;
		private Coroutine clipRunningCoroutine;

		/// <summary>
		/// stops music 
		/// call this before you invoke loading of a new Scene
		/// </summary>
		public void FadeOut()
		{
			// iTween calls OnVolumeUpdate by name with each interpolated volume, so that method
			// must keep its name.
			iTween.ValueTo(
				gameObject,
				iTween.Hash(
					"from", source.volume,
					"to", 0,
					"time", FadeTime,
					"onupdate", "OnVolumeUpdate",
					"easetype", iTween.EaseType.easeInOutExpo));
		}

		public void FadeIn()
		{
			iTween.ValueTo(
				gameObject,
				iTween.Hash(
					"from", source.volume,
					"to", MaxVolume,
					"time", FadeTime,
					"onupdate", "OnVolumeUpdate",
					"easetype", iTween.EaseType.easeInOutExpo));
		}

		public void SetMusicBundle(Evmefen.Framework.Platform.Sound.IMusicAssetBundle musicBundle)
		{
			this.musicAssetBundle = musicBundle;

			// A track starts only when the source is idle, so a playing intro or title runs to its
			// end first.
			if (!source.isPlaying)
			{
				PlayNextRandomClip();
			}
		}

		public void Mute (bool value)
		{
			// source is assigned in Start, so calls made before Start are ignored.
			if(source == null)
			{
				return;
			}
			source.mute = value;
		}

		public void StartStopMusic(bool start)
		{
			try
			{
				source.Stop();
				if (clipRunningCoroutine != null)
				{
					StopCoroutine(clipRunningCoroutine);
				}
				// Passing false restarts playback with a new random title. Passing true leaves the
				// music stopped with no pending clip change.
				if (!start)
				{
					PlayNextRandomClip();
				}
			}
			catch (System.Exception ex)
			{
				Debug.LogError(string.Format("could not {0} Music! Exception: {1}", !start ? "resume" : "pause", ex.InnerException));
			}
		}

		private void Start()
		{
			source = this.GetComponent<AudioSource>();
			source.volume = MaxVolume;
			var playerPrefs = IoC.Get<IPritatorPlayerPrefs>();
			var isMusicMuted = playerPrefs.IsMusicMuted();
			Mute(isMusicMuted);
			if (!isMusicMuted)
			{
				// IntroClip plays on the first start and IntroShortClip on every later one.
				AudioClip audioClip = !playerPrefs.IsFirstStart() ? IntroShortClip : IntroClip;
				PlayClip(audioClip);
			}
		}

		private void PlayNextRandomClip()
		{
			source.clip = null;
			var titleNames = musicAssetBundle.GetTitleNames();
			string title;
			// Repicks while the pick matches the last title, so titles never repeat back to back.
			// With a single title, such as ["A"], "A" is replayed.
			do
			{
				title = titleNames.PickRandom();
			} while (title == currentAudioClip && titleNames.Length > 1);
			currentAudioClip = title;
			AudioClip clip = musicAssetBundle.GetClip(title);
			PlayClip(clip);
		}

		private void PlayClip(AudioClip clip)
		{
			try
			{
				source.clip = clip;
				source.Play();

				// Stopping the previous wait keeps one end-of-clip timer alive, so a replaced clip
				// cannot trigger an extra track change.
				if (clipRunningCoroutine != null)
				{
					StopCoroutine(clipRunningCoroutine);
				}
				clipRunningCoroutine = StartCoroutine(Coroutine_WaitForEndOfClip());
			}
			catch (System.Exception ex)
			{
				Debug.LogError("Playing a new clip was unsuccessfull. Exception: " + ex.InnerException);
			}
		}

		private void OnVolumeUpdate(float value)
		{
			source.volume = value;
		}

		private IEnumerator Coroutine_WaitForEndOfClip()
		{
			if (source == null || source.clip == null)
			{
				yield break;
			}
			// Waits the clip's length in scaled game time, not by the source's actual playback
			// position.
			yield return new WaitForSeconds(source.clip.length);
			if (musicAssetBundle == null)
			{
				clipRunningCoroutine = null;
				yield break;
			}
			PlayNextRandomClip();
		}
	}
}
