/*
 * Checks the squad and transfer market jobs end to end: each test's server is started in the
 * constructor, and Start boots the game through TestGame.Start, naming the club only if the
 * server's club has no name yet. Play and Screen then go through TestGame without the server, so
 * "server" lines have no effect in this class. Assertions compare server.State with the client's
 * IoC repositories, so both the server and the client cache are checked after each step. Where
 * prefab content would normally raise an event or open a panel, the test raises the event through
 * IEventSystem or activates the object directly. Dispose resets the game and stops the server.
 */
namespace Prilaza.Tests
{
    using System;
    using System.Linq;
    using Evmefen.Prilaza.Domain.Repositories.Contracts;
    using Evmefen.Prilaza.Presentation;
    using Evmefen.Prilaza.Presentation.Features.Main;
    using Evmefen.Prilaza.Presentation.Features.Transfermarkt;
    using Evmefen.Prilaza.Presentation.MyTeamUi;
    using Evmefen.Framework.Platform.EventSystem;
    using Evmefen.Shared.Entities;
    using Evmefen.Shared.Entities.Items;
    using Evmefen.Shared.Entities.Transfermarkt;
    using Evmefen.Shared.Enums;
    using Evmefen.Shared.InversionOfControl;
    using Prilaza.Player;
    using Prilaza.Server;
    using UnityEngine;
    using Xunit;

    /// <summary>
    /// The team's jobs from the program's start, as the player plays them: the transfer market, the squad's
    /// lineup and formation, birthdays, career end and the youth player.
    /// </summary>
    public class TeamJobTests : IDisposable
    {
        private readonly GameServer server = new GameServer();

        public TeamJobTests()
        {
            server.Start();
        }

        public void Dispose()
        {
            TestGame.Reset();
            server.Stop();
        }

        [Fact]
        public void BuyingAnOfferSignsHimForHisPrice_AFullSquadOpensTheSquadLimitPopup()
        {
            // The cash is read before buying, so the expected euros are this amount minus the
            // first offer's price.
            int cash = server.State.Club.Cash;
            Start("tap Transfermarkt(Clone)", "wait 2", "click SellBuyButton#1",
                "click BuyDetails(Clone)/PurchaseButton/PurchaseButton", "click BuyDetails(Clone)/ConfirmButton/ConfirmButton", "wait 2");

            TransfermarktAngebot angebot = server.State.Club.TransfermarktAngebote.Angebote[0];
            Assert.True(angebot.Verpflichtet);
            // The seed squad holds 12 players (the other tests assert 12), so one signing brings
            // it to 13.
            Assert.Equal(13, server.State.Club.Team.Count);
            // The client's euro resource has to match the server's cash after the purchase.
            Assert.Equal(cash - angebot.Price.Value, IoC.Get<IResourcesRepository>().Get(ResourceType.Euro));
            Assert.Contains(angebot.Fussballspieler.Id, IoC.Get<IFussballspielerRepository>().GetAll().Select(x => x.Id));
            Assert.Contains("_TRANSFERMARKET_SCOUTINGOFFICE_POPUP_SIGNPLAYERFEEDBACK_TITLE_", Screen());

            // the squad quarters hold 13: the next offer opens the squad-limit popup and is not bought
            Play("click OkButton", "wait 1", "click SellBuyButton#2",
                "click BuyDetails(Clone)/PurchaseButton/PurchaseButton", "click BuyDetails(Clone)/ConfirmButton/ConfirmButton", "wait 2");
            Assert.Contains("_TRANSFERMARKET_SCOUTINGOFFICE_POPUP_MAXSQUAD_", Screen());
            // The second offer stays unsigned and the squad remains at 13, so the popup stopped
            // the purchase.
            Assert.False(server.State.Club.TransfermarktAngebote.Angebote[1].Verpflichtet);
            Assert.Equal(13, server.State.Club.Team.Count);
        }

        [Fact]
        public void WithoutEnoughCashTheNotEnoughResourcesPopupOpens_AndFreshOffersComeForFree()
        {
            // With only 10 cash, buying the first offer ends in the no-coins popup.
            server.State.Club.Cash = 10;
            // This flag lets the AbholenButton fetch new offers at no cost.
            server.State.Club.TransfermarktAngebote.CanGetNewAngeboteForFree = true;
            // The first offer's player id is kept to prove that the offer list was replaced.
            Guid first = server.State.Club.TransfermarktAngebote.Angebote[0].Fussballspieler.Id;
            Start("tap Transfermarkt(Clone)", "wait 2", "click SellBuyButton#1",
                "click BuyDetails(Clone)/PurchaseButton/PurchaseButton", "click BuyDetails(Clone)/ConfirmButton/ConfirmButton", "wait 2");

            Assert.Contains("_TRANSFERMARKET_SCOUTINGOFFICE_POPUP_NOCOINS_", Screen());
            Assert.Equal(12, server.State.Club.Team.Count);

            Play("click BackButton", "wait 1", "click AbholenButton", "wait 2");
            Assert.NotEqual(first, server.State.Club.TransfermarktAngebote.Angebote[0].Fussballspieler.Id);
            // Fetching the free offers uses up the flag.
            Assert.False(server.State.Club.TransfermarktAngebote.CanGetNewAngeboteForFree);
        }

