/*
 * Names the ranking tab's prefab. AssetPath builds on AssetName, giving
 * "Assets/AssetBundles/Features/weltpokal/WeltpokalRanglistePrefab.prefab".
 */
using Evmefen.Framework.Presentation.Tabs;

namespace Evmefen.Prilaza.Presentation.Features.Weltpokal
{
    public class WeltpokalRanglisteController : TabItemController<WeltpokalRanglisteView>
    {
        public override string AssetName
        {
            get { return "WeltpokalRanglistePrefab"; }
        }

        public override string AssetPath
        {
            get { return "Assets/AssetBundles/Features/weltpokal/" + AssetName + ".prefab"; }
        }
    }
}
