/*
 * How a Weltpokal matchmaking bucket is picked: in sequence or randomly.
 */
namespace Evmefen.Shared.Entities.Weltpokal.Matchmaking {
    public enum WeltpokalBucketSelectionType {
        Sequentiell,
        Random
    }
}
