/*
 * Tutorial flow events, numbered 0 to 3, starting with EvaluateTutorial.
 */
namespace Evmefen.Framework.Presentation
{
    public enum TutorialEvents
    {
        EvaluateTutorial,
        CoachClosing,
        FocusOnComponent,
        ScenePrepared
    }
}
