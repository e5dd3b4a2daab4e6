/*
 * Tooltip box view that shows a model's content text. The scene-wide root button is interactable
 * only while the box is shown, and it is set before the base Show or Close runs.
 */
using Evmefen.Prilaza.Domain.Entities;
using Evmefen.Framework.Presentation;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Features.Main.Ui
{
    public class ToolTipBoxView : BaseView
    {
        public Text ContentText;
        public Button WholeSceneRootButton;
        
        public void Init(ToolTipBoxModel toolTipBoxModel)
        {
            ContentText.text = toolTipBoxModel.Content;
        }

        public override void Show()
        {
            WholeSceneRootButton.interactable = true;
            base.Show();
        }
        
        public override void Close()
        {
            WholeSceneRootButton.interactable = false;
            base.Close();
        }
    }
}
