/*
 * Holds a current tick value and the seconds left in the current interval; it has no data contract
 * attributes.
 */
using System;
using Evmefen.Shared.Entities;

namespace Evmefen.Shared.UIEntities
{
	public class MotivationsfaktorInformation
	{
		#region CurrentTickWert

		public Int32 CurrentTickWert { get; set; }

		#endregion

		#region RemainingSecondsOfCurrentInterval

		public Int32 RemainingSecondsOfCurrentInterval { get; set; }

		#endregion
	}
}
