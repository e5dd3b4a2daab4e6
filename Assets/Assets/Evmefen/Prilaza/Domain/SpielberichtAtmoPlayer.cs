/*
 * Layers background audio: a looping base sound on its own channel, plus two independent
 * coroutines that keep filling the Atmo1 and Atmo2 channels with randomly picked clips or silent
 * pauses. Play, Stop and the coroutines share the isPlaying flag. Play starts the pair only while
 * the flag is off, and Stop clears it and publishes stop events for all three channels. A
 * coroutine sees the cleared flag only when its current wait ends.
 */
using System.Collections;
using System.Collections.Generic;
using Evmefen.Prilaza.Platform.Sound;
using Evmefen.Prilaza.Presentation;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;
using UnityEngine;

namespace Assets.Evmefen.Prilaza.Domain
{
    public class SpielberichtAtmoPlayer : ISpielberichtAtmoPlayer
    {
        /// <summary>
        /// Pause lengths in seconds, used when KeineAtmoKurz or KeineAtmoLang is picked.
        /// </summary>
        private const int KeineAtmoZeitKurz = 5;
        private const int KeineAtmoZeitLang = 10;

        private bool isPlaying;

        /// <summary>
        /// The pool is sampled uniformly, so with these 8 entries each has a 1 in 8 chance and a
        /// quarter of picks are pauses; adding an entry lowers every other share.
        /// </summary>
        private readonly List<SpielberichtSounds> randomAtmos = new List<SpielberichtSounds>
        {
            SpielberichtSounds.KeineAtmoKurz,
            SpielberichtSounds.KeineAtmoLang,
            SpielberichtSounds.Anfeuern,
            SpielberichtSounds.ApplausNah,
            SpielberichtSounds.ApplausSpielzug,
            SpielberichtSounds.Fangesang,
            SpielberichtSounds.Trommeln,
            SpielberichtSounds.FangesangTrommeln
        };

        public void Play()
        {
            // The looping base sound is published on every call, even when the random layers are
            // already running.
            var publishSubscribe = IoC.Get<IPublishSubscribe>();
            var sound = new SpielberichtSoundEvent
            {
                Loop = true,
                AudioChannel = SpielberichtSoundChannel.BasisAtmoChannel,
                SpielberichtSound = SpielberichtSounds.Basisatmo
            };
            publishSubscribe.Publish(sound);

            if (!isPlaying)
            {
                isPlaying = true;
                // Each channel gets its own coroutine, so clips on Atmo1 and Atmo2 overlap freely.
                SoundSystem.Instance.StartCoroutine(PlayRandomAtmo(SpielberichtSoundChannel.Atmo1));
                SoundSystem.Instance.StartCoroutine(PlayRandomAtmo(SpielberichtSoundChannel.Atmo2));
            }
        }

        public void Stop()
        {
            // Clearing the flag first makes the coroutines exit at their next loop check; the stop
            // events silence what is already sounding.
            isPlaying = false;
            var publishSubscribe = IoC.Get<IPublishSubscribe>();
            var stopSoundEvent = new StopSoundEvent
            {
                AudioChannel = SpielberichtSoundChannel.BasisAtmoChannel
            };
            publishSubscribe.Publish(stopSoundEvent);

            publishSubscribe = IoC.Get<IPublishSubscribe>();
            stopSoundEvent = new StopSoundEvent
            {
                AudioChannel = SpielberichtSoundChannel.Atmo1
            };
            publishSubscribe.Publish(stopSoundEvent);

            publishSubscribe = IoC.Get<IPublishSubscribe>();
            stopSoundEvent = new StopSoundEvent
            {
                AudioChannel = SpielberichtSoundChannel.Atmo2
            };
            publishSubscribe.Publish(stopSoundEvent);
        }

        private IEnumerator PlayRandomAtmo(SpielberichtSoundChannel channel)
        {
            while (isPlaying)
            {
                // The integer overload of Range excludes its upper bound, giving an index from 0
                // to Count - 1.
                var soundPicked = Random.Range(0, randomAtmos.Count);
                SpielberichtSounds pickedSound = randomAtmos[soundPicked];

                if (pickedSound == SpielberichtSounds.KeineAtmoKurz)
                {
                    // A pause publishes nothing, so the channel stays silent for 5 seconds (10 in
                    // the branch below) before the flag is checked again.
                    yield return new WaitForSeconds(KeineAtmoZeitKurz);
                    continue;
                }

                if (pickedSound == SpielberichtSounds.KeineAtmoLang)
                {
                    yield return new WaitForSeconds(KeineAtmoZeitLang);
                    continue;
                }

                var publishSubscribe = IoC.Get<IPublishSubscribe>();
                var sound = new SpielberichtSoundEvent
                {
                    AudioChannel = channel,
                    SpielberichtSound = pickedSound
                };
                publishSubscribe.Publish(sound);

                // Waiting for the clip's length means the next pick starts as this clip ends.
                yield return new WaitForSeconds(SoundSystem.Instance.GetSoundLength(pickedSound));
            }
        }
    }
}
