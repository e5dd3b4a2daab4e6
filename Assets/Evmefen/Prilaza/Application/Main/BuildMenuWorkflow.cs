/*
 * Keeps the build menu's shown flag in step with BuildMenuController. Init must run before any
 * event, because every case uses the controller it fetches. Show and hide are guarded by IsShown,
 * so a repeated show or hide does nothing, while EnterDrag hides the menu unconditionally after
 * switching the building area into build mode with the dragged entry. Unlocking an entry asks the
 * repository and, in its callback, sends UpdateBuildMenu back through the event system, which
 * reaches IsHandled again and refreshes the tab.
 */
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Prilaza.Presentation.Features.Main;
using Evmefen.Prilaza.Presentation.Features.Main.BuildMenu;
using Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;

namespace Evmefen.Prilaza.Application.Main
{
    public class BuildMenuWorkflow
    {
        /// <summary>
        /// Public, but changed only by IsHandled here; it tracks what this class last told the
        /// controller.
        /// </summary>
        public bool IsShown;
        private BuildMenuController controller;

        public void Init(GameObject mainController)
        {
            controller = mainController.GetComponent<BuildMenuController>();
        }

        public void Exit()
        {
            
        }

        public bool IsHandled(BuildMenuEventPayload eventPayload)
        {
            switch (eventPayload.Event)
            {
                case BuildMenuEvents.ShowBuildMenu:
                {
                    if (!IsShown)
                    {
                        IsShown = true;
                        // Menu data is read from the repository on each show, not cached.
                        controller.Show(IoC.Get<IBuildMenuRepository>().Get());
                    }
                    return true;
                }
                case BuildMenuEvents.HideBuildMenu:
                {
                    if (IsShown)
                    {
                        IsShown = false;
                        controller.Hide();
                        controller.HideTooltip();
                    }
                    return true;
                }
                case BuildMenuEvents.EnterDrag:
                {
                    // Build mode is switched on before the menu closes, and IsShown is cleared so
                    // the next ShowBuildMenu opens it again.
                    IoC.Get<IEventSystem>().Notify(new VereinsgelaendeEventPayload(VereinsgelaendeEvents.EnableBauModus, eventPayload.BuildMenuEntryWrapper.Entity));
                    IsShown = false;
                    controller.Hide();
                    controller.HideTooltip();
                    return true;
                }
                case BuildMenuEvents.UpdateBuildMenu:
                {
                    // Refreshes the tab with current data without changing visibility.
                    controller.UpdateTab(IoC.Get<IBuildMenuRepository>().Get());
                    return true;
                }
                case BuildMenuEvents.UnlockBuilding:
                {
                    UnlockBuilding(eventPayload.BuildingUniqueId);
                    return true;
                }
                case BuildMenuEvents.ShowTooltip:
                {
                    controller.ShowTooltip(eventPayload.TooltipParent);
                    return true;
                }
            }

            return false;
        }

        private void UnlockBuilding(string uniqueId)
        {
            // The callback's result is not inspected; any completion triggers the refresh event.
            IoC.Get<IBuildMenuRepository>().UnlockBuildMenuEntry(uniqueId, result =>
            {
                IoC.Get<IEventSystem>().Notify(new BuildMenuEventPayload(BuildMenuEvents.UpdateBuildMenu));
            });
        }
    }
}
