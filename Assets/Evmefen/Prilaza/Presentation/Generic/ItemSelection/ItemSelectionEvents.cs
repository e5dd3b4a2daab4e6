/*
 * Item selection events Close, Select and Remove, numbered 0 to 2.
 */
namespace Evmefen.Prilaza.Presentation.Generic.ItemSelection
{
	public enum ItemSelectionEvents
	{
		Close,
		Select,
		Remove
	}
}
