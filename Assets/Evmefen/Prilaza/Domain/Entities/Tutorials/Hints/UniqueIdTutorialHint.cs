/*
 * Holds a single string unique id as a tutorial hint, fixed at construction.
 */
namespace Evmefen.Prilaza.Domain.Entities.Tutorials.Hints
{
	public class UniqueIdTutorialHint
	{
		public UniqueIdTutorialHint(string uniqueId)
		{
			UniqueId = uniqueId;
		}
		
		public string UniqueId { get; private set; }
	}
}
