/*
 * Displays a building level as text and keeps the number itself for other code to read.
 */
using Evmefen.Prilaza.Domain.Entities;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.ItemGebaeude {
    public class ItemGebaeudeStufeView : MonoBehaviour {

        public Transform PrefabParent;
        public Text Stufe;

        public int StufeValue { get; set; }

        /// <summary>
        /// Stores the level as a property as well, so other code can read it without parsing the
        /// label.
        /// </summary>
        public void UpdateView(int stufe) {
            this.StufeValue = stufe;
            this.Stufe.text = stufe.ToString();
        }
    }
}