        [Fact]
        public void SellingAPlayerRaisesTheCash_TheLastGoalkeeperCannotBeSold()
        {
            Start("tap Transfermarkt(Clone)", "wait 2", "click TabButton(Clone)/Button/Button#2", "wait 1");
            var repository = IoC.Get<IFussballspielerRepository>();
            // First throws if the seed squad has no player in that position, so the test depends
            // on at least one right striker and one goalkeeper.
            var stuermer = repository.GetAllCandidates().First(x => x.Entity.Position == Fussballspielerposition.RS);
            var torwart = repository.GetAllCandidates().First(x => x.Entity.Position == Fussballspielerposition.TW);
            // The cash before selling, for the check that the sale raised it.
            int cash = server.State.Club.Cash;

            // the sell details' confirm button raises this (the tab's scroll snap needs the prefab's scroll content)
            IoC.Get<IEventSystem>().Notify(new TransfermarktEventPayload(TransfermarktEvents.TryVerkaufeSpieler, torwart));
            Play("wait 1");
            // The goalkeeper sale is refused with the minimum-squad popup and the squad keeps all
            // 12 players.
            Assert.Contains("_TRANSFERMARKET_SCOUTINGOFFICE_POPUP_MINSQUAD_POSITION1_", Screen());
            Assert.Equal(12, server.State.Club.Team.Count);

            Play("click BackButton", "wait 1");
            IoC.Get<IEventSystem>().Notify(new TransfermarktEventPayload(TransfermarktEvents.TryVerkaufeSpieler, stuermer));
            Play("wait 2");
            // The sold striker is gone from the server's squad and from the client repository.
            Assert.DoesNotContain(server.State.Club.Team, x => x.Id == stuermer.Id);
            Assert.DoesNotContain(repository.GetAll(), x => x.Id == stuermer.Id);
            Assert.True(server.State.Club.Cash > cash);
            // The client's euros match the server's cash after the sale.
            Assert.Equal(server.State.Club.Cash, IoC.Get<IResourcesRepository>().Get(ResourceType.Euro));
        }

        [Fact]
        public void TheSquadScreenShowsTheSquad_ASubstituteAndAFormationAreKeptAfterARestart()
        {
            Start("click UiMainView.ShowMyTeamUi", "wait 2");
            // One card line per squad player is printed, so 12 lines stand for the 12 players.
            Assert.Equal(12, Screen().Split('\n').Count(x => x.Contains("FussballspielerCardPrefab(Clone)")));

            // the lineup tab (its header shows the tab's content, prefab content: shown here), the substitute striker dragged
            // onto the right striker's place, then the 4-3-3's item card
            Play("click MyTeamUiView.SelectAufstellungTab");
            ((MyTeamUiController)UnityEngine.Object.FindObjectOfType(typeof(MyTeamUiController))).AufstellungController.transform.parent.gameObject.SetActive(true);
            Play("click MyTeamUiAufstellungView.OnSpielerWechseln", "click TabPrefab(Clone)#4", "wait 1", "drag EntryPrefab(Clone) DropController#11", "wait 1");
            // Single throws unless exactly one squad player has that surname.
            Fussballspieler winter = server.State.Club.Team.Single(x => x.Nachname == "Winter");
            // The swap is stored on the server's default match plan and in the client's default
            // lineup.
            Assert.Equal(winter.Id, server.State.Club.DefaultMatchplan.Aufstellung[Fussballspielerposition.RS]);
            Assert.Equal(winter.Id, IoC.Get<IFussballspielerDefaultAufstellungRepository>().Get()[Fussballspielerposition.RS].Id);

            Play("click MyTeamUiAufstellungView.OnBackToOverview", "click MyTeamUiAufstellungView.OnSpielsystemAendern", "wait 1",
                "click MyTeamUiSpielsystemItemCard.OnSpielsystemSelected#2", "wait 1");
            // The second system item card is expected to select the 4-3-3 system of the data
            // package.
            var spielsystem = server.State.DataPackage.Spielsystem.First(x => x.Name == "4-3-3");
            Assert.Equal(spielsystem.Id, server.State.Club.DefaultMatchplan.SpielsystemId);
            // Only filled places are kept, since Guid.Empty marks an empty place; these are the
            // values saved before the restart.
            var gespeichert = server.State.Club.DefaultMatchplan.Aufstellung.Where(x => x.Value != Guid.Empty).ToList();

            // Start with no lines boots the game again; the club already has a name, so no name
            // prompt appears and the lineup and system are loaded from the server.
            Start();
            Assert.Equal(spielsystem.Id, IoC.Get<ISpielsystemDefaultRepository>().GetCurrent().Id);
            var geladen = IoC.Get<IFussballspielerDefaultAufstellungRepository>().Get().Where(x => x.Value != null);
            // Both sides are ordered by position so that dictionary order does not matter, and the
            // loaded players are mapped to their ids to compare with the saved ids.
            Assert.Equal(gespeichert.OrderBy(x => x.Key), geladen.Select(x => new System.Collections.Generic.KeyValuePair<Fussballspielerposition, Guid>(x.Key, x.Value.Id)).OrderBy(x => x.Key));
        }

