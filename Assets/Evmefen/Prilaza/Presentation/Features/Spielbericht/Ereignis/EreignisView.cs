/*
 * Fills one match-event screen for a red card, a yellow card or a goal, then closes it after a
 * fixed delay or when skipped. Each Show method sets the background for home or away, the action
 * sprite, localized texts, result colors and the player portrait. Texts come from the event
 * localization provider through IoC, and colors from the ColorProvider singleton. Because every
 * Show method overwrites the same fields, the last call decides what is shown. SkipCallback raises
 * PresentationEvents.Closed at most once, whether the timer or a direct call reaches it first.
 */
using Evmefen.Prilaza.Presentation.AvatarSystem;
using Evmefen.Framework.Presentation;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

namespace Evmefen.Prilaza.Presentation.Features.Spielbericht.Ereignis
{
    public class EreignisView : BaseView
    {
        public Text Header;
        public Text Description;
        public Text DetailText;
        public Text Result;
        public Shadow ResultShadow;
        public NicerOutline ResultOutline;
        public RawImage FussballspielerPortraitRawImage;
        public Sprite TorSprite;
        public Sprite GelbeKarteSprite;
        public Sprite RoteKarteSprite;
        public Image ActionImage;
        public Sprite HeimBackground;
        public Sprite AuswaertsBackground;
        public Image BackgroundImage;

        /// <summary>
        /// Set after the first close so that later skips or a timer that ends afterwards do not
        /// notify Closed a second time.
        /// </summary>
        private bool isEnded = false;

        public void ShowRoteKarte(SpielberichtFussballspieler fouler, int minute, bool isHeimKarte)
        {
            // The background tells home from away; the red-card texts and colors are the same for
            // both sides.
            BackgroundImage.sprite = isHeimKarte ? HeimBackground : AuswaertsBackground;

            ActionImage.sprite = RoteKarteSprite;
            Header.text = IoC.Get<Presentation.Loca.IInterfaceEreignisLocaProvider>().GetRoteKarteTitel();
            Description.text = IoC.Get<Presentation.Loca.IInterfaceEreignisLocaProvider>().GetRoteKarteBeschreibung();
            // The bold detail line gets the player's first and last name joined by one space, plus
            // the minute.
            DetailText.text = IoC.Get<Presentation.Loca.IInterfaceEreignisLocaProvider>().GetRoteKarteFett(string.Concat(fouler.Vorname," ",fouler.Nachname), minute);

            Result.color = SingletonMonoBehaviour<ColorProvider>.Instance.RedPenaltyCard;
            ResultOutline.effectColor = SingletonMonoBehaviour<ColorProvider>.Instance.RedPenaltyCardBorder;
            ResultShadow.effectColor = SingletonMonoBehaviour<ColorProvider>.Instance.RedPenaltyCardShadow;
            Result.text = IoC.Get<Presentation.Loca.IInterfaceEreignisLocaProvider>().GetRoteKarteGross();
            // The portrait comes from the player texture cache rather than being rendered here.
            FussballspielerPortraitRawImage.texture = SingletonMonoBehaviour<FussballspielerBuilder>.Instance.GetFussballspielerTextureFromCache(fouler);
        }

        public void ShowGelbeKarte(SpielberichtFussballspieler fouler, int minute, bool isHeimKarte)
        {
            BackgroundImage.sprite = isHeimKarte ? HeimBackground : AuswaertsBackground;

            ActionImage.sprite = GelbeKarteSprite;
            Header.text = IoC.Get<Presentation.Loca.IInterfaceEreignisLocaProvider>().GetGelbeKarteTitel();
            Description.text = IoC.Get<Presentation.Loca.IInterfaceEreignisLocaProvider>().GetGelbeKarteBeschreibung();
            DetailText.text = IoC.Get<Presentation.Loca.IInterfaceEreignisLocaProvider>().GetGelbeKarteFett(string.Concat(fouler.Vorname," ",fouler.Nachname), minute);

            Result.color = SingletonMonoBehaviour<ColorProvider>.Instance.YellowPenaltyCard;
            ResultOutline.effectColor = SingletonMonoBehaviour<ColorProvider>.Instance.YellowPenaltyCardBorder;
            ResultShadow.effectColor = SingletonMonoBehaviour<ColorProvider>.Instance.YellowPenaltyCardShadow;
            Result.text = IoC.Get<Presentation.Loca.IInterfaceEreignisLocaProvider>().GetGelbeKarteGross();
            FussballspielerPortraitRawImage.texture = SingletonMonoBehaviour<FussballspielerBuilder>.Instance.GetFussballspielerTextureFromCache(fouler);
        }

        public void ShowTor(SpielberichtFussballspieler torSchuetze, int heimTore, int auswaertsTore, int minute, bool isHeimTor)
        {
            // For goals, home versus away changes the background, the title (goal or conceded
            // goal) and all three result colors.
            BackgroundImage.sprite = isHeimTor ? HeimBackground : AuswaertsBackground;

            ActionImage.sprite = TorSprite;
            Presentation.Loca.IInterfaceEreignisLocaProvider localiuation = IoC.Get<Presentation.Loca.IInterfaceEreignisLocaProvider>();
            Header.text = isHeimTor ? localiuation.GetTorTitel() : localiuation.GetGegentorTitel();
            Description.text = localiuation.GetTorBeschreibung();
            DetailText.text = localiuation.GetTorFett(string.Concat(torSchuetze.Vorname," ",torSchuetze.Nachname), minute);

            Result.color = isHeimTor ? SingletonMonoBehaviour<ColorProvider>.Instance.EreignisHeimTor : SingletonMonoBehaviour<ColorProvider>.Instance.EreignissAuswaertsTor;
            ResultOutline.effectColor = isHeimTor ? SingletonMonoBehaviour<ColorProvider>.Instance.EreignisHeimTorBorder : SingletonMonoBehaviour<ColorProvider>.Instance.EreignissAuswaertsTorBorder;
            ResultShadow.effectColor = isHeimTor ? SingletonMonoBehaviour<ColorProvider>.Instance.EreignisHeimTorShadow : SingletonMonoBehaviour<ColorProvider>.Instance.EreignissAuswaertsTorShadow;
            // The large result text is built from both scores, so callers pass the score after
            // this goal.
            Result.text = localiuation.GetTorGross(heimTore, auswaertsTore);
            FussballspielerPortraitRawImage.texture = SingletonMonoBehaviour<FussballspielerBuilder>.Instance.GetFussballspielerTextureFromCache(torSchuetze);
        }

        public void SkipCallback()
        {
            // Without this guard, the timer and a manual skip together would close the screen
            // twice.
            if (isEnded)
                return;

            EventSystem.Notify<PresentationEvents>(PresentationEvents.Closed);
            isEnded = true;
        }

        public System.Collections.IEnumerator StartSkipTimer()
        {
            // The event screen closes five seconds after StartSkipTimer is started, unless it was
            // already skipped.
            yield return new WaitForSeconds(5);
            SkipCallback();
        }
    }
}
