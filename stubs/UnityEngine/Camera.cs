// Stand-in for Unity's Camera: the main camera (made on first ask, as every scene has one), a plain perspective ray through a screen point, and the screen point of a world position.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType(typeof(Camera)))
                {
                    if (c.enabled && c.tag == "MainCamera")
                    {
                        return c;
                    }
                }
                // When none is found this stub makes a tagged camera; Unity's Camera.main gives
                // null instead.
                var go = new GameObject("Main Camera") { tag = "MainCamera" };
                return go.AddComponent<Camera>();
            }
        }

        public float fieldOfView { get; set; } = 60f;

        public RenderTexture targetTexture { get; set; }

        /// <summary>
        /// Draws nothing here, unlike Unity.
        /// </summary>
        public void Render()
        {
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float h = Mathf.Sin(fieldOfView * Mathf.Deg2Rad / 2f) / Mathf.Cos(fieldOfView * Mathf.Deg2Rad / 2f);
            var local = new Vector3((position.x - Screen.width / 2f) * 2f * h / Screen.height, (position.y - Screen.height / 2f) * 2f * h / Screen.height, 1f);
            return new Ray(transform.position, transform.rotation * local);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float h = Mathf.Sin(fieldOfView * Mathf.Deg2Rad / 2f) / Mathf.Cos(fieldOfView * Mathf.Deg2Rad / 2f);
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float z = local.z == 0f ? 1f : local.z;
            return new Vector3(local.x / z * Screen.height / (2f * h) + Screen.width / 2f, local.y / z * Screen.height / (2f * h) + Screen.height / 2f, local.z);
        }
    }
}
