using System;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities.Tutorial
{
    /// <summary>
    /// Optional; a step may leave ToolTip null.
    /// </summary>
    [Serializable]
    [DataContract]
    public class TutorialToolTip
    {
        [DataMember]
        public bool IsBlocking { get; set; }

        [DataMember]
        public string HeaderText { get; set; }

        [DataMember]
        public string ContentText { get; set; }
    }


    /// <summary>
    /// Ids of the player action the step waits for; either one may be left null.
    /// </summary>
    [Serializable]
    [DataContract]
    public class TutorialSchrittVorbedingung
    {
        [DataMember]
        public string GebaeudeUniqueId { get; set; }

        [DataMember]
        public string TrainingItemUniqueId { get; set; }
    }

    /// <summary>
    /// Every member may be null or default; nothing in this class checks them.
    /// </summary>
    [Serializable]
    [DataContract]
    public class TutorialSchritt
    {
        /// <summary>
        /// Coach Konfiguration die den Anwendungshighlights/Mitmachaktion/Erklaerungen dient.
        /// </summary>
        [DataMember]
        public TutorialCoach Coach { get; set; }

        /// <summary>
        /// Im Spiel erscheint bei Eventfiring ein Tooltip.
        /// Optional, nicht zwingend noetig.
        /// Blocker "sperrt" den Live Bildschirm solange wie der Tooltip zu sehen ist.
        /// </summary>
        [DataMember]
        public TutorialToolTip ToolTip { get; set; }

        /// <summary>
        /// Mitmachaktion die vom Spieler ausgeloesst werden muessen.
        /// </summary>
        [DataMember]
        public TutorialSchrittVorbedingung Vorbedingung { get; set; }

        /// <summary>
        /// Bestimmtes UI Element des aktuellen Screens hervorheben.
        /// </summary>
        [DataMember]
        public ClientUiElements FocusOnUiElement { get; set; }
    }
}
