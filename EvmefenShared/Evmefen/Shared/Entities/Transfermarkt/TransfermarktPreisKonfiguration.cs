using System;
using System.Collections.Generic;
using System.Linq;

using System.Runtime.Serialization;
using Evmefen.Shared.Entities.ErrorHandling;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities.Transfermarkt
{
    using FussballspielerTalentStufeDictionary = Dictionary<FussballspielerTalentStufe, int>;
    using FussballspielerPositionDictionary = Dictionary<Fussballspielerposition, int>;

    [DataContract()]
    public class TransfermarktPreisKonfiguration : IErrorHandling
    {
        public TransfermarktPreisKonfiguration()
        {
            // Only StaerkeWert is created here. HasError reads PositionsModifikator and
            // TalentModifikator, so they must be populated before it runs.
            StaerkeWert = new Dictionary<int, int>();
        }

        /// <summary>
        /// Um den gegebenen Preis in PrilazaCoin zu erhalten muss mit 1000 geteilt werden.
        /// </summary>
        [DataMember]
        public int Cashfaktor { get; set; }

        /// <summary>
        /// Um den gegebenen Preis in Cash zu erhalten muss mit 1000 geteilt werden.
        /// </summary>
        [DataMember]
        public int CoinsModifikator { get; set; }

        /// <summary>
        /// Um den gegebenen Preis in Cash zu erhalten muss mit 1000 geteilt werden.
        /// </summary>
        [DataMember]
        public int VerkaufsModifkator { get; set; }

        /// <summary>
        /// Um den gegebenen Preis in InGamePunkten zu erhalten muss mit 1000 geteilt werden.
        /// </summary>
        [DataMember]
        public int StaerkewertModifikator { get; set; }

        /// <summary>
        /// Um den gegebenen Preis in InGamePunkten zu erhalten muss mit 1000 geteilt werden.
        /// </summary>
        [DataMember]
        public int FaehigkeitenModifikator { get; set; }

        /// <summary>
        /// Um den gegebenen Preis in Cash zu erhalten muss mit 1000 geteilt werden.
        /// </summary>
        [DataMember]
        public int AufwertungsModifikator { get; set; }

        [DataMember]
        public int Rundungsstelle { get; set; }

        [DataMember]
        public Dictionary<int, int> StaerkeWert { get; set; }

        [DataMember]
        public FussballspielerPositionDictionary PositionsModifikator { get; set; }

        [DataMember]
        public FussballspielerTalentStufeDictionary TalentModifikator { get; set; }

        public String HasError(DatapackageErrorHandling datapackageErrorHandling)
        {
            // Zero is rejected for every modifier except Cashfaktor.
            if (CoinsModifikator == 0) return "Goldkostenmodifikator can not be 0";
            if (VerkaufsModifkator == 0) return "VerkaufsModifkator can not be 0";
            if (StaerkewertModifikator == 0) return "Stärkewertmodifikator can not be 0";
            if (FaehigkeitenModifikator == 0) return "Fähigkeitenmodifikator can not be 0";
            if (AufwertungsModifikator == 0) return "Aufwertungsmodifikator can not be 0";
            if (Rundungsstelle == 0) return "Rundungsstelle can not be 0";
            // 0 is not accepted as a strength key.
            bool b = StaerkeWert.Keys.ToList().Contains(0);
            if (b) return "StärkeWert can not be 0";
            String missingStaerke = String.Empty;
            String sep = String.Empty;
            // Every strength key used in any talent's FussballspielerAufwertung needs a
            // StaerkeWert entry. All missing keys are collected before returning, and a key shared
            // by several talents is listed once per talent.
            for ( int i = 0; i < datapackageErrorHandling.DataPackage.FussballspielerTalente.Count; ++i)
            {
                var element = datapackageErrorHandling.DataPackage.FussballspielerTalente[i];
                List<int> list = element.FussballspielerAufwertung.Keys.ToList();

                list.ForEach(staerkeValue =>
                    {
                        if (!StaerkeWert.ContainsKey(staerkeValue))
                        {
                            // Example: keys 5, 7 and 9 with only 5 mapped give "StärkeWert wird
                            // nicht behandelt, 7, 9".
                            missingStaerke += sep + staerkeValue;
                            // sep becomes ", " only after the first entry, so the list has no
                            // leading separator.
                            sep = ", ";
                        }
                    }
                );
            }
            if (!(missingStaerke == String.Empty))
            {
                return "StärkeWert wird nicht behandelt, " + missingStaerke;
            }


            // Every enum value needs an entry, not only the normalized positions.
            Array enumValues = Enum.GetValues(typeof(Fussballspielerposition));
            foreach (Fussballspielerposition position in enumValues)
            {
                if (!PositionsModifikator.ContainsKey(position))
                {
                    return "Missing Modifikator for Position " + position;
                }
            }

            Array talentValues = Enum.GetValues(typeof(FussballspielerTalentStufe));
            foreach (FussballspielerTalentStufe talent in talentValues)
            {
                if (!TalentModifikator.ContainsKey(talent))
                {
                    return "Missing Modifikator for Talents " + talent;
                }
            }

            return String.Empty;
        }
    }
}
