/*
 * Writes six match statistics of a player into text labels: appearances, goals, assists, yellow,
 * yellow-red and red cards. Each value is formatted through ToIntLocaVar. No field is
 * null-checked, so all six labels must be assigned.
 */
namespace Evmefen.Prilaza.Presentation.Features.FusssballspielerDetails
{
    using Evmefen.Prilaza.Domain.Entities;
    using Evmefen.Prilaza.Presentation.Loca.Vars;
    using UnityEngine;
    using UnityEngine.UI;


    public class FussballspielerDetailsTabInfo : MonoBehaviour
    {
        public Text Einsaetze;
        public Text ToreStat;
        public Text VorlagenStat;
        public Text GelbStat;
        public Text GelbRotStat;
        public Text RotStat;

        public void UpdateView(FussballspielerCandidate candidate)
        {
            this.Einsaetze.text = candidate.Entity.Einsaetze.ToIntLocaVar().GetValue();
            this.ToreStat.text = candidate.Entity.Tore.ToIntLocaVar().GetValue();
            this.VorlagenStat.text = candidate.Entity.Torvorlagen.ToIntLocaVar().GetValue();
            this.GelbStat.text = candidate.Entity.GelbeKarten.ToIntLocaVar().GetValue();
            this.GelbRotStat.text = candidate.Entity.GelbRoteKarten.ToIntLocaVar().GetValue();
            this.RotStat.text = candidate.Entity.RoteKarten.ToIntLocaVar().GetValue();
        }
    }
}
