/*
 * Serializable amount of one ResourceType; HasEnough is true when Value is at least the requested
 * amount, so a Value of 5 covers 5 but not 6.
 */
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities
{
    [System.Serializable]
    [System.Runtime.Serialization.DataContract]
    public class Resource
    {
        public Resource()
        {
            
        }
        public Resource(ResourceType type, int value)
        {
            Type = type;
            Value = value;
        }

        [System.Runtime.Serialization.DataMember] public ResourceType Type { get; set; }
        [System.Runtime.Serialization.DataMember] public int Value { get; set; }

        public bool HasEnough(int amount)
        {
            return Value >= amount;
        }
    }
}
