/*
 * Extends BuildingView with the hover label anchor, a back-reference to the hover view created for
 * it, and a movable flag.
 */
#region

using Evmefen.Shared.Entities;
using UnityEngine;

#endregion

namespace Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende
{
    public class BuildingStateView : BuildingView
    {
        public Transform BuildingStateHoverTarget;
        public BaseBuildingStateHoverView HoverView { get; set; }
        public bool IsVerschiebbar { get; set; }

        public void SetNewLabelPosition(Vector3 localPosition)
        {
            // An unassigned anchor is logged as an error instead of throwing.
            if (BuildingStateHoverTarget != null)
            {
                BuildingStateHoverTarget.localPosition = localPosition;
            }
            else
            {
                Debug.LogError("BuildingStateHoverTarget labelposition can not be updated");
            }
        }
    }
}
