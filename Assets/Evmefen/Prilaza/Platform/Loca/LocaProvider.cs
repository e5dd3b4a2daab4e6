/*
 * Unity component that, in Start, sets the Text on the same GameObject to the localized value of
 * Key. An empty Key leaves the text unchanged, and the text is not refreshed later.
 */
namespace Evmefen.Prilaza.Platform.Loca
{
    using Shared.InversionOfControl;
    using UnityEngine;
    using UnityEngine.UI;

    [RequireComponent(typeof(Text))]
    public class LocaProvider : MonoBehaviour
    {
        public string Key;

        public ILoca Loca
        {
            get { return IoC.Get<ILoca>(); }
        }

        private void Start()
        {
            if (string.IsNullOrEmpty(this.Key))
            {
                return;
            }

            var text = GetComponent<Text>();

            text.text = this.Loca.Get(this.Key);
        }
    }
}
