/*
 * Holds a hint type, which is fixed once in the constructor.
 */
namespace Evmefen.Prilaza.Domain.Entities.Tutorials.Hints
{
	public class InteractionTutorialHint
	{
		public InteractionTutorialHint(InteractionTutorialHintType type)
		{
			Type = type;
		}

		public InteractionTutorialHintType Type { get; private set; }
	}
}
