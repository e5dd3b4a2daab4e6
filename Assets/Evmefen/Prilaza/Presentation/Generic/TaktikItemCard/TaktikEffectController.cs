/*
 * Fills a tactic item card with one effect row per Mannschaftsteil entry and per position entry of
 * the item, each row instantiated from a prefab under EffectParent. Mannschaftsteil rows come
 * first, then position rows. A position row takes its icon from the Mannschaftsteil its position
 * maps to, but keeps the position's own name as the label. Reset removes the rows again.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Presentation.Extensions;
using Evmefen.Prilaza.Presentation.Loca;
using Evmefen.Prilaza.Presentation.MyTeamUi;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Generic.TaktikItemCard
{
    public class TaktikEffectController : MonoBehaviour
    {
        public Sprite PositionIconTor;
        public Sprite PositionIconAbwehr;
        public Sprite PositionIconMittelfeld;
        public Sprite PositionIconSturm;
        public GameObject EffectPrefab;
        public Transform EffectParent;

        public void Init(TaktikItemWrapper itemWrapper)
        {
            foreach (var mannschaftsteilEntity in itemWrapper.Entity.Mannschaftsteile)
            {
                var mannschaftsteilName = IoC.Get<IFussballspielerLocaProvider>().GetMannschaftsteil(mannschaftsteilEntity.Mannschaftsteil, false);
                AddEffect(mannschaftsteilEntity.Mannschaftsteil, mannschaftsteilName, mannschaftsteilEntity.Effekt);
            }
            foreach (var positionenEntity in itemWrapper.Entity.Positionen)
            {
                var positionName = IoC.Get<IFussballspielerLocaProvider>().GetFussballspielerPosition(positionenEntity.Position);
                AddEffect(positionenEntity.Position.GetMannschaftsteil(), positionName, positionenEntity.Effekt);
            }
        }

        /// <summary>
        /// Destroy takes effect later in the frame, so the old rows still exist until then; call
        /// Reset before Init to avoid mixing rows from two items.
        /// </summary>
        public void Reset()
        {
            foreach (Transform child in EffectParent)
            {
                Destroy(child.gameObject);
            }
        }
        
        private void AddEffect(Mannschaftsteil positionType, string positionName, int effectValue)
        {
            Sprite icon = null;
            // A value outside the four cases leaves icon null, and the row is still created with
            // it.
            switch (positionType)
            {
                case Mannschaftsteil.Tor:
                    icon = PositionIconTor;
                    break;
                case Mannschaftsteil.Abwehr:
                    icon = PositionIconAbwehr;
                    break;
                case Mannschaftsteil.Mittelfeld:
                    icon = PositionIconMittelfeld;
                    break;
                case Mannschaftsteil.Sturm:
                    icon = PositionIconSturm;
                    break;
            }
            // worldPositionStays false keeps the prefab's local layout under the parent.
            var effectGo = Instantiate(EffectPrefab, EffectParent, false);
            var tacticEffect = effectGo.GetComponent<TaktikEffectView>();
            tacticEffect.Init(icon, positionName, effectValue);
        }
    }
}
