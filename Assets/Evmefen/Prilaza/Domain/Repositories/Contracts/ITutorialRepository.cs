/*
 * Contract seeded from TutorialProgress that returns it as a wrapper, marks a TutorialAbschnitt
 * finished and returns the current one. It also reports unfinished tutorials and picks a
 * TutorialCoach per ScreenTyp and blocking flag.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Entities.Tutorials;
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Tutorial;

namespace Evmefen.Prilaza.Domain.Repositories.Contracts
{
    public interface ITutorialRepository
    {
        void SetCache(TutorialProgress tutorialProgress);
        TutorialProgressWrapper GetWrapper();

        void SetToFinish(TutorialAbschnitt tutorialAbschnitt);

        TutorialCoach GetCoachByScreenTyp(ScreenTyp typ, bool isBlocking);

        TutorialAbschnitt GetCurrentTutorialAbschnitt();

        bool HasUnfinishedTutorials();
    }
}
