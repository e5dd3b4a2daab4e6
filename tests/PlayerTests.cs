namespace Prilaza.Tests
{
    using System.Collections.Generic;
    using System.IO;
    using Prilaza.Player;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;
    using Xunit;

    public class PlayerTests
    {
        private class CardClick : MonoBehaviour, IPointerClickHandler
        {
            public int Clicks;

            public void OnPointerClick(PointerEventData eventData)
            {
                Clicks++;
            }
        }

        private static GameObject Child(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        [Fact]
        public void Click_PressesTheFirstActiveButtonOfThatName_Type_FillsTheFieldAndEndsTheEdit()
        {
            EngineLoop.Reset();
            var log = new List<string>();
            var popup = EngineLoop.CreatePlaceholder("Popup");
            var hidden = Child(popup, "Ok");
            hidden.AddComponent<Button>().onClick.AddListener(() => log.Add("hidden"));
            hidden.SetActive(false);
            Child(popup, "Ok").AddComponent<Button>().onClick.AddListener(() => log.Add("shown"));
            var field = Child(popup, "Clubname").AddComponent<InputField>();
            field.onValueChanged.AddListener(t => log.Add("changed " + t));
            field.onEndEdit.AddListener(t => log.Add("ended " + t));
            var output = new StringWriter();
            var commands = new Commands(output);

            Assert.True(commands.Run("click Ok"));
            Assert.True(commands.Run("type Clubname FC Prilaza"));
            Assert.True(commands.Run("click Missing"));
            Assert.False(commands.Run("quit"));

            Assert.Equal(new[] { "shown", "changed FC Prilaza", "ended FC Prilaza" }, log);
            Assert.Equal("FC Prilaza", field.text);
            Assert.Equal("clicked Popup/Ok\ntyped \"FC Prilaza\" into Popup/Clubname\nerror: no active button or toggle named Missing\n", output.ToString().Replace("\r", ""));
        }

        [Fact]
        public void Tap_TheRecognizersRaycastHitsTheTappedObject_ItsParentGetsTheClick_AfterwardsRaycastsHitNothing()
        {
            EngineLoop.Reset();
            var card = EngineLoop.CreatePlaceholder("Card").AddComponent<CardClick>();
            var gebaeude = EngineLoop.CreatePlaceholder("Gebaeude");
            gebaeude.transform.SetParent(card.transform, false);
            gebaeude.transform.position = new Vector3(0f, 0f, 10f);
            var hits = new List<string>();
            var tap = new TKTapRecognizer();
            tap.gestureRecognizedEvent += r =>
            {
                RaycastHit hit;
                hits.Add(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit) ? hit.transform.name : "nothing");
            };
            TouchKit.addGestureRecognizer(tap);
            try
            {
                var output = new StringWriter();
                new Commands(output).Run("tap Gebaeude");
                new Commands(output).Run("tap");

                Assert.Equal(new[] { "Gebaeude", "nothing" }, hits);
                Assert.Equal(1, card.Clicks);
                Assert.Equal("tapped Card/Gebaeude\ntapped the screen\n", output.ToString().Replace("\r", ""));
            }
            finally
            {
                TouchKit.removeGestureRecognizer(tap);
            }
        }
    }
}
