/*
 * Supplies the ranking tab's asset bundle name, its tab button prefab and the loca key for the
 * button label. It has no further behaviour.
 */
using Evmefen.Framework.Presentation.Tabs;

namespace Evmefen.Prilaza.Presentation.Features.Weltpokal
{
    public class WeltpokalRanglisteView : TabItemView
    {
        public override string AssetBundleName
        {
            get { return "assets"; }
        }

        public override string ButtonPrefabName
        {
            get { return "TabButton"; }
        }

        public override string ButtonLocaKey
        {
            get { return "_INTERFACE_WELTPOKAL_RANGLISTE_BUTTON_"; }
        }
    }
}
