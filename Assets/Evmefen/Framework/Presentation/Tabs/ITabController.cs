/*
 * Presentation-side tab controller that adds UpdateView; it is distinct from the Platform
 * ITabController, which adds ShowTab instead.
 */
using Evmefen.Framework.Platform;

namespace Evmefen.Framework.Presentation.Tabs
{
	public interface ITabController : IController
	{
		void UpdateView();
	}
}
