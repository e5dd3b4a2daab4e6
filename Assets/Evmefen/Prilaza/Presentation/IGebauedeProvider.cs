/*
 * Delivers a GebaeudeConfig for a Gebaeude through a callback rather than a return value.
 */
using Evmefen.Prilaza.Application.GebaeudeAufwerten;
using Evmefen.Shared.Entities;
using System;

namespace Evmefen.Prilaza.Presentation
{
	public interface IGebauedeProvider
	{
		void GetGebaeudeConfig(Gebaeude gebaeude, Action<GebaeudeConfig> callback);
	}
}