        [Fact]
        public void ABirthdayPopupOpensByItself_ClaimingAgesThePlayer_ARetiredFathersSonJoins()
        {
            Fussballspieler jung = server.State.Club.Team[11];
            Fussballspieler vater = server.State.Club.Team[10];
            int alter = jung.Alter;
            // The father is one year below his career end, so his next birthday ends his career.
            vater.Alter = vater.KarriereendeMit - 1;
            // Both birthdays lie an hour before the server's now, so they can be claimed as soon
            // as the game starts.
            jung.NextGeburtstag = vater.NextGeburtstag = server.State.Now.AddHours(-1);

            // after the club's name the grounds open the first claimable birthday: the father's career end
            Start();
            Assert.Contains("_SPIELERALTERUNG_KARRIERE_ENDE_FINAL_HEAD_", Screen());
            // The young player's age is already one higher right after the start, before his popup
            // is claimed.
            Assert.Equal(alter + 1, jung.Alter);

            Play("click SubmitButton", "wait 2");
            Assert.Contains(server.State.Retired, x => x.Id == vater.Id);
            // The son is found as the only other squad player with the father's surname.
            Fussballspieler sohn = server.State.Club.Team.Single(x => x.Nachname == vater.Nachname && x.Id != vater.Id);
            // The new son has also reached the client's repository.
            Assert.Contains(IoC.Get<IFussballspielerRepository>().GetAll(), x => x.Id == sohn.Id);
            Assert.Contains("_SPIELERALTERUNG_YOUNGPLAYER_HEADER_", Screen());

            // the youth popup shows the son's card, then the next birthday opens; claiming it marks it claimed
            Play("click NachwuchsPopupView.ShowNachwuchs", "wait 2");
            Assert.Contains("FussballspielerPromotion", Screen());
            // Two Skip calls move through the promotion view.
            Play("click FussballspielerPromotionView.Skip", "click FussballspielerPromotionView.Skip", "wait 2");
            Assert.Contains("_SPIELERALTERUNG_BIRTHDAY_POPUP_HEAD_", Screen());
            Play("click SubmitButton", "wait 2");
            Assert.True(jung.HasGeburtstagAbgeholt);
            // The claimed flag is set on the server and in the client's repository.
            Assert.True(IoC.Get<IFussballspielerRepository>().GetAll().Single(x => x.Id == jung.Id).HasGeburtstagAbgeholt);
            Assert.DoesNotContain("GeburtstagPopup", Screen());
        }

