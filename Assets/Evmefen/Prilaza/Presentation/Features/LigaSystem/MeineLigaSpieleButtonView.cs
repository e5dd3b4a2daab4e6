/*
 * Shows or hides its Line object to mark whether the button is currently active.
 */
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.LigaSystem
{
    public class MeineLigaSpieleButtonView : MonoBehaviour
    {
        public GameObject Line;

        public void UpdateView(bool isActive)
        {
            Line.SetActive(isActive);
        }
    }
}
