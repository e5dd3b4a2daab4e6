/*
 * Renders one frame of the game world on demand into a half-screen-resolution texture that a UI
 * raw image displays. Start creates the texture, fetches this object's Camera and binds the panel,
 * so it must run before any snapshot.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.CameraControls {
    
    public class GameWorldScreenshotCamera : MonoBehaviour {
        public RawImage Panel;
        public Camera MainCamera;
        
        private Camera cam;
        private RenderTexture renderTexture;
        
        public void TakeGameWorldSnapshot() {
            if (MainCamera != null) {
                // Copies the main camera's field of view, when assigned, so the snapshot matches
                // its framing.
                cam.fieldOfView = MainCamera.fieldOfView;
            }
            cam.targetTexture = renderTexture;
            cam.enabled = true;
            cam.Render();
                
            cam.enabled = false; // disable camera again so it stops rendering
            cam.targetTexture = null;
        }

        void Start() {
            renderTexture = new RenderTexture(Screen.width / 2, Screen.height / 2, 24, RenderTextureFormat.ARGB32);
            cam = GetComponent<Camera>();
            Panel.texture = renderTexture;
        }
    }
}
