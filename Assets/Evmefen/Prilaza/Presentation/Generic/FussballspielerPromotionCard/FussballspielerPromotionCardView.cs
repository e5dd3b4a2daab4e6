/*
 * Builds a promotion card for a candidate player. It spawns the card prefab inside AvatarContainer
 * and initialises the spawned card. It then removes or disables the card's interactive parts.
 * Last, it lets each config component on this view's own GameObject fill in its part.
 */
using UnityEngine;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Presentation.Generic.FussballspielerCard;
using Evmefen.Framework.Presentation;
namespace Evmefen.Prilaza.Presentation.Generic.FussballspielerPromotionCard
{
  public class FussballspielerPromotionCardView : MonoBehaviour
  {
    public RectTransform AvatarContainer;
    public GameObject FussballspielerInstantiatorPrefab;
    public virtual void Init(FussballspielerCandidate spieler)
    {
      // Each GetComponentInChildren below looks for its component under the new instance. Only the
      // details config may be missing; the others are used directly and throw a
      // NullReferenceException if absent.
      GameObject gameObject = Object.Instantiate(this.FussballspielerInstantiatorPrefab, (Transform) this.AvatarContainer);
      gameObject.GetComponentInChildren<FussballspielerCardInstantiator>().Init();
      FussballspielerShowFussballspielerdetailsConfig componentInChildren = gameObject.GetComponentInChildren<FussballspielerShowFussballspielerdetailsConfig>();
      // The details config is removed if present, so the promotion card lacks it. Unity destroys
      // the component at the end of the current frame.
      if ((Object) componentInChildren != (Object) null)
        Object.Destroy((Object) componentInChildren);
      // Raycasts reach the card only while the candidate is in training; otherwise clicks pass
      // through it.
      gameObject.GetComponentInChildren<CanvasGroup>().blocksRaycasts = spieler.IsInTraining;
      gameObject.GetComponentInChildren<FussballspielerCardView>().Init(spieler);
      gameObject.GetComponentInChildren<DragController>().enabled = false;
      gameObject.GetComponentInChildren<FlyUpView>().Init(string.Empty);
      // These lookups run on this GameObject, not on the spawned card. Plain player configs get
      // the entity, while candidate configs and promotion configs get the whole candidate.
      foreach (IFussballspielerConfig component in this.GetComponents<IFussballspielerConfig>())
        component.Init(spieler.Entity);
      foreach (IFussballspielerCandidateConfig component in this.GetComponents<IFussballspielerCandidateConfig>())
        component.Init(spieler);
      foreach (IFussballspielerPromotionConfig component in this.GetComponents<IFussballspielerPromotionConfig>())
        component.Init(spieler);
    }
  }
}
