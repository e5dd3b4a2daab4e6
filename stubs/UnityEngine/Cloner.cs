// Stand-in-only: Instantiate's copy of a GameObject hierarchy, with references inside the copied hierarchy remapped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            var source = original as GameObject ?? (original is Component ? ((Component)original).go : null);
            if (source == null)
            {
                var copy = original.CloneMembers();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            var clone = CloneTree(source, map);
            clone.name = source.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            var t = clone.transformComponent;
            if (position.HasValue)
            {
                t.localPosition = position.Value;
                t.localRotation = rotation.Value;
            }
            if (parent != null)
            {
                t.SetParent(parent, worldPositionStays);
                if (position.HasValue)
                {
                    t.position = position.Value;
                    t.rotation = rotation.Value;
                }
            }
            else
            {
                t.MoveToScene(SceneData.Active);
                if (clone.activeInHierarchy)
                {
                    clone.ActivationChanged(true);
                }
            }
            return map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, null, source.transformComponent is RectTransform, source.placeholder);
            go.selfActive = source.selfActive;
            go.tag = source.tag;
            go.layer = source.layer;
            go.transformComponent.CopyLocalFrom(source.transformComponent);
            map[source] = go;
            map[source.transformComponent] = go.transformComponent;
            foreach (var c in source.components)
            {
                if (!(c is Transform) && !c.destroyed)
                {
                    var copy = (Component)Activator.CreateInstance(c.GetType());
                    copy.go = go;
                    go.components.Add(copy);
                    if (c is Behaviour)
                    {
                        ((Behaviour)copy).enabledValue = ((Behaviour)c).enabledValue;
                    }
                    map[c] = copy;
                }
            }
            foreach (var child in source.transformComponent.children)
            {
                var childClone = CloneTree(child.go, map);
                childClone.transformComponent.parentTransform = go.transformComponent;
                go.transformComponent.children.Add(childClone.transformComponent);
            }
            return go;
        }

        private static void CopyFields(Object source, Object target, Dictionary<Object, Object> map)
        {
            for (var t = source.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engine = Placeholders.IsEngineType(t);
                foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (t == typeof(MonoBehaviour) || field.IsInitOnly || !engine && !Placeholders.IsSerialized(field))
                    {
                        continue;
                    }
                    field.SetValue(target, Remap(field.GetValue(source), field.GetValue(target), map));
                }
            }
        }

        private static object Remap(object value, object fresh, Dictionary<Object, Object> map)
        {
            Object mapped;
            if (value is Object && map.TryGetValue((Object)value, out mapped))
            {
                return mapped;
            }
            // A UnityEvent field keeps the clone's own new event, so no listeners carry over;
            // Unity's Instantiate copies an event's persistent listeners.
            if (value is UnityEventBase)
            {
                return fresh;
            }
            var array = value as Array;
            if (array != null)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Remap(copy.GetValue(i), null, map), i);
                }
                return copy;
            }
            if (value is IList && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in (IList)value)
                {
                    list.Add(Remap(item, null, map));
                }
                return list;
            }
            // An instance of a serializable plain class is shared with the original here; Unity's
            // Instantiate gives the copy its own instance.
            return value;
        }
    }
}
