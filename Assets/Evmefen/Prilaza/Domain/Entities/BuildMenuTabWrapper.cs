using System;

using Evmefen.Shared.Entities;

namespace Evmefen.Prilaza.Domain.Entities
{
	public class BuildMenuTabWrapper : EntityWrapper<BaumenuTab>
	{
		public BuildMenuTabWrapper(BaumenuTab baumenuTab)
		{
			this.Entity = baumenuTab;
		}

		/// <summary>
		/// Anzahl der Einträge des Tabs, die freigeschaltet werden können
		/// </summary>
		public Int32 NewCounter{ private set; get; }

		/// <summary>
		/// NewCounter stays 0 until this is called.
		/// </summary>
		public void SetNewCounter(Int32 newCounter)
		{
			this.NewCounter = newCounter;
		}
	}
}
