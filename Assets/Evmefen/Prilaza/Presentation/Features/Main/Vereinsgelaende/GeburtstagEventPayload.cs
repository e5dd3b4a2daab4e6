/*
 * Carries a birthday popup action between the view and its event-system listeners: the event type
 * plus the ids of the affected players. The optional list of youth families is set only through
 * the three-argument constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Presentation.Extensions;
using Evmefen.Prilaza.Presentation.Features.GeburtstagsPopup;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende
{
    public class GeburtstagEventPayload
    {
        /// <summary>
        /// Holds the list passed in, not a copy, so later changes to that list show through
        /// Fussballspieler.
        /// </summary>
        private readonly List<Guid> fussballSpielerGuids;
        /// <summary>
        /// Stays null when the two-argument constructor is used, which is the constructor the popup
        /// view calls.
        /// </summary>
        private readonly IList<FamilyContainer> nachwuchsFamilies;

        public GeburtstagEventPayload(List<Guid> fussballspielerIds, GeburtstagEventType eventType)
        {
            fussballSpielerGuids = fussballspielerIds;
            Event = eventType;
        }

        public GeburtstagEventPayload(List<Guid> fussballspielerIds, IList<FamilyContainer> nachwuchsFamilies, GeburtstagEventType eventType)
        {
            fussballSpielerGuids = fussballspielerIds;
            this.nachwuchsFamilies = nachwuchsFamilies;
            Event = eventType;
        }

        /// <summary>
        /// Has a public setter, so the event type can still be changed after the payload has been
        /// built.
        /// </summary>
        public GeburtstagEventType Event { get; set; }
        public List<Guid> Fussballspieler => fussballSpielerGuids;

        public IList<FamilyContainer> NachwuchsFamilies => nachwuchsFamilies;
    }
}
