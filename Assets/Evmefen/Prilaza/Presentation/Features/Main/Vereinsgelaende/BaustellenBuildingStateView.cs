/*
 * Adds nothing to BuildingStateView; its type lets BaustellenStateDisplayController find these
 * views under BuildingsParent.
 */
#region

using Evmefen.Shared.Entities;
using Evmefen.Shared.Enums;
using UnityEngine;
using UnityEngine.UI;

#endregion

namespace Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende
{
    public class BaustellenBuildingStateView : BuildingStateView
    {
        
    }
}
