/*
 * Training-building label that keeps itself current. Init subscribes UpdateView to
 * TrainingStateModel messages on IPublishSubscribe, using this object's Unity instance id as the
 * key, and OnDestroy unsubscribes with that same key. UpdateView drops messages for other
 * buildings and redraws on the rest. UpdateIcons shows exactly one of three layouts: nothing, the
 * boost object, or a loaded icon with shine except for WARNING.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Prilaza.Platform;
using Evmefen.Shared.PublishSubscribe;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende
{
    public class TrainingBuildingStateHoverView : BaseBuildingStateHoverView
	{
		/// <summary>
		/// Separate object shown instead of the regular icon when the icon type is BoostEnabled.
		/// </summary>
		public GameObject BoostGameObject;

		public void Init(TrainingStateModel model)
		{
			var ps = IoC.Get<IPublishSubscribe>();
			// GetInstanceID is unique among live objects, so every label gets its own subscription
			// key.
			ps.Subscribe<TrainingStateModel>(GetInstanceID().ToString(), UpdateView);
			
			UpdateIcons(model);
		}

		public override void OnDestroy()
		{
			var ps = IoC.Get<IPublishSubscribe>();
			// Uses the same key as Init so the subscription made there is removed before the
			// object goes away.
			ps.Unsubscribe<TrainingStateModel>(GetInstanceID().ToString());
			
			base.OnDestroy();
		}

		private void UpdateView(TrainingStateModel model)
		{
			// Messages for other buildings reach this label too; only a matching BuildingId
			// triggers a redraw.
			if (GebaeudeInstanceId != model.BuildingId)
			{ 
				return; 
			}

			UpdateIcons(model);
		}

		private void UpdateIcons(TrainingStateModel stateModel)
		{
			var state = stateModel.State;
			var iconProvider = IoC.Get<IHoverIconProvider>();
			var wrapper = iconProvider.GetHoverIconWrapper(state, stateModel.UniqueId);
			var type =  wrapper.GetHoverIcon(state);
			
			// hide all objects
			if (type == HoverIconTyp.None)
			{
				ActiveImage.gameObject.SetActive(false);
				BoostGameObject.SetActive(false);
				ShineImage.gameObject.SetActive(false);
				return;
			}

			// special case for boost
			if (type == HoverIconTyp.BoostEnabled)
			{
				// Boost replaces the regular icon and its shine, so those are hidden.
				BoostGameObject.SetActive(true);
				ActiveImage.gameObject.SetActive(false);
				ShineImage.gameObject.SetActive(false);
				return;
			}

			SingletonMonoBehaviour<HoverIconLoader>.Instance.SetIcon(type, ActiveImage);
			ActiveImage.gameObject.SetActive(true);
			BoostGameObject.SetActive(false);
			// A WARNING icon is shown without the shine effect; every other regular icon gets
			// shine.
			ShineImage.gameObject.SetActive(type != HoverIconTyp.WARNING);
		}
	}
}
