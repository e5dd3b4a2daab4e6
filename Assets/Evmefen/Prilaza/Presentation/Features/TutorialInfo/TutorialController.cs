/*
 * Finds the tutorial components that belong to a screen type in its Unity scene and drives them
 * through setup, evaluation, interaction and reset. A screen type is first mapped to a scene, and
 * several related screens share one scene. Components are then gathered from every root object of
 * that scene, inactive ones included. EvaluateAllComponents stores the found list, which
 * NotifyInteracted reuses later, so evaluation must happen first. CloseTutorialComponents gathers
 * the list afresh and resets each component.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Platform;
using Evmefen.Prilaza.Presentation.Features.TutorialInfo;
using Evmefen.Prilaza.Presentation.Features.Weltpokal;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Tutorial;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;

namespace Evmefen.Prilaza.Presentation.Features.TutorialInfo
{
    public class TutorialController : Evmefen.Framework.Presentation.BaseController<TutorialInfoView>
    {
        /// <summary>
        /// Assigned only by EvaluateAllComponents and read by NotifyInteracted, so it is null until
        /// the first evaluation.
        /// </summary>
        List<BaseTutorialComponent> currenTutorialComponents;
        private TKTapRecognizer tapRecognizer;
        public TutorialController() : base() { }

        public void EvaluateAllComponents(List<TutorialSchritt> schritte, ScreenTyp typ)
        {
            // The stored list is replaced on each call, so NotifyInteracted reaches the components
            // of the screen that was evaluated last.
            currenTutorialComponents = this.CollectTutorialComponents(typ);

            // These are two separate passes: every component is set up before any component
            // evaluates the steps.
            currenTutorialComponents.ForEach(m => m.SetupComponent());
            currenTutorialComponents.ForEach(m => m.Evaluate(schritte));

        }

        public void NotifyInteracted()
        {
            currenTutorialComponents.ForEach(m => m.OnInteracted());
        }

        public List<BaseTutorialComponent> CollectTutorialComponents(ScreenTyp typ)
        {
            var tutorialComponents = new List<BaseTutorialComponent>();

            var sceneNullable = this.ScreenTypToName(typ);
            // An empty list comes back when the screen type maps to no scene (null), or when the
            // scene has no root objects, is invalid or is not loaded. Only the screen type is
            // logged in that case.
            if (!sceneNullable.HasValue
                || sceneNullable.Value.rootCount == 0
                || !sceneNullable.Value.IsValid()
                || !(sceneNullable.Value.isLoaded))
            {
                Debug.Log("->CollectTutorialComponents ScreenTyp: " + typ);
                return tutorialComponents;
            }

            var scene = sceneNullable.Value;
            foreach (var go in scene.GetRootGameObjects())
            {
                // The true argument includes inactive objects, so components under currently
                // hidden children are collected as well.
                var components = go.transform.GetComponentsInChildren<BaseTutorialComponent>(true);
                tutorialComponents.AddRange(components);
            }

            return tutorialComponents;
        }

        public void CloseTutorialComponents(ScreenTyp typ)
        {
            // Collects anew instead of using the stored list, so this works for any screen type,
            // even one that was never evaluated.
            var components = this.CollectTutorialComponents(typ);
            for (int i = 0; i < components.Count; i++)
            {
                components[i].ResetComponent();
            }
        }

        /// <summary>
        /// The two MeinVerein types map to no scene. Grouped types are looked up under one shared
        /// type, so for example SpielerDetailLineUp resolves to the SpielerDetails scene. Any
        /// unlisted type is looked up as itself.
        /// </summary>
        private Scene? ScreenTypToName(ScreenTyp typ)
        {
            switch (typ)
            {

                case ScreenTyp.MeinVereinTutorial:
                case ScreenTyp.MeinVerein:
                    return null;
                case ScreenTyp.SpielerDetails:
                case ScreenTyp.SpielerDetailFormation:
                case ScreenTyp.TransferPopupContract:
                case ScreenTyp.SpielerDetailLineUp:
                    return IoC.Get<IScreenTypToSceneProvider>().GetScreen(ScreenTyp.SpielerDetails);
                case ScreenTyp.SkillTree:
                    return IoC.Get<IScreenTypToSceneProvider>().GetScreen(ScreenTyp.SkillTree);
                case ScreenTyp.MeinClubEinstellungen:
                case ScreenTyp.MeinClubFormationEinstellen:
                    return IoC.Get<IScreenTypToSceneProvider>().GetScreen(ScreenTyp.MeinClubEinstellungen);
                case ScreenTyp.Clubname:
                case ScreenTyp.MeinClubEditEmblem:
                case ScreenTyp.MeinClubEditFarbe:
                case ScreenTyp.MeinClubEditNameBearbeitenAuswaehlen:
                case ScreenTyp.MeinClubEditEmblemAuswaehlen:
                case ScreenTyp.MeinClubEditFarbeAuswaehlen:
                case ScreenTyp.MeinClubEditTrikot:
                case ScreenTyp.MeinClubEditTrikotAuswaehlen:
                case ScreenTyp.MeinClubEditStadion:
                    return IoC.Get<IScreenTypToSceneProvider>().GetScreen(ScreenTyp.Clubname);
                case ScreenTyp.Transfergeruecht:
                    return IoC.Get<IScreenTypToSceneProvider>().GetScreen(ScreenTyp.Transfergeruecht);
                case ScreenTyp.EliteweltWeltpokal:
                    return IoC.Get<IScreenTypToSceneProvider>().GetScreen(ScreenTyp.EliteweltWeltpokal);
                default:
                    return IoC.Get<IScreenTypToSceneProvider>().GetScreen(typ);

            }
        }




    }
}
