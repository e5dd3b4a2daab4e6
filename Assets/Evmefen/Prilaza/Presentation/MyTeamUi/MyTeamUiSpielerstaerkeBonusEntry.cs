/*
 * Row for one strength bonus. Init writes the title and the bonus as a signed number, then calls
 * UpdateView with the item on every IItemConfig component found on this same GameObject, not on
 * its children.
 */
using Evmefen.Prilaza.Presentation.Generic.Configs;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using Evmefen.Shared.Entities.Items;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.MyTeamUi
{
    public class MyTeamUiSpielerstaerkeBonusEntry : MonoBehaviour
    {
        public Text BuffingFussballspielerSurname;
        public Text BuffStrength;

        public void Init(string title, int buffStrength, Item item)
        {
            BuffingFussballspielerSurname.text = title;
            BuffStrength.text = buffStrength.ToSignWithNumberLocaVar().GetValue();

            var configs = transform.GetComponents<IItemConfig>();
            foreach (var config in configs)
            {
                config.UpdateView(item);
            }
        }
    }
}
