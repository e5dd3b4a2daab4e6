/*
 * Models tactic items whose effects target single positions or whole team sections, merges those
 * effects into one strength table per position, and checks that an item's set of effects is valid.
 * EffektPosition and EffektMannschaftsteil each pair a target with a signed integer effect.
 * TaktikItemBase keeps a list of each kind, and its constructor starts both lists empty.
 * GetEffektStaerke turns each section into its positions through GetPositionen and adds up the
 * section effects and then the position effects for each position. HasError returns the first rule
 * that fails as a message, or an empty string when every rule holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities.Items
{
    using Evmefen.Shared.Extensions;
    public class EffektPosition
    {
        public Fussballspielerposition Position { get; set; }
        /// <summary>
        /// GetEffektStaerke adds this to the position's total, and HasError rejects 0, so a valid
        /// item only ever holds a nonzero bonus or malus here.
        /// </summary>
        public int Effekt { get; set; }
    }

    public class EffektMannschaftsteil
    {
        public Mannschaftsteil Mannschaftsteil { get; set; }
        /// <summary>
        /// GetEffektStaerke adds this once to every position that GetPositionen returns for the
        /// section.
        /// </summary>
        public int Effekt { get; set; }
    }

    /// <summary>
    /// Base for all taktikitems
    /// </summary>
    [Serializable]
    [DataContract]
    public abstract class TaktikItemBase : Item
    {
        protected TaktikItemBase()
        {
            Positionen = new List<EffektPosition>();
            Mannschaftsteile = new List<EffektMannschaftsteil>();
        }

        /// <summary>
        /// Gets or sets the positionen.
        /// </summary>
        /// <value>
        /// The positionen.
        /// </value>
        [DataMember]
        public List<EffektPosition> Positionen { get; set; }

        /// <summary>
        /// Gets or sets the mannschaftsteile.
        /// </summary>
        /// <value>
        /// The mannschaftsteile.
        /// </value>
        [DataMember]
        public List<EffektMannschaftsteil> Mannschaftsteile { get; set; }

        /// <summary>
        /// Gets the position and staerke.
        /// with each item you have in the taktik you get an bonus/malus you can calculate these here.
        /// </summary>
        /// <returns></returns>
        public Dictionary<Fussballspielerposition, int> GetEffektStaerke()
        {
            // Only positions touched by at least one effect get a key, so a position the item
            // doesn't affect is missing from the result rather than mapped to 0.
            Dictionary<Fussballspielerposition, int> result = new Dictionary<Fussballspielerposition, int>();

            //// get all positions from the mannschaftsteile
            foreach (var mannschaftsteilItem in Mannschaftsteile)
            {
                var positionen = mannschaftsteilItem.Mannschaftsteil.GetPositionen();
                foreach (var position in positionen)
                {
                    // The first time a position is seen it is seeded with 0 so the += below has a
                    // key to add to. For example, a section effect of 2 whose section covers
                    // positions X and Y, plus a position effect of -1 on Z, gives {X: 2, Y: 2, Z:
                    // -1}.
                    if (!result.ContainsKey(position))
                    {
                        result.Add(position, 0);
                    }

                    result[position] += mannschaftsteilItem.Effekt;
                }
            }

            // get all poitsionsbonus/maluses
            foreach (var positionItem in Positionen)
            {
                if (!result.ContainsKey(positionItem.Position))
                {
                    result.Add(positionItem.Position, 0);
                }

                result[positionItem.Position] += positionItem.Effekt;
            }

            return result;
        }

        /// <summary>
        /// Determines whether this instance has error.
        /// </summary>
        /// <param name="datapackageErrorHandling">The data package.</param>
        /// <returns></returns>
        public override string HasError(DatapackageErrorHandling datapackageErrorHandling)
        {
            // The checks run in this order and the first failure is returned, so an item with
            // several problems reports only the earliest one.
            if (this.Id <= 0)
                return $"Taktikitem name: {this.Name} An Id is not correct on a Taktikitem";
            if (string.IsNullOrEmpty(this.Name))
                return $"UniqueId: {this.UniqueId}. Name missing.";

            // Both kinds of effect count toward the same limit. For example, 2 positions plus 2
            // sections gives 4, which is rejected, while 1 plus 2 is accepted.
            var count = Positionen.Count + Mannschaftsteile.Count;
            if (count == 0)
                return $"UniqueId: {this.UniqueId}. No effections were added to the taktikitem.";
            if (count > 3)
                return $"UniqueId: {this.UniqueId}. Taktikitems may only have maximum of 3 effections.";

            if (Positionen.Any(x => x.Effekt == 0) || Mannschaftsteile.Any(x => x.Effekt == 0))
                return $"UniqueId: {this.UniqueId}. Taktikitems may not have an effect staerke of 0.";

            // Grouping by the target finds any position listed twice; the next check does the same
            // for sections.
            if (Positionen.GroupBy(x => x.Position).Any(y => y.Count() > 1))
                return $"UniqueId: {this.UniqueId}. A position may only occur once.";
            if (Mannschaftsteile.GroupBy(x => x.Mannschaftsteil).Any(y => y.Count() > 1))
                return $"UniqueId: {this.UniqueId}. A Mannschaftsteil may only occur once.";

            // A position is rejected if any listed section already covers it. On a valid item,
            // GetEffektStaerke therefore never adds a section effect and a position effect to the
            // same position.
            foreach (var position in Positionen.Select(x => x.Position))
            {
                if (Mannschaftsteile.Any(x => x.Mannschaftsteil.GetPositionen().Contains(position)))
                {
                    return $"UniqueId: {this.UniqueId}. Positions are not allowed to be added, if their corresponding mannschaftsteil already exists.";
                }
            }

            // An empty string means the item passed every check.
            return string.Empty;
        }
    }
}
