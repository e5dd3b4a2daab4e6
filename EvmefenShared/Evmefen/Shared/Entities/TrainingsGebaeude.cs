/*
 * Defines a training building. SlotFreischaltenListe holds one positive value per level, and
 * AllowedTraining lists the training item types it accepts. HasError checks the slot list before
 * running the base building checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Evmefen.Shared.Enums;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class TrainingsGebaeude : Gebaeude
    {
        public TrainingsGebaeude()
        {
            SlotFreischaltenListe = new List<int>();
        }
        public override GebaeudeTyp GebaeudeTyp
        {
            get { return GebaeudeTyp.Training; }
        }
        [DataMember]
        public List<int> SlotFreischaltenListe { get; set; }
        [DataMember]
        public List<TrainingsitemTyp> AllowedTraining { get; set; }
        public override string HasError(DatapackageErrorHandling datapackageErrorHandling)
        {
            // These checks run before the base checks, the reverse of ItemGebaeude. For example,
            // three levels need three positive entries such as [1, 2, 4]; [1, 0, 2] fails at the
            // second check.
            if (SlotFreischaltenListe.Count != GebaeudeStufen.Count)
                return GetDefaultError() + "Die SlotFreischaltenListe muss genauso viele Einträge wie GebäudeStufen beinhalten.";
            if (SlotFreischaltenListe.Any(x => x <= 0))
                return GetDefaultError() + "Die SlotFreischaltenListe darf keine 0 und negative Einträge beinhalten.";
            return base.HasError(datapackageErrorHandling);
        }

    }
}
