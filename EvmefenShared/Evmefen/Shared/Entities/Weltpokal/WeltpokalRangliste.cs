/*
 * A serializable data contract type with no members; it carries no data.
 */
namespace Evmefen.Shared.Entities.Weltpokal
{
    [System.Serializable]
    [System.Runtime.Serialization.DataContract]
    public class WeltpokalRangliste
    {
    }
}
