using Evmefen.Shared.Entities;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende
{
    /// <summary>
    /// A tree on the club grounds: hidden while a building stands on its cell.
    /// </summary>
    public class TreeView : MonoBehaviour
    {
        /// <summary>
        /// Cell index from the world position, using the controller's fixed cell size. Flooring
        /// maps x = 25 to cell 2 and x = -1 to cell -1.
        /// </summary>
        public VereinsgelaendeVector Position
        {
            get
            {
                return new VereinsgelaendeVector(
                    Mathf.FloorToInt(transform.position.x / VereinsgelaendeMainController.GridElementSize),
                    Mathf.FloorToInt(transform.position.z / VereinsgelaendeMainController.GridElementSize));
            }
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Hiding deactivates the tree, so Position still works while it is hidden.
        /// </summary>
        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
