// Stand-in for Unity's GameObject: components, active state, the engine-made components of placeholder objects.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform transformComponent;
        internal SceneData sceneData;
        internal bool placeholder;
        internal bool selfActive = true;
        internal bool wasActive;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, SceneData.Active, false, false)
        {
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (var type in components)
            {
                AddComponent(type);
            }
        }

        internal GameObject(string name, SceneData scene, bool rect, bool placeholder)
        {
            this.name = name;
            this.placeholder = placeholder;
            sceneData = scene;
            transformComponent = rect ? new RectTransform() : new Transform();
            transformComponent.go = this;
            components.Add(transformComponent);
            if (scene != null)
            {
                EngineLoop.Register(this);
            }
        }

        public Transform transform
        {
            get { return transformComponent; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        /// <summary>
        /// This stub accepts any string as a tag, while Unity throws when the tag is not defined in
        /// the tag manager.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public int layer { get; set; }

        public bool activeSelf
        {
            get { return selfActive; }
        }

        public bool activeInHierarchy
        {
            get
            {
                var parent = transformComponent.parentTransform;
                return selfActive && ((object)parent == null || parent.go.activeInHierarchy);
            }
        }

        public Scene scene
        {
            get { return new Scene(sceneData); }
        }

        internal bool InScene
        {
            get { return sceneData != null && !destroyed; }
        }

        public void SetActive(bool value)
        {
            if (selfActive == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            selfActive = value;
            if (InScene && was != activeInHierarchy)
            {
                ActivationChanged(!was);
            }
        }

        internal void ActivationChanged(bool active)
        {
            wasActive |= active && activeInHierarchy;
            foreach (var c in components.ToArray())
            {
                if (active && !activeInHierarchy)
                {
                    return;
                }
                if (active)
                {
                    c.HierarchyActivated();
                }
                else
                {
                    c.HierarchyDeactivated();
                }
            }
            foreach (var child in transformComponent.children.ToArray())
            {
                if (child.go.selfActive)
                {
                    child.go.ActivationChanged(active);
                }
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            return AddComponent(componentType, -1);
        }

        internal Component AddComponent(Type type, int fillDepth)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(transformComponent is RectTransform))
                {
                    transformComponent.ReplaceWith(new RectTransform());
                }
                return transformComponent;
            }
            if (type.IsDefined(typeof(RequireComponent), true) || typeof(EventSystems.UIBehaviour).IsAssignableFrom(type))
            {
                AddRequired(type, fillDepth);
            }
            var c = (Component)Activator.CreateInstance(type);
            c.go = this;
            components.Add(c);
            if (fillDepth >= 0)
            {
                Placeholders.Fill(c, fillDepth);
            }
            if (InScene && activeInHierarchy)
            {
                c.HierarchyActivated();
            }
            return c;
        }

        // a placeholder's required components are placeholders too (a prefab's button has its image)
        private void AddRequired(Type type, int fillDepth)
        {
            if (typeof(EventSystems.UIBehaviour).IsAssignableFrom(type) && !(transformComponent is RectTransform))
            {
                transformComponent.ReplaceWith(new RectTransform());
            }
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (var required in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                {
                    if (required != null && !required.IsAbstract && FindComponent(required) == null)
                    {
                        AddComponent(required, fillDepth);
                    }
                }
            }
        }

        internal Component FindComponent(Type type)
        {
            foreach (var c in components)
            {
                if (type.IsInstanceOfType(c) && !c.destroyed)
                {
                    return c;
                }
            }
            return null;
        }

        internal Component MakeIfPlaceholder(Type type)
        {
            type = Placeholders.Implementing(type);
            if (!placeholder || type == null || !Placeholders.CanMake(type))
            {
                return null;
            }
            if (type == typeof(RectTransform))
            {
                return AddComponent(type);
            }
            var made = AddComponent(type, 0);
            var behaviour = made as Behaviour;
            // a component of the prefab or scene woke when its object was first active (as at Instantiate), even if it is inactive now
            if (behaviour != null && !behaviour.awoken && wasActive && InScene)
            {
                behaviour.awoken = true;
                behaviour.Lifecycle(LifecycleStep.Awake);
            }
            return made;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            // When no component matches, a placeholder object makes one and returns it in this
            // stub, while Unity's GetComponent returns null.
            return FindComponent(type) ?? MakeIfPlaceholder(type);
        }

        public T[] GetComponents<T>()
        {
            return GetComponents(typeof(T)).Cast<T>().ToArray();
        }

        public Component[] GetComponents(Type type)
        {
            return components.Where(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        }

        public Component GetComponentInChildren(Type type, bool includeInactive = false)
        {
            var found = ComponentsInChildren(type, includeInactive).FirstOrDefault();
            if (found == null && (includeInactive || activeInHierarchy))
            {
                // When no child matches, a placeholder object makes the component on itself in
                // this stub, while Unity returns null.
                found = MakeIfPlaceholder(type);
            }
            return found;
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return ComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            return ComponentsInChildren(type, includeInactive).ToArray();
        }

        private IEnumerable<Component> ComponentsInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                yield break;
            }
            foreach (var c in GetComponents(type))
            {
                yield return c;
            }
            foreach (var child in transformComponent.children.ToArray())
            {
                foreach (var c in child.go.ComponentsInChildren(type, includeInactive))
                {
                    yield return c;
                }
            }
        }

        public T GetComponentInParent<T>()
        {
            return (T)(object)GetComponentInParent(typeof(T));
        }

        public Component GetComponentInParent(Type type)
        {
            var found = ComponentsInParent(type, false).FirstOrDefault();
            if (found == null && activeInHierarchy)
            {
                // When no parent matches, a placeholder root makes the component on itself in this
                // stub, while Unity's GetComponentInParent returns null.
                found = transformComponent.root.go.MakeIfPlaceholder(type);
            }
            return found;
        }

        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            return ComponentsInParent(typeof(T), includeInactive).Cast<T>().ToArray();
        }

        private IEnumerable<Component> ComponentsInParent(Type type, bool includeInactive)
        {
            for (var t = transformComponent; (object)t != null; t = t.parentTransform)
            {
                if (includeInactive || t.go.activeInHierarchy)
                {
                    foreach (var c in t.go.GetComponents(type))
                    {
                        yield return c;
                    }
                }
            }
        }
    }
}
