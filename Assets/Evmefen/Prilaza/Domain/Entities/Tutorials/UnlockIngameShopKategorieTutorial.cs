/*
 * A tutorial that finishes once the ingame shop category with Id 3 is unlocked. Activate
 * subscribes to purchase events for shop categories, and the handler ends the tutorial when that
 * category is bought. IsFinished can also report the tutorial done by checking the repository
 * directly. The hints are the category id and OpenShopInteract.
 */
using System.Linq;
using Evmefen.Prilaza.Domain.Repositories;
using Evmefen.Prilaza.Domain.Entities.Tutorials.Hints;
using Evmefen.Shared.PublishSubscribe;
using Evmefen.Shared.InversionOfControl;
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Repositories.Contracts;

namespace Evmefen.Prilaza.Domain.Entities.Tutorials
{
	public class UnlockIngameShopKategorieTutorial : BaseTutorial
	{
		private const int IngameShopKategorieUniqueId = 3;

		#region ITutorial Members

		public override Tutorial Id
		{
			get
			{
				return Tutorial.UnlockIngameShopKategorie;
			}
		}
		
		public override void Activate()
		{
			IoC.Get<IPublishSubscribe>().Subscribe<IngameShopBuyedEvent<IngameShopKategorieWrapper>>(GetType().Name, OnBuyedContainer);
		}

		public override IdTutorialHint GetIngameshopKategorieTutorialHint()
		{
			return new IdTutorialHint(IngameShopKategorieUniqueId);
		}

		public override IList<Hints.InteractionTutorialHint> GetInteractionTutorialHints()
		{
			var interactions = new List<Hints.InteractionTutorialHint>();
			interactions.Add(new Hints.InteractionTutorialHint(InteractionTutorialHintType.OpenShopInteract));
			return interactions;
		}

		public override bool IsFinished()
		{
			// This is true when any category with Entity.Id 3 has IsLocked false. If the
			// repository holds no such category, the result is false.
			return IoC.Get<IIngameShopRepository>().GetCategories().Any(x => x.Entity.Id == IngameShopKategorieUniqueId && x.IsLocked == false);
		}
		
		#endregion
		
		void OnBuyedContainer(IngameShopBuyedEvent<IngameShopKategorieWrapper> ev)
		{
			// A purchase of any other category, say one with Id 2, is ignored and keeps the
			// subscription.
			if (ev.BoughtObject.Entity.Id != IngameShopKategorieUniqueId)
			{
				return;
			}
			
			IoC.Get<IPublishSubscribe>().Unsubscribe<IngameShopBuyedEvent<IngameShopKategorieWrapper>>(GetType().Name);
			
			FinishedCallback();
		}
	}
}
