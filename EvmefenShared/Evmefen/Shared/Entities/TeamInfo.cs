/*
 * Pairs a team's name with its Guid identifier.
 */
using System;
namespace Evmefen.Shared.Entities
{
    public class TeamInfo
    {
        public string TeamName { get; set; }
        public Guid Id { get; set; }       
    }
}
