/*
 * Base for swipe-gesture hints. It asks the registered swipe provider for a gesture of SwipeType
 * and places the result under TutorialGameObject, while subclasses decide in Evaluate when to
 * build it.
 */
using System.Collections.Generic;
using Evmefen.Shared.Entities.Tutorial;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.TutorialInfo
{
    public class SwipeGestureTutorialComponent : BaseTutorialComponent
    {
        public TutorialSwipeType SwipeType;

        private bool requested = false;
        public override void Evaluate(List<TutorialSchritt> schritte)
        {

        }

        protected override void BuildComponentInternal(System.Action<GameObject> callback)
        {
            // A null callback returns before the flag is set, and after the first real request
            // every later call returns early.
            if (callback == null || requested == true) return;

            requested = true;

            IoC.Get<ITutorialSwipeProvider>()
               .Get(SwipeType,
               (go) =>
               {
                   // Passing false keeps the gesture object's local transform relative to
                   // TutorialGameObject.
                   go.transform.SetParent(TutorialGameObject.transform, false);
                   callback(go);
               });
        }
    }
}
