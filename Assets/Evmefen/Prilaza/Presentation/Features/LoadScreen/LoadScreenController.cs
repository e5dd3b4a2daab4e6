/*
 * Feeds the load screen: the bar shows the average progress of the app start commands, the hint is
 * picked at random, and the shine effect is switched on and off.
 */
using System.Collections.Generic;
using System.Linq;
using Evmefen.Framework.Presentation;
using Evmefen.Prilaza.Application.AppStart;

namespace Evmefen.Prilaza.Presentation.Features.LoadScreen
{
	public class LoadScreenController : BaseController<LoadScreenView>
	{
		public void ResetLoadingbar()
		{
			this.view.SetProgress(0);
		}

		public void UpdateLoadingBar(List<AppStartCommand> commands)
		{
			// An empty list leaves the bar as it is and avoids dividing by zero.
			if (commands.Count == 0)
			{
				return;
			}

			// Averages the percentages on a 0 to 100 scale: commands at 100 and 50 give 75, passed
			// on as 0.75.
			decimal percentage = commands.Sum(x => x.FinishedPercentage) / commands.Count;
			this.view.SetProgress((float)percentage / 100f);
		}

		public void SetHint(List<string> hints)
		{
			if (hints == null || hints.Count == 0)
			{
				return;
			}

			// The int overload of Random.Range excludes its upper bound, so any index it returns
			// is valid.
			this.view.SetHint(hints[UnityEngine.Random.Range(0, hints.Count)]);
		}

		public void StartShineAnimation()
		{
			this.view.SetShineActive(true);
		}

		public void StopShineAnimation()
		{
			this.view.SetShineActive(false);
		}
	}
}