        [Fact]
        public void DetailsBrowseToTheNextPlayer_AnUpgradeWithoutEnoughCashGoesThroughTheGoldIntoCashPopup()
        {
            // the second player has learnt an ability (trained by the first training item), with the points for its next level
            var faehigkeit = new Spielerfaehigkeit { Id = 1, Name = "Ausdauer", EffektstaerkeProFaehigkeitslevel = new System.Collections.Generic.Dictionary<int, FaehigkeitsLevel> {
                { 1, new FaehigkeitsLevel { Effektstaerke = 2, UpgradeKosten = 100, UpgradePunkte = 10, BelohungClublevelPunkte = 5 } }, { 2, new FaehigkeitsLevel { Effektstaerke = 4 } } } };
            // The ability is added to the data package, and its UniqueId is added to the first
            // training item's ability list.
            server.State.DataPackage.Spielerfaehigkeit.Add(faehigkeit);
            server.State.DataPackage.TrainingsItem[0].Spielerfaehigkeit.Add(faehigkeit.UniqueId);
            Fussballspieler graf = server.State.Club.Team[1];
            // The second squad player's first slot gets the ability at level 1 with 10 points,
            // exactly the points that level 1 needs for its upgrade.
            FaehigkeitsSlot slot = graf.FaehigkeitsSlots[0];
            slot.Faehigkeit = faehigkeit.Id;
            slot.Faehigkeitslevel = 1;
            slot.Faehigkeitspunkte = 10;
            // Cash 40 is below the upgrade's cost of 100, so the upgrade opens the gold-into-cash
            // popup.
            server.State.Club.Cash = 40;
            Start();
            // The details open on the first squad player, and NextFussballspieler then moves to
            // the second.
            OpenDetails(server.State.Club.Team[0].Id);
            Assert.Contains("\"Lukas Roth\"", Screen());

            Play("click FussballspielerDetailsView.NextFussballspieler", "wait 1", "click FaehigkeitDetailButton", "click UpgradeButton", "wait 1");
            Assert.Contains("\"Felix Graf\"", Screen());
            Assert.Contains("GoldCashConversionPopup", Screen());
            // The level stays at 1 while the popup is open.
            Assert.Equal(1, slot.Faehigkeitslevel);

            // the popup buys the missing cash with gold, then the ability goes up, spending its costs and points
            Play("click SubmitButton", "wait 2");
            Assert.Equal(2, slot.Faehigkeitslevel);
            // The 10 points are spent on the upgrade: 10 - 10 = 0.
            Assert.Equal(0, slot.Faehigkeitspunkte);
            // Worked: 40 cash plus 60 bought with gold, minus the 100 upgrade cost, leaves 0.
            Assert.Equal(0, server.State.Club.Cash);
            Assert.Equal(0, IoC.Get<IResourcesRepository>().Get(ResourceType.Euro));
            // The client's coins match the server's coins after gold was spent on the conversion.
            Assert.Equal(server.State.Club.Coins, IoC.Get<IResourcesRepository>().Get(ResourceType.PrilazaCoins));
            Assert.Equal(2, IoC.Get<IFussballspielerRepository>().GetAll().Single(x => x.Id == graf.Id).FaehigkeitsSlots[0].Faehigkeitslevel);
            // Level 2 is the last level the ability defines, so the details show it as maxed.
            Assert.Contains("\"_INTERFACE_CONTENT_SPIELERDETAILS_MAXED_\"", Screen());
        }

        [Fact]
        public void APlayerWithFullPointsIsPromotedAfterThePromotionAnimation()
        {
            Fussballspieler roth = server.State.Club.Team[0];
            roth.Erfahrungspunkte = 150;
            roth.Trainingspunkte = 120;
            // The cash before the promotion; it is expected to drop by 300.
            int cash = server.State.Club.Cash;
            Start();
            OpenDetails(roth.Id);

            // the animation's clip starts the bar's shake; a touch then skips it, and the details promote him
            Play("click FussballspielerDetailsTabSpielerstaerke.Aufwerten", "wait 1");
            Assert.Contains("FussballspielerAufstieg", Screen());
            Play("click FussballspielerAufstiegController.StartUiShakeAnim", "tap", "wait 2");
            Assert.Equal(4, roth.Spielerstaerke);
            // The promotion costs 300 cash on the server, and the client's euros follow.
            Assert.Equal(cash - 300, server.State.Club.Cash);
            Assert.Equal(server.State.Club.Cash, IoC.Get<IResourcesRepository>().Get(ResourceType.Euro));
            Assert.DoesNotContain("FussballspielerAufstieg", Screen());
            // The details show the new progress label once the animation has closed.
            Assert.Contains("\"0/200\"", Screen());
        }

        /// <summary>
        /// The details as a squad card's details button opens them (its config is prefab content: raised here).
        /// </summary>
        private void OpenDetails(Guid id)
        {
            // Single throws unless exactly one candidate has this id.
            var candidate = IoC.Get<IFussballspielerRepository>().GetAllCandidates().Single(x => x.Id == id);
            IoC.Get<IEventSystem>().Notify(new MainEventsPayload(MainEvents.FussballspielerOpenDetailsButtonInteracted, candidate));
            Play("wait 2");
        }

        /// <summary>
        /// The game from its start (as the player program starts it), with the club named, then the given lines.
        /// </summary>
        private void Start(params string[] lines)
        {
            TestGame.Start(server, lines);
        }

        private void Play(params string[] lines)
        {
            // No server is passed, so "server ..." lines do not reach this test's server.
            TestGame.Play(lines);
        }

        private static string Screen()
        {
            return TestGame.Screen();
        }
    }
}
