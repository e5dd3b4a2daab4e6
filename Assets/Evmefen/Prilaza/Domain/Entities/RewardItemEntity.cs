using System.Collections.Generic;

namespace Evmefen.Prilaza.Domain.Entities
{
	public class RewardItemEntity
	{
		public RewardItemEntity()
		{
			// Starts as an empty list rather than null.
			RewardGebaeudeStufeItems = new List<RewardGebaeudeStufeItem>();
		}

		/// <summary>
		/// Die Belohnungen je Gebäudestufe (Index 0 entspricht Stufe 1)
		/// </summary>
		public List<RewardGebaeudeStufeItem> RewardGebaeudeStufeItems { get; set; }
	}
}
