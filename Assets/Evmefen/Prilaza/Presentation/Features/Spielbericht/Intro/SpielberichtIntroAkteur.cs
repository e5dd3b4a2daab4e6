/*
 * A MonoBehaviour that represents one player in the intro. It picks the team background and
 * statist, shows the cached avatar texture, and drives its own PlayMakerFSM by swapping in
 * templates and writing named FSM variables before each phase. The controller below builds the
 * IntroView and forwards flow calls to it in a fixed order.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Presentation.AvatarSystem;
using Evmefen.Prilaza.Presentation.Generic.Spielzugformation;
using Evmefen.Shared.Enums;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.Spielbericht.Intro
{
    public class SpielberichtIntroAkteur : MonoBehaviour
    {
        public Image FussballspielerBg;
        public Sprite FussballspielerBgHeim;
        public Sprite FussballspielerBgAuswaerts;

        public GameObject Fussballspieler;
        public GameObject StatistHeim;
        public GameObject StatistAuswaerts;

        public GameObject BadgeBonus;
        public GameObject BadgeMalus;

        public UICircle AvatarPlane;
        
        private PlayMakerFSM fsm;
        private FsmTemplate currentTemplate;
        private GameObject currentStatist;

        public void Init(SpielberichtFussballspielerWrapper fussballspieler, FsmTemplate moveTemplate, bool isHeim)
        {
            this.SetTeamColor(isHeim);
            this.SetStatist(isHeim, fussballspieler.AufgestelltePosition);
            this.fsm = this.GetComponent<PlayMakerFSM>();
            // The FSM stays disabled until MoveAkteur gives it a template and its variables.
            fsm.enabled = false;
            
            var avatar = SingletonMonoBehaviour<FussballspielerBuilder>.Instance.GetFussballspielerTextureFromCache(fussballspieler.Entity);
            this.AvatarPlane.texture = avatar;
        }

        public void SetStatist(bool isHeim, Fussballspielerposition aufgestelltePosition)
        {
            this.StatistHeim.SetActive(isHeim);
            this.StatistAuswaerts.SetActive(!isHeim);
            // Only the statist for this actor's team is active. It is remembered so MoveAkteur can
            // hand it to the FSM.
            this.currentStatist = isHeim ? StatistHeim : StatistAuswaerts;
            this.currentStatist.GetComponent<SpielzugStatist>().SetPositionText(aufgestelltePosition);
        }

        public void SetTeamColor(bool isHeim)
        {
            this.FussballspielerBg.sprite = isHeim ? FussballspielerBgHeim : FussballspielerBgAuswaerts;
        }
        
        public void MoveAkteur(FsmTemplate template, FussballspielerPositionSlot target, Transform startPosition, float startDelay, float scaleDelay)
        {
            // Disabling the FSM, writing the template variables and then re-enabling it makes the
            // template start with these values. The variable names must exist in the template.
            fsm.enabled = false;
            fsm.SetFsmTemplate(template);
            fsm.FsmVariables.FindFsmFloat("StartDelay").Value = startDelay;
            fsm.FsmVariables.FindFsmFloat("ScaleDelay").Value = scaleDelay;
            fsm.FsmVariables.FindFsmGameObject("StartParent").Value = startPosition.gameObject;
            fsm.FsmVariables.FindFsmGameObject("FussballspielerParent").Value = gameObject;
            fsm.FsmVariables.FindFsmGameObject("Fussballspieler").Value = Fussballspieler;
            fsm.FsmVariables.FindFsmGameObject("Statist").Value = currentStatist;
            fsm.FsmVariables.FindFsmGameObject("Target").Value = target.gameObject;
            fsm.enabled = true;
        }
        
        public void FinishMoveAkteur()
        {
            // Jumps straight to the template's end state. IntroView uses this when a tap skips the
            // entry phase.
            this.fsm.SetState("FinishMovement");
        }

        public void FinishGewichtungAndStaerke()
        {
            this.fsm.SetState("FinishGewichtungAndStaerke");
        }

        public void SetGewichtungAndStaerke(FsmTemplate template, int staerke, bool isFirstRun, GameObject badgesParent, float delay)
        {
            this.currentTemplate = template;
            
            // Zero counts as a bonus. For example, 0 shows "+0" on the bonus badge, while -3 shows
            // "-3" on the malus badge because the minus comes from the number itself.
            var positive = staerke >= 0;
            
            this.BadgeBonus.SetActive(positive);
            this.BadgeMalus.SetActive(!positive);
            
            var badge = positive ? this.BadgeBonus : this.BadgeMalus;
            badge.GetComponentInChildren<Text>().text = (positive ? "+" : string.Empty) + staerke;

            // On the first run, the impact template replaces the move template. Later runs keep
            // the current template, refresh its variables and restart it from its "Start" state.
            if (isFirstRun)
            {
                this.fsm.enabled = false;
                this.fsm.SetFsmTemplate(this.currentTemplate);
                this.SetFsmVariables(staerke, badge, badgesParent, delay);
                this.fsm.enabled = true;
            }
            else
            {
                this.fsm.enabled = false;
                this.SetFsmVariables(staerke, badge, badgesParent, delay);
                fsm.SetState("Start");
                this.fsm.enabled = true;
            }
        }

        private void SetFsmVariables(int newStaerke, GameObject currentBadge, GameObject badgesParent, float delay)
        {
            this.fsm.FsmVariables.FindFsmFloat("Delay").Value = delay;
            this.fsm.FsmVariables.FindFsmInt("Staerke").Value = newStaerke;
            // The FSM receives the badge's parent object rather than the badge itself.
            this.fsm.FsmVariables.FindFsmGameObject("Badge").Value = currentBadge.transform.parent.gameObject;
            this.fsm.FsmVariables.FindFsmGameObject("BadgesParent").Value = badgesParent;            
        }
    }

    public class SpielberichtIntroController : Evmefen.Framework.Presentation.BaseController<IntroView>
    {
        public SpielberichtWrapper Spielbericht;

        public void Init(SpielberichtWrapper spielbericht)
        {
            this.Spielbericht = spielbericht;

            // The view must be initialised before GenerateAufstellung, because Init collects the
            // position slots and stores the wrapper that later steps read.
            base.Init();
            view.Init(this.Spielbericht);
            view.GenerateAufstellung(spielbericht.HeimAufstellung, spielbericht.AuswaertsAufstellung);
        }

        public override void Exit(System.Action onExitEnded)
        {
            // Removes the view's tap recognizer before the base exit runs.
            this.view.Exit();
            base.Exit(onExitEnded);
        }

        public void MoveFussballspielerToPositions()
        {
            view.MoveFussballspieler();
        }

        public void ShowAnpiffButton()
        {
            Debug.Log("Show anpfiff button");
            view.ShowAnpfiffButton();
        }
    }
}
