/*
 * A player's resource balances as a list of Resource values, looked up by type. Several HasEnough
 * overloads check affordability, and RemoveResource deducts a cost list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities
{
    [DataContract]
    public class ResourceState
    {
        public ResourceState()
        {
            Resources = new List<Resource>();
        }

        [DataMember]
        public List<Resource> Resources { get; set; }

        /// <summary>
        /// Returns the first resource of that type, or null when the player has none of it.
        /// </summary>
        public Resource GetResource(ResourceType type)
        {
            return Resources.FirstOrDefault(x => x.Type == type);
        }

        /// <summary>
        /// A type the player does not hold at all counts as not enough; otherwise the decision is
        /// left to Resource.HasEnough.
        /// </summary>
        public bool HasEnough(ResourceType resourceType, int amount)
        {
            Resource resource = GetResource(resourceType);
            if (resource == null)
                return false;

            return resource.HasEnough(amount);
        }

        public bool HasEnough(Resource resource)
        {
            return HasEnough(resource.Type, resource.Value);
        }

        /// <summary>
        /// Zero-value cost entries are skipped, so a missing resource type only fails when a
        /// non-zero amount is needed. For example, holding 50 Cash against a cost of 80 returns
        /// false.
        /// </summary>
        public bool HasEnough(List<Resource> resources)
        {
            foreach (Resource resource in resources)
            {
                if (resource.Value == 0)
                    continue;

                Resource myResource = GetResource(resource.Type);
                if (myResource == null)
                {
                    return false;
                }
                else
                {
                    if (myResource.Value < resource.Value)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Subtracts each listed amount and skips types the player lacks. It checks no balance
        /// itself; HasEnough(List) is the matching check.
        /// </summary>
        public void RemoveResource(List<Resource> resources)
        {
            foreach (Resource resource in resources)
            {
                Resource myResource = GetResource(resource.Type);
                if (myResource == null)
                    continue;

                myResource.Value -= resource.Value;
            }
        }
    }
}
