/*
 * Config that refreshes its view from a TrainingsitemWrapper.
 */
using Evmefen.Prilaza.Domain.Entities;

namespace Evmefen.Prilaza.Presentation.Generic.Configs
{
	public interface ITrainingsitemWrapperConfig
	{
		void UpdateView(TrainingsitemWrapper item);
	}
}
