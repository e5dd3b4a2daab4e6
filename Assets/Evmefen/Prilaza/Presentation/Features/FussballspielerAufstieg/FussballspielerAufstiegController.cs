using System;
using UnityEngine;

using Evmefen.Framework.Presentation;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Presentation.Generic.FussballspielerCard;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Presentation.Features.FussballspielerAufstieg
{
    /// <summary>
    /// Runs the player promotion sequence. Animation events and taps move it forward, and a touch
    /// anywhere skips the clip that is playing.
    /// </summary>
    public class FussballspielerAufstiegController : BaseController<FussballspielerAufstiegView>
    {
        public Animator SpieleraufstiegControllerAnimator;
        public Animator PlayerBarAnimator;
        public Animator SpielerStaerkeAnimator;
        public Animator MaxFrischeGainAnimator;
        public Animator FaehigkeitGainAnimator;
        public Animator ClublevelGainAnimator;
        public Animator ClublevelBarAnimator;
        public Animator TextStreakAnimator;
        public Animator SpielerAvatarAnimator;

        private const string ShowClublevel = "ShowClublevel";
        private const string ShowFrische = "ShowFrische";
        private const string ShowFaehigkeit = "ShowFaehigkeit";
        private const string PlayerBarIntro = "PlayerBarIntro";
        private const string PlayerBarShake = "PlayerBarShake";
        private const string SpielerStaerke = "SpielerStaerke";
        private const string MaxFrischeGain = "MaxFrischeGain";
        private const string FaehigkeitGain = "FaehigkeitGain";
        private const string ClublevelGain = "ClublevelGain";
        private const string ClublevelBar = "ClublevelBar";
        private const string SpielerAvatar = "SpielerAvatar";

        private FussballspielerAufstiegAnimState animState;
        private bool isTapAllowed;
        private FussballspielerCandidate fussballspielerCandidate;

        private TKTapRecognizer tapRecognizer;
        private TKAnyTouchRecognizer anytouchRecognizer;

        /// <summary>
        /// Set by Play for skippable clips and cleared by some skip handlers. While it is false,
        /// touches do nothing.
        /// </summary>
        private bool canSkipAnimation;
        private string currentlyPlayingAnimaton;

        public void Init(FussballspielerCandidate candidate, int clublevel)
        {
            base.Init();

            fussballspielerCandidate = candidate;
            view.Init(fussballspielerCandidate, clublevel);

            Show();

            // Starts at GetClublevel. Each allowed tap moves one state forward.
            animState = FussballspielerAufstiegAnimState.GetClublevel;

            RegisterTap();
            RegisterAnyTouch();
        }

        public void AllowTap()
        {
            isTapAllowed = true;
        }

        public override void Exit(Action onExitEnded)
        {
            // Both recognizers are registered globally with TouchKit. Without removal their
            // handlers would keep firing after the view has closed.
            TouchKit.removeGestureRecognizer(tapRecognizer);
            TouchKit.removeGestureRecognizer(anytouchRecognizer);

            base.Exit(onExitEnded);
        }

        public void SetClublevelGainAnimatorState()
        {
            ClublevelGainAnimator.SetTrigger(ShowClublevel);
        }

        public void SetMaxFrischeGainAnimatorState()
        {
        }

        public void SetFaehigkeitGainAnimatorState()
        {
            FaehigkeitGainAnimator.SetTrigger(ShowFaehigkeit);
        }

        /// <summary>
        /// Maps an animation key to its animator. PlayerBarIntro is the only key that leaves
        /// canSkipAnimation unchanged.
        /// </summary>
        public void Play(string animationToPlay)
        {
            switch (animationToPlay)
            {
                case PlayerBarIntro:
                    // Enabled again here because Close disables this animator.
                    PlayerBarAnimator.enabled = true;
                    PlayerBarAnimator.Play("SpieleraufstiegSpielerBarIntro");
                    break;
                case PlayerBarShake:
                    PlayerBarAnimator.enabled = true;
                    PlayerBarAnimator.Play("SpieleraufstiegSpielerBarShake");
                    canSkipAnimation = true;
                    break;
                case SpielerStaerke:
                    view.SetStatGainClublevelPunkte();
                    SpielerStaerkeAnimator.Play("SpieleraufstiegSpielerstaerkePulse");
                    canSkipAnimation = true;
                    break;
                case MaxFrischeGain:
                    StartFrischePulseAnim();
                    canSkipAnimation = true;
                    break;
                case FaehigkeitGain:
                    // With no new ability slot there is nothing to show, so the sequence closes.
                    if(fussballspielerCandidate.NextSpielerstaerkeFaehigkeitsSlots > 0)
                    {
                        TextStreakAnimator.gameObject.SetActive(false);
                        FaehigkeitGainAnimator.gameObject.SetActive(true);
                        FaehigkeitGainAnimator.SetTrigger(ShowFaehigkeit);
                        canSkipAnimation = true;
                    }
                    else
                    {
                        EventSystem.Notify(FussballspielerAufstiegEvents.Close);
                    }
                    break;
                case ClublevelGain:
                    ClublevelGainAnimator.gameObject.SetActive(true);
                    ClublevelGainAnimator.SetTrigger(ShowClublevel);
                    view.SetStatGainClublevelPunkte();
                    StartTextStreakAnim();
                    canSkipAnimation = true;
                    break;
                case ClublevelBar:
                    ClublevelBarAnimator.Play("ClublevelScalingAndGlowWithFade");
                    canSkipAnimation = true;
                    break;
                case SpielerAvatar:
                    SpielerAvatarAnimator.Play("SpieleraufstiegFrischeBarPulse");
                    canSkipAnimation = true;
                    break;
                default:
                    break;
            }

            // Set after the switch, so the outer key wins over nested calls. For example,
            // MaxFrischeGain calls Play(SpielerAvatar) but still ends as MaxFrischeGain. Unknown
            // keys are recorded as well.
            currentlyPlayingAnimaton = animationToPlay;
        }

        public void Close()
        {
            PlayerBarAnimator.enabled = false;

            view.Close();
        }

        public void GainEmptyFaehigkeitSlot()
        {
            view.GainEmptyFaehigkeitSlot();
        }

        public void StartFaehigkeitGainAnim()
        {
            Play(FaehigkeitGain);
        }

        public void StartMaxFrischeGainAnim()
        {
            Play(MaxFrischeGain);
        }

        public void StartClublevelBarAnim()
        {
            Play(ClublevelBar);
        }

        public void StartFrischePulseAnim()
        {
            Play(SpielerAvatar);
        }

        public void StartUiShakeAnim()
        {
            Play(PlayerBarShake);
        }

        public void IncrementSpielerstaerke()
        {
            view.IncrementSpielerStaerke();
        }

        public void IncrementFrische()
        {
            view.IncrementFrische();
        }

        public void SetNewMaxFrische()
        {
            view.SetNewMaxFrische();
        }

        void StartTextStreakAnim()
        {
            TextStreakAnimator.gameObject.SetActive(true);
            TextStreakAnimator.Play("SpieleraufstiegSpawnTextWithStreak");
        }

        void RegisterTap()
        {
            tapRecognizer = new TKTapRecognizer();
            tapRecognizer.gestureRecognizedEvent += (TKTapRecognizer r) =>
            {
                if (isTapAllowed)
                {
                    switch (animState)
                    {
                        case FussballspielerAufstiegAnimState.GetClublevel:
                            SetClublevelGainAnimatorState();
                            break;
                        case FussballspielerAufstiegAnimState.GetFrische:
                            SetMaxFrischeGainAnimatorState();
                            break;
                        case FussballspielerAufstiegAnimState.GetFaehigkeit:
                            SetFaehigkeitGainAnimatorState();
                            break;
                    }

                    // After GetFaehigkeit this moves past the last enum value. Later taps then
                    // match no case and only consume the permission.
                    animState++;
                    // One tap per AllowTap. The next permission comes from SetNextAnimation.
                    isTapAllowed = false;
                }
            };
            TouchKit.addGestureRecognizer(tapRecognizer);
        }

        void RegisterAnyTouch()
        {
            // The touch area is a fixed 1920 by 1080 rectangle at the origin.
            anytouchRecognizer = new TKAnyTouchRecognizer(new TKRect(0, 0, 1920, 1080));
            anytouchRecognizer.onEnteredEvent += recognizer =>
            {
                if(!canSkipAnimation)
                {
                    return;
                }

                switch (currentlyPlayingAnimaton)
                {
                    case PlayerBarShake:
                        // A normalized time of 1 jumps to the end of the clip on layer 0.
                        PlayerBarAnimator.Play("SpieleraufstiegSpielerBarShake", 0, 1);
                        EventSystem.Notify(FussballspielerAufstiegEvents.Close);

                        canSkipAnimation = false;
                        break;
                    case SpielerStaerke:
                        // Both clips jump to their end and the sequence goes on with
                        // ClublevelGain. That keeps skipping enabled, because ClublevelGain sets
                        // canSkipAnimation again.
                        SpieleraufstiegControllerAnimator.Play("SpieleraufstiegController", 0, 1);
                        SpielerStaerkeAnimator.Play("SpieleraufstiegSpielerstaerkePulse", 0, 1);
                        Play(ClublevelGain);
                        SpielerStaerkeAnimator.GetComponent<FussballspielerAufstiegAnimationEvents>().StartEmit();
                        IncrementSpielerstaerke();
                        break;
                    case SpielerAvatar:
                        SpielerAvatarAnimator.Play("SpieleraufstiegFrischeBarPulse", 0, 1);
                        // Each call adds half of the missing Frische, rounded up, so two calls
                        // fill the bar.
                        IncrementFrische();
                        IncrementFrische();
                        SetNewMaxFrische();
                        StartFaehigkeitGainAnim();
                        SpielerAvatarAnimator.GetComponent<FussballspielerAufstiegAnimationEvents>().StopEmit();

                        canSkipAnimation = false;
                        break;
                    case ClublevelGain:
                        HandleClublevelAnimations();
                        if (canSkipClublevelBar)
                        {
                            ClublevelBarAnimator.Play("ClublevelScalingAndGlowWithFade", 0, 1);
                            EventSystem.Notify(FussballspielerAufstiegEvents.StartFrischePulseAnim);
                            canSkipClublevelBar = false;
                        }
                        break;
                    case ClublevelBar:
                        HandleClublevelAnimations();
                        // Only jumps if the bar is still in that clip. Otherwise the pulse event
                        // would be sent twice.
                        if(ClublevelBarAnimator.GetCurrentAnimatorStateInfo(0).IsName("ClublevelScalingAndGlowWithFade"))
                        {
                            ClublevelBarAnimator.Play("ClublevelScalingAndGlowWithFade", 0, 1);
                            EventSystem.Notify(FussballspielerAufstiegEvents.StartFrischePulseAnim);
                        }
                        break;
                    case MaxFrischeGain:
                        // Skipping takes two touches: the first moves from spawn to fly-up and
                        // allows a tap, and the second finishes the fly-up and starts
                        // SpielerAvatar.
                        SetNextAnimation(
                            MaxFrischeGainAnimator,
                            "SpieleraufstiegIconSpawn",
                            "SpieleraufstiegIconFlyUpFrische",
                            SpielerAvatar,
                            1.0f);
                        break;
                    case FaehigkeitGain:
                        SetNextAnimation(
                            FaehigkeitGainAnimator,
                            "SpieleraufstiegIconSpawnRotation",
                            "SpieleraufstiegIconFlyUpFaehigkeit",
                            PlayerBarShake,
                            1.0f);
                        break;
                }
            };

            TouchKit.addGestureRecognizer(anytouchRecognizer);
        }

        /// <summary>
        /// Two-stage skip: spawn goes to fly-up, and fly-up jumps to timeToJumpTo and then plays
        /// the next key. In any other state nothing happens. An empty nextAnimToPlay means no
        /// follow-up.
        /// </summary>
        void SetNextAnimation(Animator animator, string spawnClipName, string flyupClipName, string nextAnimToPlay, float timeToJumpTo)
        {
            if (animator.GetCurrentAnimatorStateInfo(0).IsName(spawnClipName))
            {
                animator.Play(flyupClipName);
                AllowTap();
            }
            else if (animator.GetCurrentAnimatorStateInfo(0).IsName(flyupClipName))
            {
                animator.Play(flyupClipName, 0, timeToJumpTo);
                // The particles are hidden when the fly-up is cut short.
                DisableParticleEmitter(animator);

                if (!string.IsNullOrEmpty(nextAnimToPlay))
                {
                    Play(nextAnimToPlay);
                }
            }
        }

        void DisableParticleEmitter(Animator animator)
        {
            animator.GetComponent<FussballspielerAufstiegAnimationEvents>().ParticleSystem.gameObject.SetActive(false);
        }

        bool canSkipClublevelBar = false;

        /// <summary>
        /// The club level icon jumps only to 0.99, not 1. Once it is in fly-up, the bar clip
        /// restarts from normalized time 0.354.
        /// </summary>
        void HandleClublevelAnimations()
        {
            SetNextAnimation(
                ClublevelGainAnimator,
                "SpieleraufstiegIconSpawn",
                "SpieleraufstiegIconFlyUp",
                string.Empty,
                0.99f);

            if(ClublevelGainAnimator.GetCurrentAnimatorStateInfo(0).IsName("SpieleraufstiegIconFlyUp"))
            {
                ClublevelBarAnimator.Play("ClublevelScalingAndGlowWithFade", 0, 0.354f);
            }
        }

        /// <summary>
        /// The order matters because the tap handler advances the state with ++.
        /// </summary>
        private enum FussballspielerAufstiegAnimState
        {
            GetClublevel,
            GetFrische,
            GetFaehigkeit
        }
    }
}
