/*
 * Carries a tutorial event type and, optionally, a building instance id or a training item id.
 * Every constructor chains to the one-argument form, so EventType is always set, and the id not
 * given keeps its default of 0 or null.
 */
namespace Evmefen.Prilaza.Domain.Repositories
{
    public class TutorialClientEventPlayload
    {
        public TutorialClientEventPlayload(Framework.Presentation.TutorialEvents eventType)
        {
            EventType = eventType;
        }

        public TutorialClientEventPlayload(Framework.Presentation.TutorialEvents eventType, long gebaeudeInstanceId)
            : this(eventType)
        {
            GebaeudeInstanceId = gebaeudeInstanceId;
        }

        public TutorialClientEventPlayload(Framework.Presentation.TutorialEvents eventType, string trainingItemUniqueId)
            : this(eventType)
        {
            TrainingItemUniqueId = trainingItemUniqueId;
        }

        public Framework.Presentation.TutorialEvents EventType;

        public string TrainingItemUniqueId;

        public long GebaeudeInstanceId;
    }
}
