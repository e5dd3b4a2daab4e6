/*
 * Holds a single integer id as a tutorial hint; the id cannot change after construction.
 */
namespace Evmefen.Prilaza.Domain.Entities.Tutorials.Hints
{
	public class IdTutorialHint
	{
		public IdTutorialHint(int id)
		{
			this.Id = id;
		}

		public int Id { get; private set; }
	}
}
