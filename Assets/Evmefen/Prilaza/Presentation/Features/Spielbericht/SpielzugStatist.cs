/*
 * Marks a non-participating player: it shows the localised position name and walks toward Target
 * at constant speed until Target is null.
 */
using Evmefen.Prilaza.Presentation.Loca;
using Evmefen.Shared.Enums;
using Evmefen.Shared.InversionOfControl;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.Spielbericht
{
    public class SpielzugStatist : MonoBehaviour
    {
        public Transform Target { get; set; }

        public Text PositionText;

        public float MovementSpeed = 0.005f;

        public void SetPositionText(Fussballspielerposition pos)
        {
            PositionText.text = IoC.Get<IFussballspielerLocaProvider>().GetFussballspielerPosition(pos);
        }

        void Update()
        {
            if (Target == null) return;
            MoveTowards(Target);
        }

        private void MoveTowards(Transform target)
        {
            // The speed scales with screen width. On a 1920-pixel-wide screen the step is 0.005 ×
            // 1920 = 9.6 units per second.
            var newPos = Vector3.MoveTowards(transform.position, target.position, Time.deltaTime*(MovementSpeed*Screen.width));
            transform.position = newPos;
        }
    }
}
