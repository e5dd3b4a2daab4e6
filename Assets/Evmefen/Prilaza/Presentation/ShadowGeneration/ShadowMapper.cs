using UnityEngine;

namespace Evmefen.Prilaza.Presentation.ShadowGeneration
{
    /// <summary>
    /// Marks the object of a building that holds its shadow mesh.
    /// </summary>
    public class ShadowMapper : MonoBehaviour
    {
    }
}
