/*
 * Fills the friendly-match table screen from a FreundschaftsSpieleTabelleInfo: localized labels,
 * the top three clubs of the last season, a ticking countdown to the season end and a dynamic list
 * of entries. The countdown re-arms itself once per second through ICountdownCallback. Each tick
 * cancels the previous callback before starting a new one, and Exit cancels the pending one so no
 * tick runs after the screen closes.
 */
using Evmefen.Prilaza.Presentation.Loca.Vars;

namespace Evmefen.Prilaza.Presentation.Features.FreundschaftsSpieleTabelle
{
    public class FreundschaftsSpieleTabelleView : Evmefen.Framework.Presentation.BaseView
    {
        public UnityEngine.UI.Text TitleLabel;
        public UnityEngine.UI.Text SeasonEndsInLabel;
        public UnityEngine.UI.Text Top3Label;
        public UnityEngine.UI.Text SeasonEndsInText;

        public UnityEngine.UI.Text FirstOfLastSeasonName;
        public UnityEngine.UI.Text FirstOfLastSeasonPoints;

        public UnityEngine.UI.Text SecondOfLastSeasonName;
        public UnityEngine.UI.Text SecondOfLastSeasonPoints;

        public UnityEngine.UI.Text ThirdOfLastSeasonName;
        public UnityEngine.UI.Text ThirdOfLastSeasonPoints;

        public Evmefen.Framework.Ui.DynamicList DynamicList;
        /// <summary>
        /// Holds the most recent one-second callback. It is replaced on every tick, so only the
        /// latest one can be cancelled.
        /// </summary>
        private Evmefen.Framework.Platform.ICountdownCallback countdown;

        public void UpdateView(Evmefen.Prilaza.Domain.Entities.FreundschaftsSpieleTabelleInfo model)
        {
            this.TitleLabel.text = Evmefen.Shared.InversionOfControl.IoC.Get<Evmefen.Prilaza.Platform.Loca.ILoca>().Get("_INTERFACE_TITLE_FRIENDLYTABELLE_");
            this.SeasonEndsInLabel.text = Evmefen.Shared.InversionOfControl.IoC.Get<Evmefen.Prilaza.Platform.Loca.ILoca>().Get("_INTERFACE_CONTENT_FRIENDLYTABELLE_SAISON_ENDET_IN_");
            this.Top3Label.text = Evmefen.Shared.InversionOfControl.IoC.Get<Evmefen.Prilaza.Platform.Loca.ILoca>().Get("_INTERFACE_CONTENT_FRIENDLYTABELLE_TOP_3_");
            
            // Each top-3 slot is filled only if the list reaches that rank; otherwise it is
            // blanked so text from an earlier call does not stay. For example, with two entries
            // the third name and points are empty.
            if (model.Top3Entries.Count > 0)
            {
                this.FirstOfLastSeasonName.text = model.Top3Entries[0].ClubName;
                this.FirstOfLastSeasonPoints.text = model.Top3Entries[0].EloValue.ToString();
            }
            else
            {
                this.FirstOfLastSeasonName.text = string.Empty;
                this.FirstOfLastSeasonPoints.text = string.Empty;
            }
            
            if (model.Top3Entries.Count > 1)
            {
                this.SecondOfLastSeasonName.text = model.Top3Entries[1].ClubName;
                this.SecondOfLastSeasonPoints.text = model.Top3Entries[1].EloValue.ToString();
            }
            else
            {
                this.SecondOfLastSeasonName.text = string.Empty;
                this.SecondOfLastSeasonPoints.text = string.Empty;
            }

            if (model.Top3Entries.Count > 2)
            {
                this.ThirdOfLastSeasonName.text = model.Top3Entries[2].ClubName;
                this.ThirdOfLastSeasonPoints.text = model.Top3Entries[2].EloValue.ToString();
            }
            else
            {
                this.ThirdOfLastSeasonName.text = string.Empty;
                this.ThirdOfLastSeasonPoints.text = string.Empty;
            }

            // The remaining time was captured at CacheTime, so the time elapsed since then is
            // subtracted. For example, 3600 s cached 600 s ago shows 3000 s.
            var adjustedTimeToSeasonEnds = model.TimeSeasonEnds - (System.DateTime.Now.Subtract(model.CacheTime));

            UpdateSeasonEndsInText(adjustedTimeToSeasonEnds);
            if(model.Entries.Count > 0)
            {   
                // The list callback gets an index a and an entry object b. The index guard skips
                // any row at or beyond the number of entries.
                this.StartCoroutine(this.DynamicList.Init(model.Entries.Count, (a, b) => {
                    Evmefen.Prilaza.Presentation.Features.FreundschaftsSpieleTabelle.FreundschaftsSpieleTabelleEntryView entry = b.GetComponent<FreundschaftsSpieleTabelleEntryView>();
                    if (model.Entries.Count > a)
                    {
                        entry.Init(model.Entries[a]);
                    }
                }));
                this.DynamicList.EntryParent.gameObject.SetActive(true);

            }
            else
            {
                // An empty table hides the entry container instead of initializing the list.
                this.DynamicList.EntryParent.gameObject.SetActive(false);
                
            }
        }

        public void Exit()
        {
            CancelCountDown();
        }

        private void CancelCountDown()
        {
            if (this.countdown != null)
            {
                this.countdown.Cancel();
            }
        }

        private void UpdateSeasonEndsInText(System.TimeSpan timeSeasonEnds)
        {
            // Cancels any running callback first, so calling UpdateView again does not leave two
            // chains ticking.
            CancelCountDown();

            if (timeSeasonEnds.TotalSeconds > 0)
            {
                // Rounds the seconds to the nearest whole number before formatting. For example,
                // 59.6 s is shown as 60.
                this.SeasonEndsInText.text = System.Convert.ToInt32(timeSeasonEnds.TotalSeconds).ToTimeLocaVar().GetValue();
                this.countdown = Evmefen.Shared.InversionOfControl.IoC.Get<Evmefen.Framework.Platform.ICountdownCallback>();
                // After one second the method calls itself with one second less. The new value
                // comes from the captured span, not from the clock.
                this.countdown.Start(1f, () =>
                {
                    var secondsToUpdate = timeSeasonEnds.Add(System.TimeSpan.FromSeconds(-1)); 
                    UpdateSeasonEndsInText(secondsToUpdate);
                });
            }
            else
            {
                // At zero or below it shows the season-update text and schedules no further tick,
                // which ends the chain.
                this.SeasonEndsInText.text = Evmefen.Shared.InversionOfControl.IoC.Get<Evmefen.Prilaza.Platform.Loca.ILoca>().Get("_INTERFACE_CONTENT_TABELLE_SEASON_UPDATE_");
            }
        }
    }
}
