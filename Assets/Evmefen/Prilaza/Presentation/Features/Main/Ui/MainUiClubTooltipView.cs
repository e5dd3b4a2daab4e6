/*
 * Fills the club tooltip with the level number and one icon per newly unlocked building. It then
 * makes sure the tooltip controller has its touch recognizer.
 */
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Framework.Platform.Extensions;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.Main.Ui
{
    public class MainUiClubTooltipView : MonoBehaviour
    {
        public GameObject TooltipRoot;
        public Text ClublevelNumber;
        public Text CurrentXp;
        public Transform NextGebaeudeUnlockParent;
        public GameObject NextGebaeudePrefab;
        public GenericTooltipController TooltipController;

        public void Init(int clublevel, List<Gebaeude> newGebaeude)
        {
            ClublevelNumber.text = clublevel.ToString();
            
            // Old icons are destroyed before new ones are added, so reopening does not pile up
            // items. Unity destroys them at the end of the frame, so they still exist during this
            // call.
            NextGebaeudeUnlockParent
                .GetAllImmediateChildren()
                .ForEach(x => Destroy(x.gameObject));

            foreach (var item in newGebaeude)
            {
               var makeItem = Instantiate(NextGebaeudePrefab, NextGebaeudeUnlockParent, false);
               makeItem.GetComponent<NextGebaeudeView>().AddGebaeudeInstance(item);
            }
            
            // The controller registers its recognizer only while none exists, so repeated calls
            // add none.
            TooltipController.Init();
            
        }
    }
}
