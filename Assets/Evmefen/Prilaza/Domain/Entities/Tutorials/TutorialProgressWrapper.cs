/*
 * Wraps a TutorialProgress entity set in the constructor; the tutorial command handlers read it
 * through Entity.
 */
using Evmefen.Shared.Entities.Tutorial;

namespace Evmefen.Prilaza.Domain.Entities.Tutorials
{
	public class TutorialProgressWrapper : EntityWrapper<TutorialProgress>
	{
		public TutorialProgressWrapper(TutorialProgress tutorialProgress)
		{
			this.Entity = tutorialProgress;
		}
	}
}
