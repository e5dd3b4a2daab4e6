using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Evmefen.Shared.Enums;
using System;
using Evmefen.Shared.Tooling;
using Evmefen.Shared.Extensions;

namespace Evmefen.Shared.Entities.SpecialOffers
{
    /// <summary>
    /// Models the fussballspieler configuration in the special offer
    /// </summary>
    [DataContract]
    public class SpecialOfferFussballspielerKonfiguration
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SpecialOfferFussballspielerKonfiguration"/> class.
        /// </summary>
        public SpecialOfferFussballspielerKonfiguration()
        {
            // An empty list means no restriction: CreateFussballspieler then picks from all
            // normalized positions.
            this.RandomPosition = new List<Fussballspielerposition>();
        }

        /// <summary>
        /// Gets or sets the spielerstaerke.
        /// </summary>
        /// <value>
        /// The spielerstaerke.
        /// </value>
        [DataMember]
        public int Spielerstaerke { get; set; }

        /// <summary>
        /// Gets or sets the alter.
        /// </summary>
        /// <value>
        /// The alter.
        /// </value>
        [DataMember]
        public int Alter { get; set; }

        /// <summary>
        /// Gets or sets the max frische.
        /// </summary>
        /// <value>
        /// The max frische.
        /// </value>
        [DataMember]
        public int MaxFrische { get; set; }

        /// <summary>
        /// Gets or sets the talent.
        /// </summary>
        /// <value>
        /// The talent.
        /// </value>
        [DataMember]
        public FussballspielerTalentStufe Talent { get; set; }

        /// <summary>
        /// Gets or sets the random position.
        /// </summary>
        /// <value>
        /// The random position.
        /// </value>
        [DataMember]
        public List<Fussballspielerposition> RandomPosition { get; set; }

        /// <summary>
        /// Creates the fussballspieler.
        /// </summary>
        /// <returns></returns>
        public Fussballspieler CreateFussballspieler()
        {
            var result = new Fussballspieler();
            // Each call gets a fresh Guid, so players created from the same configuration are
            // distinct.
            result.Id = Guid.NewGuid();
            result.Alter = this.Alter;
            result.Spielerstaerke = this.Spielerstaerke;
            result.Talent = this.Talent;
            result.MaximaleFrische = this.MaxFrische;
            // The player starts at full frische, with current equal to maximum.
            result.AktuelleFrische = this.MaxFrische;

            // A null or empty list falls back to every normalized position. Otherwise the position
            // is drawn only from RandomPosition.
            if (this.RandomPosition == null || this.RandomPosition.Count == 0)
            {
                result.Position = RandomHelper.RandomSelect(FussballspielerPositionExtension.GetNormalizedPositions().ToList());
            }
            else
            {
                result.Position = RandomHelper.RandomSelect(this.RandomPosition);
            }

            return result;
        }
    }

}
