/*
 * Serializable Weltpokal effect that carries only its type.
 */
namespace Evmefen.Shared.Entities.Weltpokal
{
    [System.Serializable]
    [System.Runtime.Serialization.DataContract]
    public class WeltpokalEffekt
    {
        [System.Runtime.Serialization.DataMember] public WeltpokelEffektTyp Type { get; set; }
    }
}
