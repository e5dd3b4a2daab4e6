/*
 * TrainingEnded is 0, AbschlussAnimationDone is 1 and TrainingStarted is 2; the blank line does
 * not affect numbering.
 */
namespace Evmefen.Prilaza.Domain.Repositories.Items
{
    public enum TrainingItemRepositoryEvents
    {
        TrainingEnded,
        AbschlussAnimationDone,

        TrainingStarted
    }
}
