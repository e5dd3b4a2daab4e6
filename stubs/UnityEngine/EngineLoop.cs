// Stand-in-only API, not part of Unity: the engine's frame loop, its object registry and a clean reset for tests.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        private static readonly List<GameObject> sceneObjects = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<KeyValuePair<float, Object>> destroys = new List<KeyValuePair<float, Object>>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<KeyValuePair<float, Action>> invokes = new List<KeyValuePair<float, Action>>();
        internal static readonly List<AsyncOperation> operations = new List<AsyncOperation>();
        internal static readonly List<Task> requests = new List<Task>();

        public static bool WaitForRequests { get; set; } = true;

        public static int RequestTimeoutMilliseconds { get; set; } = 30000;

        public static int RequestsInFlight
        {
            get
            {
                lock (requests)
                {
                    requests.RemoveAll(r => r.IsCompleted);
                    return requests.Count;
                }
            }
        }

        public static void RunFrames(int count, float deltaTime)
        {
            for (int i = 0; i < count; i++)
            {
                Frame(deltaTime);
            }
        }

        public static void RunFor(float seconds, float deltaTime)
        {
            RunFrames(Math.Max(1, (int)Math.Round(seconds / deltaTime)), deltaTime);
        }

        public static void Frame(float deltaTime)
        {
            // Time moves by the given step, not by measured wall-clock time as in Unity.
            Time.Advance(deltaTime);
            foreach (var operation in operations.ToArray())
            {
                Guarded(() => operation.TryComplete());
            }
            operations.RemoveAll(o => o.isDone);
            var snapshot = behaviours.ToArray();
            foreach (var b in snapshot)
            {
                if (!b.started && b.awoken && !b.destroyed && b.isActiveAndEnabled)
                {
                    b.started = true;
                    b.Lifecycle(LifecycleStep.Start);
                }
            }
            Run(snapshot, LifecycleStep.Update);
            foreach (var invoke in invokes.Where(i => i.Key <= Time.time).ToArray())
            {
                invokes.Remove(invoke);
                Guarded(invoke.Value);
            }
            // By default the frame waits here for every pending request, up to
            // RequestTimeoutMilliseconds, before coroutines step; Unity's frames never wait on a
            // web request.
            if (WaitForRequests)
            {
                Task[] pending;
                lock (requests)
                {
                    pending = requests.ToArray();
                }
                Task.WaitAll(pending, RequestTimeoutMilliseconds);
            }
            foreach (var c in coroutines.ToArray())
            {
                if (!c.done && !c.WaitsForEndOfFrame && c.Ready())
                {
                    c.Step();
                }
            }
            Run(behaviours.ToArray(), LifecycleStep.LateUpdate);
            foreach (var c in coroutines.ToArray())
            {
                if (!c.done && c.WaitsForEndOfFrame)
                {
                    c.Step();
                }
            }
            coroutines.RemoveAll(c => c.done);
            foreach (var d in destroys.Where(d => d.Key <= Time.time).ToArray())
            {
                destroys.Remove(d);
                DestroyNow(d.Value);
            }
            behaviours.RemoveAll(b => b.destroyed);
        }

        // The application goes to the background (true) or comes back (false): OnApplicationPause on the active behaviours, as Unity sends it.
        public static void ApplicationPause(bool paused)
        {
            foreach (var b in behaviours.ToArray())
            {
                var method = b.GetType().GetMethod("OnApplicationPause", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, new[] { typeof(bool) }, null);
                if (method != null && !b.destroyed && b.isActiveAndEnabled)
                {
                    Guarded(() => method.Invoke(b, new object[] { paused }));
                }
            }
        }

        private static void Run(MonoBehaviour[] snapshot, LifecycleStep step)
        {
            foreach (var b in snapshot)
            {
                if (b.started && !b.destroyed && b.isActiveAndEnabled && b.HasLifecycle(step))
                {
                    b.Lifecycle(step);
                }
            }
        }

        private static void Guarded(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e is System.Reflection.TargetInvocationException ? e.InnerException : e);
            }
        }

        public static void Reset()
        {
            foreach (var go in RootObjects())
            {
                DestroyNow(go);
            }
            sceneObjects.Clear();
            behaviours.Clear();
            destroys.Clear();
            coroutines.Clear();
            invokes.Clear();
            operations.Clear();
            lock (requests)
            {
                requests.Clear();
            }
            Time.Reset();
            PlayerPrefs.Reset();
            Resources.Reset();
            SceneManager.Reset();
            Input.Reset();
        }

        public static GameObject[] RootObjects()
        {
            return sceneObjects.Where(go => !go.destroyed && (object)go.transformComponent.parentTransform == null).ToArray();
        }

        public static GameObject CreatePlaceholder(string name)
        {
            return new GameObject(name, SceneData.Active, true, true);
        }

        internal static List<GameObject> Roots(SceneData scene)
        {
            return sceneObjects.Where(go => !go.destroyed && go.sceneData == scene && (object)go.transformComponent.parentTransform == null).ToList();
        }

        internal static GameObject[] SceneObjects()
        {
            return sceneObjects.Where(go => !go.destroyed).ToArray();
        }

        internal static void Register(GameObject go)
        {
            sceneObjects.Add(go);
        }

        internal static void AddBehaviour(MonoBehaviour b)
        {
            behaviours.Add(b);
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            destroys.Add(new KeyValuePair<float, Object>(Time.time + delay, obj));
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.destroyed)
            {
                return;
            }
            var go = obj as GameObject;
            var component = obj as Component;
            if (go != null)
            {
                var parent = go.transformComponent.parentTransform;
                if ((object)parent != null)
                {
                    parent.children.Remove(go.transformComponent);
                }
                DestroyTree(go);
            }
            else if (component is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed: destroy the game object instead");
            }
            else if (component != null)
            {
                if (component.go.InScene)
                {
                    component.Destroying();
                }
                component.go.components.Remove(component);
                component.destroyed = true;
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void DestroyTree(GameObject go)
        {
            if (go.InScene)
            {
                foreach (var c in go.components.ToArray())
                {
                    c.Destroying();
                }
            }
            foreach (var child in go.transformComponent.children.ToArray())
            {
                DestroyTree(child.go);
            }
            foreach (var c in go.components)
            {
                c.destroyed = true;
            }
            go.destroyed = true;
            sceneObjects.Remove(go);
        }
    }
}
