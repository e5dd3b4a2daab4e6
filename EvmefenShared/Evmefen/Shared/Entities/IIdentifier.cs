/*
 * Identifies an entity by its numeric id and EntityType.
 */
using System;
using System.Runtime.Serialization;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities
{
	public interface IIdentifier
	{
		[DataMember]
		long Id { get; }
		
		[DataMember]
		EntityType Type { get; }
	}
}
