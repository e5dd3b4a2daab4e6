/*
 * Stores the candidate passed to Init so that other code on the card can read it through
 * Fussballspieler, and does nothing else.
 */
using Evmefen.Prilaza.Domain.Entities;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Generic.FussballspielerCard
{
    public class FussballspielerCandidateProviderConfig : MonoBehaviour, IFussballspielerCandidateConfig
    {
        public FussballspielerCandidate Fussballspieler { get; private set; }

        public void Init(FussballspielerCandidate fussballspieler)
        {
            Fussballspieler = fussballspieler;
        }
    }
}
