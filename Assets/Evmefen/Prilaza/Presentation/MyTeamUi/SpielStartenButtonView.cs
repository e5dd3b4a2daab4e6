/*
 * Switches the start button between its enabled and disabled looks, so exactly one background
 * object and one text object is active at a time.
 */
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.MyTeamUi
{
    public class SpielStartenButtonView : MonoBehaviour
    {
        public GameObject Bg;
        public GameObject BgDisabled;
        public GameObject Text;
        public GameObject TextDisabled;

        public void UpdateView(bool isEnabled)
        {
            Bg.SetActive(isEnabled);
            BgDisabled.SetActive(!isEnabled);
            
            Text.SetActive(isEnabled);
            TextDisabled.SetActive(!isEnabled);
        }
    }
}
