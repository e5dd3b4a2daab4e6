using System;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities.Tutorial
{
    /// <summary>
    /// Plain data for one coach bubble; nothing here validates the values or how they combine.
    /// </summary>
    [Serializable]
    [DataContract]
    public class TutorialCoach
    {
        /// <summary>
        /// Typ des Coaches der angezeigt wird.
        /// </summary>
        [DataMember]
        public TutorialCoachTyp Typ { get; set; }

        /// <summary>
        /// Coach Position auf dem Screen.
        /// </summary>
        [DataMember]
        public TutorialCoachPosition Position { get; set; }

        /// <summary>
        /// BubblePosition is set independently of Position; no rule here ties the two.
        /// </summary>
        [DataMember]
        public TutorialCoachBubblePosition BubblePosition { get; set; }

        /// <summary>
        /// "Sperrt" den Live UI Screen solange die Coach Bubble sichtbar ist.
        /// </summary>
        [DataMember]
        public bool IsBlocking { get; set; }

        /// <summary>
        /// HeaderText and ContentText are carried unchanged, and null is allowed.
        /// </summary>
        [DataMember]
        public string HeaderText { get; set; }

        [DataMember]
        public string ContentText { get; set; }

        /// <summary>
        /// Screen ID auf dem der Coach angezeigt werden soll.
        /// </summary>
        [DataMember]
        public ScreenTyp CoachOnScreen { get; set; }

        /// <summary>
        /// Andere Szene die im Hintergrund geloaded werden kann, um den TutorialCoach anzuzeigen.
        /// Dies nur bei TutorialCoachTyp.Blocking benutzen.
        /// </summary>
        [DataMember]
        public TutorialAlternativeScenes BlockingCoachAlternativeScene { get; set; }
    }
}
