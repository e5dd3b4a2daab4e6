/*
 * Plays and stops game audio on the AudioSource components of one GameObject, driven by
 * publish-subscribe events. Awake collects the sources and applies the saved mute setting. Start
 * turns each inspector-filled clip dictionary into an int-keyed lookup and subscribes one handler
 * per event type. Each event resolves to a clip and a channel index, and playing a clip stops
 * whatever that channel was playing. Torserie impact sounds instead rotate through the channels so
 * that consecutive impacts can overlap.
 */
namespace Evmefen.Prilaza.Platform.Sound
{
    using System.Collections.Generic;
    using System.Linq;
    using Platform.Settings;
    using Presentation;
    using Presentation.SerializableDictionaries;
    using Shared.InversionOfControl;
    using Shared.PublishSubscribe;
    using UnityEngine;

    [RequireComponent(typeof(AudioSource))]
    public class SoundSystem : SingletonMonoBehaviour<SoundSystem>
    {
        private AudioSource[] audioChannels;
        /// <summary>
        /// Next channel for Torserie impact sounds, starting at 0 and advanced after each impact.
        /// </summary>
        private int torserieImpactChannel;

        public AllgemeinSoundsDictionary AllgemeinSoundsDictionary = new AllgemeinSoundsDictionary();
        public SpielberichtSoundsDictionary SpielberichtSoundsDictionary = new SpielberichtSoundsDictionary();
        public TorserieSoundsDictionary TorserieSoundsDictionary = new TorserieSoundsDictionary();
        public ErgebnisSoundsDictionary ErgebnisSoundsDictionary = new ErgebnisSoundsDictionary();
        public ClaimLootboxSoundsDictionary ClaimLootboxSoundsDictionary = new ClaimLootboxSoundsDictionary();

        public void Start()
        {
            IoC.Get<IPublishSubscribe>().Subscribe<AllgemeinSoundEvents>(
                nameof (SoundSystem),
                PlaySound);

            // Keys are converted to int so the generic PlaySound can look up clips through
            // GetSoundIndex. The lookup is a new dictionary built once at Start.
            var spielberichtDict = SpielberichtSoundsDictionary.ToDictionary(x => (int)x.Key, val => val.Value);
            IoC.Get<IPublishSubscribe>().Subscribe<SpielberichtSoundEvent>(
                nameof (SoundSystem),
                x => PlaySound(x, spielberichtDict));
            
            var torserieDict = TorserieSoundsDictionary.ToDictionary(x => (int)x.Key, val => val.Value);
            IoC.Get<IPublishSubscribe>().Subscribe<TorserieSoundEvent>(
                nameof (SoundSystem),
                x => PlaySound(x, torserieDict));
            
            var ergebnisDict = ErgebnisSoundsDictionary.ToDictionary(x => (int)x.Key, val => val.Value);
            IoC.Get<IPublishSubscribe>().Subscribe<ErgebnisSoundEvent>(
                nameof (SoundSystem),
                x => PlaySound(x, ergebnisDict));
            
            var claimlootboxDict = ClaimLootboxSoundsDictionary.ToDictionary(x => (int)x.Key, val => val.Value);
            IoC.Get<IPublishSubscribe>().Subscribe<ClaimLootboxSoundEvent>(
                nameof (SoundSystem),
                x => PlaySound(x, claimlootboxDict));
            
            IoC.Get<IPublishSubscribe>().Subscribe<StopSoundEvent>(
                nameof (SoundSystem),
                StopSound);
        }

        public float GetSoundLength(SpielberichtSounds sound)
        {
            // Returns the length of the assigned clip in seconds.
            return SpielberichtSoundsDictionary[sound].length;
        }

        public void Mute(bool value)
        {
            // Awake calls this, so the guard only matters if Mute runs before Awake has collected
            // the sources.
            if (audioChannels == null || audioChannels.Length <= 0)
            {
                return;
            }

            foreach (var audioSource in audioChannels)
            {
                audioSource.mute = value;
            }
        }

        protected void Awake()
        {
            audioChannels = GetComponents<AudioSource>();

            // One AudioSource is expected per AudioChannels value, and a mismatch is only logged
            // while startup continues.
            if (audioChannels.Length != System.Enum.GetValues(typeof (AudioChannels)).Length)
            {
                Debug.LogError(string.Format("Amount of AudioSources is not correct: expected audiosources: {0}, found: {1}", System.Enum.GetValues(typeof(AudioChannels)).Length, audioChannels.Length));
            }

            Mute(IoC.Get<IPritatorPlayerPrefs>().IsSoundMuted());
        }

        private void PlaySound<T>(T baseSound, Dictionary<int, AudioClip> soundEventDictionary) where T : BaseSoundEvent
        {
            // Missing or unassigned clips are logged with their numeric index and skipped.
            if (!soundEventDictionary.ContainsKey(baseSound.GetSoundIndex()) ||
                soundEventDictionary[baseSound.GetSoundIndex()] == null)
            {
                Debug.LogWarning(string.Format("{0} sound not found!", baseSound.GetSoundIndex()));
                return;
            }

            // Torserie events bypass their own channel index and go through the rotating channel
            // logic.
            if (baseSound is TorserieSoundEvent)
            {
                PlayTorserieSound(baseSound, soundEventDictionary);
            }
            else
            {
                PlayClip(soundEventDictionary[baseSound.GetSoundIndex()], baseSound.GetChannelIndex(), baseSound.Loop);
            }
        }

        private void PlayTorserieSound<T>(T baseSound, Dictionary<int, AudioClip> soundEventDictionary) where T : BaseSoundEvent
        {
            var torserieSoundEvent = baseSound as TorserieSoundEvent;
            // Only the Impact sound is played here, so other Torserie sounds reach this method but
            // produce no audio.
            if (torserieSoundEvent != null && torserieSoundEvent.TorserieSound == TorserieSounds.Impact)
            {
                PlayClip(soundEventDictionary[baseSound.GetSoundIndex()], torserieImpactChannel, baseSound.Loop);
                torserieImpactChannel++;

                // Wraps back to the index of AudioChannels.Channel1 once the counter passes the
                // last source. For example, with four sources, impacts after the first cycle run
                // from Channel1 through index 3.
                if (torserieImpactChannel >= audioChannels.Length)
                {
                    torserieImpactChannel = (int)AudioChannels.Channel1;
                }
            }
        }

        private void PlaySound(AllgemeinSoundEvents soundType)
        {
            if (!AllgemeinSoundsDictionary.ContainsKey(soundType) || AllgemeinSoundsDictionary[soundType] == null)
            {
                Debug.LogWarning(string.Format("{0} sound not found!", soundType));
                return;
            }

            // General sound events always play once, on channel 0.
            PlayClip(AllgemeinSoundsDictionary[soundType], 0, false);
        }

        private void StopSound(StopSoundEvent soundEvent)
        {
            // The channel enum value is used directly as the AudioSource index, and clearing the
            // clip leaves the source empty until the next PlayClip.
            audioChannels[(int)soundEvent.AudioChannel].Stop();
            audioChannels[(int)soundEvent.AudioChannel].clip = null;
        }

        private void PlayClip(AudioClip clip, int channel, bool loop)
        {
            // Stopping first makes the new clip replace the channel's current sound instead of
            // mixing with it. Loop is set before Play so it applies to this clip.
            audioChannels[channel].Stop();
            audioChannels[channel].loop = loop;
            audioChannels[channel].clip = clip;
            audioChannels[channel].Play();
        }
    }
}
