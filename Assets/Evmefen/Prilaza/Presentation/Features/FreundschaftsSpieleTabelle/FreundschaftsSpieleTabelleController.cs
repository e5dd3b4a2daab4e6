/*
 * Controller for the friendly leaderboard screen. Init runs the base setup, pushes the model to
 * the view and only then shows it. Exit lets the view run its own exit before the base exit takes
 * over.
 */
using System;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Framework.Presentation;

namespace Evmefen.Prilaza.Presentation.Features.FreundschaftsSpieleTabelle
{
	public class FreundschaftsSpieleTabelleController : BaseController<FreundschaftsSpieleTabelleView>
	{
		public FreundschaftsSpieleTabelleController()
		{
		}

		public void Init(FreundschaftsSpieleTabelleInfo model)
		{
			base.Init();
			UpdateView(model);
			Show();
		}

		public override void Exit(Action onExitEnded)
		{
			view.Exit();

			base.Exit(onExitEnded);
		}

		public void UpdateView(FreundschaftsSpieleTabelleInfo model)
		{
			view.UpdateView(model);
		}
	}
}
