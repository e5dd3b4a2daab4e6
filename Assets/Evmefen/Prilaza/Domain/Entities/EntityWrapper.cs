/*
 * Generic base holding one wrapped entity, which the wrapper types extend with derived state.
 */
namespace Evmefen.Prilaza.Domain.Entities
{
	public class EntityWrapper<T>
	{
		public T Entity{ set; get; }
	}
}
