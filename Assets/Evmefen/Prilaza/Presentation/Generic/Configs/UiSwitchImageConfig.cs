/*
 * Shows exactly one of two images: OnImage when UpdateView gets true, OffImage when it gets false.
 */
using Evmefen.Prilaza.Domain.Entities;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Generic.Configs
{
    public class UiSwitchImageConfig : MonoBehaviour, IUiConfig
    {
        public Image OnImage;
        public Image OffImage;

        public void UpdateView(bool isOn)
        {
            OnImage.gameObject.SetActive(isOn);
            OffImage.gameObject.SetActive(!isOn);
        }
    }
}
