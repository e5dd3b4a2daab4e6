/*
 * Looks up the hover-icon priorities for a state and a unique id in the data package's
 * HoverIconKonfiguration. It returns null when none are configured; otherwise it wraps them in a
 * HoverIconWrapper.
 */
using System;
using Evmefen.Prilaza.Domain.Repositories.Contracts;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Platform
{
	public class HoverIconProvider : IHoverIconProvider
	{
		public HoverIconWrapper GetHoverIconWrapper(Enum state, string uniqueId)
		{
			var priorities = IoC.Get<IDataPackageRepository>().GetHoverIconKonfiguration().Get(state, uniqueId);
			return priorities == null ? null : new HoverIconWrapper(priorities);
		}
	}
}
