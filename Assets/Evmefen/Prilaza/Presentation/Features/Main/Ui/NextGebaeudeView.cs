/*
 * Shows a building's icon by handing the building and the Image to the IIconSetter resolved from
 * IoC.
 */
using UnityEngine;
using UnityEngine.UI;
using Evmefen.Shared.Entities;
using Evmefen.Shared.InversionOfControl;

namespace Evmefen.Prilaza.Presentation.Features.Main.Ui
{
    public class NextGebaeudeView : MonoBehaviour
    {
        public Image Icon;

        public void AddGebaeudeInstance(Gebaeude gebaeude)
        {
            IoC.Get<IIconSetter>().SetIcon(gebaeude,Icon);
        }
    }
}
