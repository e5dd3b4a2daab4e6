using System;
using System.Collections;
using System.Collections.Generic;
using Evmefen.Prilaza.Data;
using Evmefen.Prilaza.Data.Repositories.Interfaces;
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Prilaza.Domain.Entities.SocialMedia;
using Evmefen.Prilaza.Domain.GameState;
using Evmefen.Prilaza.Domain.Services.Interfaces;
using Evmefen.Prilaza.Presentation.Extensions;
using Evmefen.Prilaza.Presentation.Features.FanClubDialog;
using Evmefen.Prilaza.Presentation.Features.GeburtstagsPopup;
using Evmefen.Prilaza.Presentation.Features.Main.ClubNewsView;
using Evmefen.Prilaza.Presentation.Features.Main.FanClubView;
using Evmefen.Prilaza.Presentation.Features.Main.SocialMediaView;
using Evmefen.Prilaza.Presentation.Features.Main.SocialMediaView.Providers;
using Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende.BossShop;
using Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende.Maintenance;
using Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende.Match;
using Evmefen.Prilaza.Presentation.Features.SocialMediaDialog;
using Evmefen.Prilaza.Presentation.Features.SozialeMedien.Postfach;
using Evmefen.Prilaza.Presentation.Generic.AlertDialog;
using Evmefen.Prilaza.Presentation.Generic.Tutorial;
using Evmefen.Prilaza.Presentation.GlobalStore;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using Evmefen.Prilaza.Presentation.Routing;
using Evmefen.Prilaza.Presentation.Transitions;
using Evmefen.Framework.Data.Migration;
using Evmefen.Framework.Data.Repositories.Interfaces;
using Evmefen.Framework.DomainServices.CsvManipulation;
using Evmefen.Framework.Domain.Entities.Shared;
using Evmefen.Framework.Helpers.Reflection;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Framework.Platform.Loca;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.Main.Vereinsgelaende
{
    public class GeburtstagEventPayload
    {
        private readonly List<Guid> fussballSpielerGuids;
        private readonly IList<FamilyContainer> nachwuchsFamilies;

        public GeburtstagEventPayload(List<Guid> fussballspielerId, GeburtstagEventType eventType)
        {
            fussballSpielerGuids = fussballspielerId;
            Event = eventType;
        }

        public GeburtstagEventPayload(List<Guid> fussballspielerId, IList<FamilyContainer> nachwuchsFamilies, GeburtstagEventType eventType)
        {
            fussballSpielerGuids = fussballspielerId;
            this.nachwuchsFamilies = nachwuchsFamilies;
            Event = eventType;
        }

        public GeburtstagEventType Event { get; set; }
        public List<Guid> Fussballspieler => fussballSpielerGuids;

        public IList<FamilyContainer> NachwuchsFamilies => nachwuchsFamilies;
    }
}
