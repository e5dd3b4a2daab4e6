/*
 * Toggles between a background image and the live scene: opening shows the image and hands
 * rendering from the main camera to the clearing camera, closing reverses both. Start caches this
 * object's RawImage, so it must run first.
 */
using Evmefen.Shared.InversionOfControl;
using Evmefen.Shared.PublishSubscribe;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Handles the background image
/// </summary>
public class ShowScreenshotBackground : MonoBehaviour {
    public Camera ClearCam;
    public Camera MainCamera;

    private RawImage image;

    public IPublishSubscribe PubSub {
        get { return IoC.Get<IPublishSubscribe>(); }
    }

    public void Start() {
        image = GetComponent<RawImage>();
    }

    public void CloseUi() {
        Debug.Log("CloseUi");
        image.enabled = false;
        MainCamera.enabled = true;
        ClearCam.enabled = false;
    }

    public void OpenUi() {
        Debug.Log("OpenUi");
        image.enabled = true;
        MainCamera.enabled = false;
        ClearCam.enabled = true;
    }
}
