/*
 * Builds the match report lines for kickoff, an attack beginning, a goal and the final whistle.
 * Club and scorer names are colorized with the home or away report color from ColorProvider before
 * they are wrapped as string vars. This means the vars already carry color markup when they reach
 * the template.
 */
using System;
using Evmefen.Prilaza.Platform.Loca;
using Evmefen.Prilaza.Platform.Loca.Vars;
using Evmefen.Prilaza.Presentation.Loca.Vars;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.Enums;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Loca
{
    public class SpielberichtLocaProvider : ISpielberichtLocaProvider
    {
        public string GetAnstoss()
        {
            return IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_SPIELBERICHT_EREIGNIS_ANSTOSS_");
        }

        public string GetSpielzugBeginnt(String clubname, bool isHeim)
        {
            // isHeim picks the home color, otherwise the away color is used.
            var clubColor = isHeim ? ColorProvider.Instance.HeimTextSpielbericht : ColorProvider.Instance.AuswaertsTextSpielbericht;
            var clubnameLocaVar = ColorProvider.Instance.ColorizeText(clubColor, clubname).ToStringLocaVar();

            return IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_SPIELBERICHT_EREIGNIS_SPIELZUG_", clubnameLocaVar);
        }

        public string GetTorGefallen(Evmefen.Shared.Entities.SpielberichtFussballspieler fussballspieler, int heimtore, int auswaertstore, String clubname, bool isHeim)
        {
            var clubColor = isHeim ? ColorProvider.Instance.HeimTextSpielbericht : ColorProvider.Instance.AuswaertsTextSpielbericht;
            var clubnameLocaVar = ColorProvider.Instance.ColorizeText(clubColor, clubname).ToStringLocaVar();
            // The scorer is shortened to their first initial, a dot and the surname, so a first
            // name starting with "J" gives "J. " followed by the surname. An empty first name
            // throws IndexOutOfRangeException.
            var fussballspielerString = ColorProvider.Instance.ColorizeText(clubColor, fussballspieler.Vorname[0] + ". " + fussballspieler.Nachname);
            var fussballspielerLocaVar = fussballspielerString.ToStringLocaVar();

            // The vars are passed in this order: club, home goals, away goals, then the scorer.
            return IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_SPIELBERICHT_EREIGNIS_TOR_", clubnameLocaVar,
                heimtore.ToIntLocaVar(), auswaertstore.ToIntLocaVar(), fussballspielerLocaVar);
        }

        public string GetEndOfGame()
        {
            return IoC.Get<ILoca>().Get("_INTERFACE_CONTENT_SPIELBERICHT_EREIGNIS_SPIELENDE_");
        }
    }
}
