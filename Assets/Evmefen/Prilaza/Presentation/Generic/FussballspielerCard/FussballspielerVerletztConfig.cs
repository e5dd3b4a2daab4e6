/*
 * Always hides the injury icon, whatever player is passed; the player's data is not read.
 */
using Evmefen.Shared.Entities;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Generic.FussballspielerCard
{
    public class FussballspielerVerletztConfig : MonoBehaviour, IFussballspielerConfig
    {
        public GameObject VerletzungsIcon;

        public void Init(Fussballspieler fussballspieler)
        {
            VerletzungsIcon.SetActive(false);
        }
    }
}
