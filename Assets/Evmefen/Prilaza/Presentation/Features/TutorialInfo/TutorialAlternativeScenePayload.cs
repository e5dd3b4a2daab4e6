/*
 * Carries a tutorial coach into an alternative scene and exposes the coach's blocking alternative
 * scene, along with the client event that signals the scene was closed.
 */
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Tutorial;

namespace Evmefen.Prilaza.Presentation.Features.TutorialInfo
{
    public class TutorialAlternativeScenePayload
    {
        public TutorialAlternativeScenePayload(TutorialCoach coach)
        {
            this.TutorialCoach = coach;
        }

        public TutorialCoach TutorialCoach { get; private set; }

        public TutorialAlternativeScenes AlternativeScene
        {
            get
            {
                // Read from the coach on each access, so the coach passed to the constructor must
                // not be null.
                return this.TutorialCoach.BlockingCoachAlternativeScene;
            }
        }

        public ClientEvent TutorialAlternativeSceneCloseEvent
        {
            get
            {
                // Always the same event, whatever the coach.
                return ClientEvent.TutorialAlternativeSceneClosed;
            }
        }
    }
}
