/*
 * One icon row in the ability tooltip. Each UpdateView overload writes the name and a bonus with a
 * leading plus sign, then sets the icon according to what the row stands for. A position row maps
 * the position to its team part and takes the matching sprite from KickerPositionTypeImages. A
 * game-system row has its icon set through IIconSetter and turns on its background. A
 * special-action row sets only the text and keeps the prefab's icon.
 */
namespace Evmefen.Prilaza.Presentation.Features.FaehigkeitTooltip
{
    using Evmefen.Prilaza.Presentation.Extensions;
    using Evmefen.Prilaza.Presentation.SerializableDictionaries;
    using Evmefen.Shared.Entities.Items;
    using Evmefen.Shared.Enums;
    using Evmefen.Shared.InversionOfControl;

    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;

#pragma warning disable SA1649 // File name must match first type name
    public class FaehigkeitenTooltipIcon : MonoBehaviour
#pragma warning restore SA1649 // File name must match first type name
    {
        public Text Name;

        public Text Bonus;

        public Image ActiveIcon;

        public FussballspielerMannschaftsteilImageDictionary KickerPositionTypeImages;

        public GameObject SpielsystemBg;

        public void UpdateView(string name, int bonus, KnowHow knowHow)
        {
            this.UpdateText(name, bonus);
        }

        public void UpdateView(string name, int bonus, Fussballspielerposition position)
        {
            this.UpdateText(name, bonus);

            var kicketPositionType = position.GetMannschaftsteil();

            // A team part that is missing from the dictionary leaves the sprite from the prefab in
            // place.
            if (this.KickerPositionTypeImages.ContainsKey(kicketPositionType))
            {
                this.ActiveIcon.sprite = this.KickerPositionTypeImages[kicketPositionType];
            }
        }

        public void UpdateView(string name, int bonus, Spielsystem spielsystem)
        {
            this.UpdateText(name, bonus);

            IoC.Get<IIconSetter>().SetIcon(spielsystem, this.ActiveIcon);

            // The background object is optional; without one, only the icon and text change.
            if (this.SpielsystemBg != null)
            {
                this.SpielsystemBg.SetActive(true);
            }
        }

        private void UpdateText(string name, int bonus)
        {
            this.Name.text = name;
            // A bonus of 5 is shown as "+5".
            this.Bonus.text = "+" + bonus;
        }
    }
}
