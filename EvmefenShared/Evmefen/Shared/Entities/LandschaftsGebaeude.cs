/*
 * A serializable building whose type is fixed to Landschaft, overriding the abstract type of the
 * base Gebaeude.
 */
using System;
using System.Runtime.Serialization;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class LandschaftsGebaeude : Gebaeude
    {
        public override GebaeudeTyp GebaeudeTyp => GebaeudeTyp.Landschaft;
    }
}
