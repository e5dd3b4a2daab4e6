/*
 * Gebaeude subclass whose only addition is fixing the building type to Feature.
 */
using System;
using Evmefen.Shared.Enums;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities
{
	[Serializable]
	[DataContract]
	public class FeatureGebaeude : Gebaeude
	{
		public override GebaeudeTyp GebaeudeTyp => GebaeudeTyp.Feature;
	}
}
