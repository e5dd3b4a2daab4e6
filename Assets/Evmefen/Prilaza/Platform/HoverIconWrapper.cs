using System;
using Evmefen.Shared.Entities;

namespace Evmefen.Prilaza.Platform
{
	/// <summary>
	/// The hover icon priorities of one building, from the data package's HoverIconKonfiguration.
	/// </summary>
	public class HoverIconWrapper
	{
		private readonly HoverIconPriorityMatrix priorities;

		public HoverIconWrapper(HoverIconPriorityMatrix priorities)
		{
			this.priorities = priorities;
		}

		/// <summary>
		/// Maps a state to the icon type configured for it.
		/// </summary>
		public HoverIconTyp GetHoverIcon(Enum state)
		{
			var result = this.priorities.GetIconPriority(state);
			// A state with no configured priority falls back to HoverIconTyp.None.
			return result.HasValue ? result.Value.IconTyp : HoverIconTyp.None;
		}
	}
}
