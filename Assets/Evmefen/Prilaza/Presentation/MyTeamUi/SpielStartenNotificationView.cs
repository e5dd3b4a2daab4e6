using UnityEngine;

namespace Evmefen.Prilaza.Presentation.MyTeamUi
{
    /// <summary>
    /// The notes above the start button: which part of the lineup is not yet fit to play.
    /// </summary>
    public class SpielStartenNotificationView : MonoBehaviour
    {
        public GameObject TorwartNotification;
        public GameObject AbwehrNotification;
        public GameObject MittelfeldNotification;
        public GameObject AngriffNotification;

        /// <summary>
        /// A note is visible only while its part of the lineup is not ok; passing true hides it.
        /// </summary>
        public void UpdateTorwart(bool isOk)
        {
            TorwartNotification.SetActive(!isOk);
        }

        public void UpdateAbwehr(bool isOk)
        {
            AbwehrNotification.SetActive(!isOk);
        }

        public void UpdateMittelfeld(bool isOk)
        {
            MittelfeldNotification.SetActive(!isOk);
        }

        public void UpdateAngriff(bool isOk)
        {
            AngriffNotification.SetActive(!isOk);
        }
    }
}
