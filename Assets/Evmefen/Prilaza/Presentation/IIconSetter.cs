/*
 * Sets a UI Image from an Item, an icon name or a Gebaeude, and sets item backgrounds, with a
 * separate ClearCache call.
 */
using Evmefen.Shared.Entities;
using Evmefen.Shared.Entities.Items;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation
{
	public interface IIconSetter
    {
        void SetIcon(Item item, Image target);
        void SetIconBg(Item item, Image target);
        void SetIcon(string iconName, Image target);
        void ClearCache();
        void SetIcon(Gebaeude gebaeude, Image target);
    }
}
