/*
 * An item hint for a tutorial, fixed at construction.
 */
using Evmefen.Shared.Enums;

namespace Evmefen.Prilaza.Domain.Entities.Tutorials.Hints
{
	public class ItemTutorialHint
	{
		public ItemTutorialHint(int id, EntityType type, string uniqueId)
		{
			Id = id;
			Type = type;
			UniqueId = uniqueId;
		}
		
		/// <summary>
		/// Sets only the unique id, so Id stays 0 and Type keeps its default value.
		/// </summary>
		public ItemTutorialHint(string uniqueId)
		{
			UniqueId = uniqueId;
		}
		
		public int Id { get; private set; }
		public EntityType Type { get; private set; }
		public string UniqueId { get; private set; }
	}
}
