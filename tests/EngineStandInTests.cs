#pragma warning disable 0649
namespace Prilaza.Tests
{
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.SceneManagement;
    using UnityEngine.UI;
    using Xunit;

    public class EngineStandInTests
    {
        private static readonly List<string> log = new List<string>();

        private class Probe : MonoBehaviour
        {
            private void Awake() { log.Add("Awake"); }
            private void OnEnable() { log.Add("OnEnable"); }
            private void Start() { log.Add("Start"); StartCoroutine(Outer()); }
            private void Update() { log.Add("Update"); }
            private void OnDisable() { log.Add("OnDisable"); }
            private void OnDestroy() { log.Add("OnDestroy"); }

            private IEnumerator Outer()
            {
                yield return Inner();
                log.Add("after inner " + (int)(Time.time * 10));
                yield return StartCoroutine(Inner());
                log.Add("after started " + (int)(Time.time * 10));
            }

            private IEnumerator Inner()
            {
                yield return new WaitForSeconds(1f);
            }
        }

        private class ShopScreen : MonoBehaviour
        {
            public GameObject Panel;
            public Text Title;
            public List<Button> Buttons;
            public string Caption;
            [SerializeField]
            private Button okButton;
            private Image notSerialized;

            public Button Ok { get { return okButton; } }
            public Image NotSerialized { get { return notSerialized; } }
        }

        [Fact]
        public void Lifecycle_RunsInUnityOrder_CoroutinesWaitForSecondsAndNestedRoutines_DestroyAtEndOfFrame()
        {
            EngineLoop.Reset();
            log.Clear();
            var go = new GameObject("probe");
            go.AddComponent<Probe>();
            Assert.Equal(new[] { "Awake", "OnEnable" }, log);
            EngineLoop.Frame(0.5f);
            Assert.Equal(new[] { "Awake", "OnEnable", "Start", "Update" }, log);
            EngineLoop.RunFor(3f, 0.5f);
            Assert.Contains("after inner 15", log);
            Assert.Contains("after started 25", log);

            Object.Destroy(go);
            Assert.True(go != null);
            EngineLoop.Frame(0.5f);
            Assert.True(go == null);
            Assert.Equal(new[] { "OnDisable", "OnDestroy" }, log.GetRange(log.Count - 2, 2));
        }

        [Fact]
        public void DeactivatedParent_MakesChildInactiveInHierarchy_DisablesItsBehaviours_AndStopsItsCoroutines()
        {
            EngineLoop.Reset();
            var parent = new GameObject("parent");
            var child = new GameObject("child");
            child.transform.SetParent(parent.transform, false);
            child.AddComponent<Probe>();
            EngineLoop.Frame(0.1f);
            log.Clear();
            parent.SetActive(false);
            Assert.True(child.activeSelf);
            Assert.False(child.activeInHierarchy);
            Assert.Equal(new[] { "OnDisable" }, log);
            EngineLoop.RunFor(3f, 0.5f);
            Assert.DoesNotContain(log, l => l.StartsWith("after") || l == "Update");
            parent.SetActive(true);
            Assert.Equal("OnEnable", log[log.Count - 1]);
        }

        [Fact]
        public void PlaceholderScene_MakesAskedComponentsWithFilledFields_InstantiateRemapsAndKeepsEventsApart()
        {
            EngineLoop.Reset();
            SceneManager.LoadScene("Shop");
            EngineLoop.Frame(0.1f);
            Assert.Equal("Shop", SceneManager.GetActiveScene().name);
            var root = SceneManager.GetActiveScene().GetRootGameObjects()[0];
            Assert.Equal("Shop", root.name);
            var screen = root.GetComponent<ShopScreen>();
            Assert.Same(screen, Object.FindObjectOfType<ShopScreen>());
            Assert.Equal("Shop", Object.FindObjectOfType<Probe>().gameObject.scene.name);
            Assert.Equal("Panel", screen.Panel.name);
            Assert.Same(screen.transform, screen.Title.transform.parent);
            Assert.Equal("okButton", screen.Ok.name);
            Assert.NotNull(screen.Ok.image);
            Assert.Empty(screen.Buttons);
            Assert.Null(screen.Caption);
            Assert.Null(screen.NotSerialized);

            var prefab = Resources.Load<GameObject>("Prefabs/Card");
            var clone = Object.Instantiate(prefab, screen.Panel.transform);
            var card = clone.GetComponent<ShopScreen>();
            Assert.Equal("Card(Clone)", clone.name);
            Assert.Same(clone.transform, card.Title.transform.parent);
            var again = Object.Instantiate(clone).GetComponent<ShopScreen>();
            Assert.Same(again.transform, again.Title.transform.parent);
            int clicks = 0;
            card.Ok.onClick.AddListener(() => clicks++);
            again.Ok.onClick.Invoke();
            card.Ok.onClick.Invoke();
            Assert.Equal(1, clicks);
        }
    }
}
