using Evmefen.Shared.Entities.Items;

namespace Evmefen.Shared.UIEntities
{
	/// <summary>
	/// An item of the inventar with its amount.
	/// </summary>
	public class ItemInventarStack<TEntity> : BaseItemInventarStack where TEntity : Item
	{
		public TEntity SpezificItem
		{
			// Throws InvalidCastException when Item is not a TEntity. A null Item gives null.
			get { return (TEntity)Item; }
		}
	}
}
