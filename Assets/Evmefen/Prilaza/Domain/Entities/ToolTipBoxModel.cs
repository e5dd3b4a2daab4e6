/*
 * Holds tooltip text, which is fixed once in the constructor.
 */
using System;

namespace Evmefen.Prilaza.Domain.Entities
{
	public class ToolTipBoxModel
	{
		public ToolTipBoxModel(String content)
		{
			this.Content = content;
		}

		public String Content{ private set; get; }
	}
}
