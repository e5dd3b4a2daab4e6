/*
 * Empty view type used as the view parameter of TutorialController and TutorialInfoController.
 */
using Evmefen.Framework.Presentation;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.TutorialInfo
{
    public class TutorialInfoView : BaseView
    {
        public TutorialInfoView() : base() { }
    }
}
