// Stand-in for Unity's Camera: the main camera (made on first ask, as every scene has one) and a plain perspective ray through a screen point.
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
                var go = new GameObject("Main Camera") { tag = "MainCamera" };
                return go.AddComponent<Camera>();
            }
        }

        public float fieldOfView { get; set; } = 60f;

        public RenderTexture targetTexture { get; set; }

        public void Render()
        {
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float h = Mathf.Sin(fieldOfView * Mathf.Deg2Rad / 2f) / Mathf.Cos(fieldOfView * Mathf.Deg2Rad / 2f);
            var local = new Vector3((position.x - Screen.width / 2f) * 2f * h / Screen.height, (position.y - Screen.height / 2f) * 2f * h / Screen.height, 1f);
            return new Ray(transform.position, transform.rotation * local);
        }
    }
}
