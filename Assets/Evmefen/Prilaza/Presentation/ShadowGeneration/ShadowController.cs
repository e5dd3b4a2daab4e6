using System.Collections;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.ShadowGeneration
{
    /// <summary>
    /// Renders the shadows of the club grounds' buildings anew once their meshes have changed.
    /// </summary>
    public class ShadowController : MonoBehaviour
    {
        public Camera ShadowCamera;

        public IEnumerator UpdateShadows()
        {
            // Waits until the frame has been rendered, so the shadow camera picks up the changed
            // meshes.
            yield return new WaitForEndOfFrame();

            ShadowCamera.Render();
        }
    }
}
