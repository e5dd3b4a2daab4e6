/*
 * Text bubble initialized from a TutorialCoach; without a modifier the interface is internal.
 */
using Evmefen.Shared.Entities.Tutorial;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.TutorialInfo
{
    interface ICoachTextBubble
    {
        void Init(TutorialCoach coach);
    }
}
