/*
 * Initialises the move screen: it passes the team names to the title bar and moves each player
 * object onto its lineup anchor.
 */
using Evmefen.Framework.Presentation;
using System.Collections.Generic;
using UnityEngine;

namespace Evmefen.Prilaza.Presentation.Features.Spielbericht.Spielzug
{
    public class SpielzugView : BaseView
    {
        public TitelLeisteView TitelLeiste;

        private Dictionary<RectTransform, GameObject> newPositions;

        public void Init(Dictionary<RectTransform, GameObject> newPositions, string heimName, string auswaertsName)
        {
            this.newPositions = newPositions;

            TitelLeiste.Init(heimName, auswaertsName);

            foreach (var newPos in this.newPositions)
            {
                // World positions are copied because the players and the anchors sit under
                // different parents.
                newPos.Value.transform.position = newPos.Key.position;
            }
        }
    }
}
