/*
 * Paints every assigned highlight graphic white, skipping null list entries so one missing
 * reference does not stop the rest.
 */
using Evmefen.Framework.Platform.Extensions;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Evmefen.Prilaza.Presentation.Generic.FussballspielerCard
{
    public class FussballspielerDisabledHighlightConfig : MonoBehaviour
    {
        public List<MaskableGraphic> ElementsToHighlight;

        public void Init()
        {
            ElementsToHighlight.Where(x => x != null).ForEach(x => x.color = Color.white);
        }
    }
}
