/*
 * Controller for a prompt popup. Init runs the base setup and passes a PromptPopupModel to the
 * view. The popup always sorts at 3000, whatever order is requested. The model carries title,
 * text, type, close-button flag and the events for yes and no.
 */
using System;
using Evmefen.Framework.Presentation;
namespace Evmefen.Prilaza.Presentation.Generic.PromptPopup
{
  public class PromptPopupController : BaseController<PromptPopupView>
  {
    private const int FixedSortingOrder = 3000;
    public void Init<TEvent>(PromptPopupModel<TEvent> model)
    {
      this.Init();
      this.view.UpdateView<TEvent>(model);
    }
    /// <summary>
    /// The requested orderPosition is ignored, so every prompt popup gets order 3000.
    /// </summary>
    public override void SetSortingOrder(int orderPosition)
    {
      base.SetSortingOrder(FixedSortingOrder);
    }
  }
  public struct PromptPopupModel<TEvent>
  {
    public string Title;
    public string InfoText;
    public bool ShowClosebutton;
    public PromptPopupType Type;
    public TEvent YesEvent;
    public TEvent NoEvent;
    /// <summary>
    /// Single-event form: NoEvent keeps TEvent's default from this(), for example null for a class
    /// type.
    /// </summary>
    public PromptPopupModel(string title, string infoText, PromptPopupType type, TEvent ev, bool showClosebutton = true)
      : this()
    {
      this.Title = title;
      this.InfoText = infoText;
      this.ShowClosebutton = showClosebutton;
      this.Type = type;
      this.YesEvent = ev;
    }
    public PromptPopupModel(string title, string infoText, PromptPopupType type, TEvent yesEv, TEvent noEv, bool showClosebutton = true)
      : this()
    {
      this.Title = title;
      this.InfoText = infoText;
      this.ShowClosebutton = showClosebutton;
      this.Type = type;
      this.YesEvent = yesEv;
      this.NoEvent = noEv;
    }
  }
}
