using Evmefen.Framework.Presentation;
using System.Collections.Generic;
using Evmefen.Framework.Platform;
using Evmefen.Shared.InversionOfControl;
using Evmefen.Framework.Platform.EventSystem;
using Evmefen.Prilaza.Domain.Entities;

namespace Evmefen.Prilaza.Presentation.Features.FusssballspielerDetails
{
    /// <summary>
    /// Keeps the detail tabs and the birthday tooltip in step with one selected
    /// FussballspielerCandidate.
    /// </summary>
    public class FussballspielerDetailsController : TabController<FussballspielerDetailsView>
    {
        public FussballspielerPersonalDataView FussballspielerPersonalDataView;
        public FussballspielerDetailsTabSpielerstaerke FussballspielerDetailsTabSpielerstaerke;
        public FussballspielerDetailsTabFaehigkeiten FussballspielerDetailsTabFaehigkeiten;
        public FussballspielerDetailsTabInfo FussballspielerDetailsInfo;
        public FussballspielerGeburtstagDataView GeburtstagToolTip;

        public void Init(IList<FussballspielerCandidate> fussballspieler, FussballspielerCandidate selectedFussballspieler, int aufstiegsCosts)
        {
            base.Init();

            UpdateView(selectedFussballspieler, aufstiegsCosts);
        }

        /// <summary>
        /// Refreshes every panel for the candidate. The birthday tooltip gets fresh content but is
        /// left closed after each refresh.
        /// </summary>
        public void UpdateView(FussballspielerCandidate selectedFussballspieler, int aufstiegsCosts)
        {
            FussballspielerPersonalDataView.UpdateView(selectedFussballspieler);
            FussballspielerDetailsTabSpielerstaerke.UpdateView(selectedFussballspieler, aufstiegsCosts);
            FussballspielerDetailsTabFaehigkeiten.UpdateView(selectedFussballspieler);
            FussballspielerDetailsInfo.UpdateView(selectedFussballspieler);
            GeburtstagToolTip.UpdateView(selectedFussballspieler);
            CloseGeburtstagToolTip();
        }

        /// <summary>
        /// The abilities tab is rebuilt too, since a slot's locked state depends on Spielerstaerke.
        /// </summary>
        public void UpdateSpielerstarkeAufwerten(FussballspielerCandidate fussballspieler, int aufstiegsCosts)
        {
            FussballspielerDetailsTabSpielerstaerke.UpdateView(fussballspieler, aufstiegsCosts);
            FussballspielerPersonalDataView.UpdateView(fussballspieler);
            FussballspielerDetailsTabFaehigkeiten.UpdateView(fussballspieler);
        }

        /// <summary>
        /// Only the selected ability's card is re-initialised here, not the whole abilities tab.
        /// </summary>
        public void UpdateSpielerfaehigkeitAufwerten(FussballspielerCandidate fussballspieler, int aufstiegsCosts)
        {
            FussballspielerDetailsTabSpielerstaerke.UpdateView(fussballspieler, aufstiegsCosts);
            FussballspielerDetailsTabFaehigkeiten.UpdateAufwerten();
        }

        public void UpdateAndOpenGeburtstagToolTip(FussballspielerCandidate fussballspieler)
        {
            GeburtstagToolTip.UpdateView(fussballspieler);
            GeburtstagToolTip.OpenView();
        }

        /// <summary>
        /// Only raises ShowGeburtstagToolTip. This method does not open the view itself.
        /// </summary>
        public void OpenGeburtstagToolTip()
        {
            IoC.Get<IEventSystem>().Notify<FussballspielerDetailsEvent>(FussballspielerDetailsEvent.ShowGeburtstagToolTip);
        }

        public void CloseGeburtstagToolTip()
        {
            GeburtstagToolTip.CloseView();
        }
    }
}
