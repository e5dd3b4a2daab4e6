/*
 * Shows the opponent's lineup: the pitch gets the model's Spielsystem first, then the players are
 * placed from the lineup and strength models.
 */
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.MyTeamUi
{
    /// <summary>
    /// The opponent's tab: its lineup on the pitch.
    /// </summary>
    public class SpielStartenEnemyController : MonoBehaviour
    {
        public MyTeamUiSpielfeldView Spielfeld;

        public void UpdateSpielsystemAndAufstellung(MyTeamUiAufstellungModel model, MyTeamUiSpielerstaerkeModel staerkenModel)
        {
            Spielfeld.SetSpielsystem(model.Spielsystem);
            Spielfeld.FussballspielerAufstellen(model, staerkenModel);
        }
    }
}
