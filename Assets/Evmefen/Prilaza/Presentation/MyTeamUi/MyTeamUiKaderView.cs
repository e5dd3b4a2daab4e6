/*
 * A view component whose only method, Init, does nothing.
 */
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.MyTeamUi
{
    public class MyTeamUiKaderView : MonoBehaviour
    {
        public void Init()
        {
        }
    }
}
